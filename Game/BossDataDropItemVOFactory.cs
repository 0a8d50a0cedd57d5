/*
 * Supplies BossDataDropItemVO instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class BossDataDropItemVOFactory : DefaultDataSerializableFactory<BossDataDropItemVO> {
 
}
