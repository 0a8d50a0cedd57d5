// Stands in for the analytics SDKs (ReYun's MissionOrderCensor, D+'s EventSenderDPlus, Howin Trackz and the
// dcn analysis platform): what the game sends is kept in memory, nothing leaves the program.
using System.Collections.Generic;

public class MissionOrderCensor
{
    public static readonly MissionOrderCensor instance = new MissionOrderCensor();

    /// <summary>Every record sent, as "name=value".</summary>
    public static readonly List<string> Sent = new List<string>();

    public string RecordForCharge1 { set { Sent.Add("RecordForCharge1=" + value); } }

    public string RecordForCharge2 { set { Sent.Add("RecordForCharge2=" + value); } }
}

public static class EventSenderDPlus
{
    /// <summary>Named by the game only through a using alias; no value is used.</summary>
    public enum EventReason { }
}

namespace Howin.Trackz.Servers
{
    /// <summary>The game names this namespace (ObstacleGroupBase.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}

namespace Howin.Trackz.Events
{
    /// <summary>The game names this namespace (ObstacleGroupBase.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}

namespace howin.analysis.platform_dcn
{
    /// <summary>The game names this namespace (UIShip.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
