/*
 * Supplies BrokenLinePointData instances through the shared default serializable factory
 * unchanged.
 */
using UnityEngine;

public class BrokenLinePointFactory : DefaultDataSerializableFactory<BrokenLinePointData> {
 
}
