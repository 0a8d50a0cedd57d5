/*
 * Supplies EnemyLostPropData instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class EnemyLostPropFactory : DefaultDataSerializableFactory<EnemyLostPropData> {
 
}
