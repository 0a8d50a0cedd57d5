/*
 * Supplies BossRewardData instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class BossRewardFactory : DefaultDataSerializableFactory<BossRewardData> {
 
}
