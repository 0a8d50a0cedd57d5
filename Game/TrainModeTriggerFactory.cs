/*
 * Supplies TrainModeTriggerData instances through the shared default serializable factory
 * unchanged.
 */
using UnityEngine;

public class TrainModeTriggerFactory : DefaultDataSerializableFactory<TrainModeTriggerData> {
 
}
