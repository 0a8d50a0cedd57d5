/*
 * Supplies EnemyLostItemData instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class EnemyLostItemFactory : DefaultDataSerializableFactory<EnemyLostItemData> {
 
}
