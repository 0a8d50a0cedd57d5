/*
 * Supplies PushPointData instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class PushPointFactory : DefaultDataSerializableFactory<PushPointData> {
 
}
