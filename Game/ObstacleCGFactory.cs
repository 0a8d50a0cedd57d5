/*
 * Supplies ObstacleCGData instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class ObstacleCGFactory : DefaultDataSerializableFactory<ObstacleCGData> {
 
}
