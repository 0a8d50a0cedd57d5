/*
 * Supplies ObstacleMoveComponentData instances through the shared default serializable factory
 * unchanged.
 */
using UnityEngine;

public class ObstacleMoveComponentFactory : DefaultDataSerializableFactory<ObstacleMoveComponentData> {
 
}
