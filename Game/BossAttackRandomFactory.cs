/*
 * Supplies BossAttackRandomData instances through the shared default serializable factory
 * unchanged.
 */
using UnityEngine;

public class BossAttackRandomFactory : DefaultDataSerializableFactory<BossAttackRandomData> {
 
}
