/*
 * Supplies ObstacleCameraData instances through the shared default serializable factory unchanged.
 */
using UnityEngine;

public class ObstacleCameraFactory : DefaultDataSerializableFactory<ObstacleCameraData> {
 
}
