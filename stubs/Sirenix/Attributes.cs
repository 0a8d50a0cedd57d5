// Stand-in for Odin Inspector's attributes (Sirenix.OdinInspector, Sirenix.Serialization); editor-only labels, doing nothing.
using System;

namespace Sirenix.OdinInspector
{
    public sealed class LabelTextAttribute : Attribute { public LabelTextAttribute(string text) { } }
}

namespace Sirenix.Serialization
{
    // The callers only name this namespace (a `using` under UNITY_EDITOR); one type makes it exist.
    public sealed class OdinSerializeAttribute : Attribute { }
}
