/*
 * Supplies PlebDataPickupVO instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class PlebDataPickupVOFactory : DefaultDataSerializableFactory<PlebDataPickupVO> {
 
}
