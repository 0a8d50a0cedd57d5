/*
 * Component holding an inspector-set array of EnemyAttribute entries.
 */
using UnityEngine;

public class EnemyLevelConfig : MonoBehaviour {

	public EnemyAttribute[] enemyAttributes;	
}
