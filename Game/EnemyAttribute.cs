/*
 * Serializable stat record for one enemy, keyed by enemyID and level.
 */
using System;

[Serializable]
public class EnemyAttribute
{
	public int enemyID;

	public int level;

	public int hp;

	public int attack;

	public int stamina;

	public int minAngryEnergy;

	public int maxAngryEnergy;
}
