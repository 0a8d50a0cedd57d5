/*
 * Serializable data that groups a scene name, a speed and point transforms.
 */
using System;
using UnityEngine;

[Serializable]
public class ScenePoints
{
    public string SceneName;
    public float Speed;
    public Transform[] Points;
}
