/*
 * Supplies PlebData instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class PlebDataFactory : DefaultDataSerializableFactory<PlebData> {
 
}
