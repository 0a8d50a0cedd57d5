using UnityEngine;

/// <summary>
/// A panel of the interface that the TV box's back key closes: Cancel is what the key does on the
/// panel in front (each panel says).
/// </summary>
public class IptvPanel : MonoBehaviour
{
    public virtual void Cancel()
    {
    }

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }
}
