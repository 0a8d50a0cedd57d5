/*
 * Keeps lists of active pickups and props that other code registers and unregisters. At level end,
 * RemoveAllPickup gives each pickup a staggered auto-pickup delay. The immediate methods empty
 * both lists, destroying pickups and returning props to SpawnManager's pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class LostItemManager : MonoBehaviour {
    public static LostItemManager instance;
    List<PickupSpawn> pickupList = new List<PickupSpawn>();
    List<PropSpawn> propList = new List<PropSpawn>();

    public float autoPickupTime = 3;
    public float autoPickupInterval = 0.1f;

    void Awake()
    {
        instance = this;    
    }

    public void AddPickup(PickupSpawn pickup)
    {
        pickupList.Add(pickup);
    }

    public void RemovePickup(PickupSpawn pickup)
    {
        pickupList.Remove(pickup);
    }

    public void AddProp(PropSpawn prop)
    {
        propList.Add(prop);
    }

    public void RemoveProp(PropSpawn prop)
    {
        propList.Remove(prop);
    }
	
    public void RemoveAllPickup(float interval)
    {
        // After sorting, the farthest pickup gets delay 0, and with interval 0.02 the next ones
        // get 0.02, 0.04 and so on.
        pickupList.Sort(Comparsition);
        for (int i = 0; i < pickupList.Count; i++)
        {
            pickupList[i].AutoPickup(interval * i);
        }
    }
    /// <summary>
    /// Compares z-distance from the player and returns 1 when ps1 is nearer, so the sort puts the
    /// farthest first: distances 2 and 5 order as 5, 2.
    /// </summary>
    int Comparsition(PickupSpawn ps1, PickupSpawn ps2)
    {
        float distance1 = Mathf.Abs(ps1.transform.position.z - PlayerControl.Instance.trans.position.z);
        float distance2 = Mathf.Abs(ps2.transform.position.z - PlayerControl.Instance.trans.position.z);
        if (distance1 < distance2) return 1;
        else if (distance1 == distance2) return 0;
        else return -1;
    }
    public void RemoveAllPickupImmediate()
    {
        for (int i = 0; i < pickupList.Count; i++)
        {
            // The decrement keeps the index at 0, so the loop ends only if DestroySelf unregisters
            // the pickup through RemovePickup.
            pickupList[i].DestroySelf(false);
            i--;
        }
    }

    public void RemoveAllProps()
    {
        for (int i = 0; i < propList.Count; i++)
        {
            // Each prop goes back to the spawn pool and is removed here; the decrement keeps the
            // index at 0 until the list is empty.
            SpawnManager.Instance.PutbackSpawnObject(propList[i].gameObject);
            propList.Remove(propList[i]);
            i--;
        }
    }
}
