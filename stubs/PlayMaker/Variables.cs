// Stand-in for PlayMaker's FSM variables (HutongGames.PlayMaker): a named value, made from a plain value.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// This stub's NamedVariable keeps only Name; PlayMaker's also has members such as UseVariable,
    /// Tooltip and ShowInInspector.
    /// </summary>
    [Serializable]
    public abstract class NamedVariable
    {
        public string Name { get; set; }
        protected NamedVariable() { }
        protected NamedVariable(string name) { Name = name; }
    }

    /// <summary>
    /// Only these value types are here; PlayMaker also has FsmColor, FsmRect, FsmQuaternion,
    /// FsmMaterial, FsmTexture, FsmEnum and FsmArray.
    /// </summary>
    [Serializable] public class FsmBool : NamedVariable
    {
        public bool Value { get; set; }
        public FsmBool() { } public FsmBool(string name) : base(name) { }
        public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
    }
    [Serializable] public class FsmFloat : NamedVariable
    {
        public float Value { get; set; }
        public FsmFloat() { } public FsmFloat(string name) : base(name) { }
        public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
    }
    [Serializable] public class FsmInt : NamedVariable
    {
        public int Value { get; set; }
        public FsmInt() { } public FsmInt(string name) : base(name) { }
        public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
    }
    [Serializable] public class FsmString : NamedVariable
    {
        public string Value { get; set; } = "";
        public FsmString() { } public FsmString(string name) : base(name) { }
        public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
    }
    [Serializable] public class FsmObject : NamedVariable
    {
        public UnityEngine.Object Value { get; set; }
        public FsmObject() { } public FsmObject(string name) : base(name) { }
        public static implicit operator FsmObject(UnityEngine.Object value) { return new FsmObject { Value = value }; }
    }
    [Serializable] public class FsmGameObject : NamedVariable
    {
        public GameObject Value { get; set; }
        public FsmGameObject() { } public FsmGameObject(string name) : base(name) { }
        public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
    }
    [Serializable] public class FsmVector2 : NamedVariable
    {
        public Vector2 Value { get; set; }
        public FsmVector2() { } public FsmVector2(string name) : base(name) { }
        public static implicit operator FsmVector2(Vector2 value) { return new FsmVector2 { Value = value }; }
    }
    [Serializable] public class FsmVector3 : NamedVariable
    {
        public Vector3 Value { get; set; }
        public FsmVector3() { } public FsmVector3(string name) : base(name) { }
        public static implicit operator FsmVector3(Vector3 value) { return new FsmVector3 { Value = value }; }
    }
}
