/*
 * Supplies EnemyFieldData instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class EnemyFieldFactory : DefaultDataSerializableFactory<EnemyFieldData> {
 
}
