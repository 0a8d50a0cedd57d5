// Stand-in for PlayMaker's editor attributes on actions (HutongGames.PlayMaker); they only describe, doing nothing.
// Declared in HutongGames.PlayMaker, so inside namespace HutongGames.PlayMaker.Actions [Tooltip] is this one and
// not UnityEngine's.
using System;

namespace HutongGames.PlayMaker
{
    public enum UIHint { None, Animation, Variable }

    public sealed class ActionCategoryAttribute : Attribute { public ActionCategoryAttribute(string category) { } }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }
    public sealed class RequiredFieldAttribute : Attribute { }
    public sealed class UIHintAttribute : Attribute { public UIHintAttribute(UIHint hint) { } }
    public sealed class CheckForComponentAttribute : Attribute { public CheckForComponentAttribute(Type type) { } }
    public sealed class TitleAttribute : Attribute { public TitleAttribute(string text) { } }
}
