/*
 * Editor context-menu search for where a given small-monster enemy ID is placed. It loads every
 * TextAsset under the Resources "Segments" folder and deserializes each one into a
 * SegmentSequence. It then walks obstacles, enemy fields, waves and enemies, and reports each
 * match through Debug.LogError.
 */
using UnityEngine;

public class FindEnemy : MonoBehaviour
{
	/// <summary>
	/// Only enemies whose enemyType is SmallMonster are compared against this ID.
	/// </summary>
	public int enemyID;
	[ContextMenu("查找怪物")]
	void Find()
    {
        TextAsset[] ass = Resources.LoadAll<TextAsset>("Segments");
		for (int i = 0; i < ass.Length; i++)
		{
			SegmentSequence seg = DataSerializer.Deserialize(ass[i].bytes, SegmentFactory.Instance) as SegmentSequence;
			seg.id = ass[i].name;
			// The deserialized sequence holds everything the loops need, so the raw asset is
			// unloaded before the search.
			Resources.UnloadAsset(ass[i]);
			for (int j = 0; j < seg.obstacles.Length; j++)
			{
				// Obstacles without enemy fields are skipped, because a null array would throw on
				// Length.
				if (seg.obstacles[j].enemyFields != null)
				{
					for (int x = 0; x < seg.obstacles[j].enemyFields.Length; x++)
					{
						for (int y = 0; y < seg.obstacles[j].enemyFields[x].enemyWaves.Length; y++)
						{
							for (int z = 0; z < seg.obstacles[j].enemyFields[x].enemyWaves[y].enemys.Length; z++)
							{
								EnemyControlData enemy = seg.obstacles[j].enemyFields[x].enemyWaves[y].enemys[z];
								if (enemy.enemyType == (int)EnemyControlData.EnemyType.SmallMonster)
                                {
                                    if (enemy.enemyID == this.enemyID)
                                    {
                                        // Positions are shown 1-based; j=0, x=1 prints plan 1,
                                        // field 2.
                                        Debug.LogError(seg.id + ",障碍方案" + (j + 1) + ",场" + (x + 1) + ",波次" + (y + 1) + ",怪物" + (z + 1));
                                    }
                                }
							}
						}
					}
				}
			}
		}
		
	}
}
