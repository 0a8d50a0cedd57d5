/*
 * Supplies BossData instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class BossDataFactory : DefaultDataSerializableFactory<BossData> {
 
}
