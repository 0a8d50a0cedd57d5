/*
 * Supplies BossDataDropVO instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class BossDataDropVOFactory : DefaultDataSerializableFactory<BossDataDropVO> {
 
}
