// Stands in for the game's server: the dynamic parameters it would send (none are sent, so every read
// gets its default) and the namespaces of its client libraries.
using System.Collections.Generic;

public static class ServerData
{
    /// <summary>Parameters from the server; empty here.</summary>
    public static Dictionary<string, string> Dynamicparams = new Dictionary<string, string>();

    public static string GetStringParam(string key, string defaultValue)
    {
        string value;
        return Dynamicparams.TryGetValue(key, out value) ? value : defaultValue;
    }
}

namespace GameMessage
{
    /// <summary>A server message; named by the game only through a using alias.</summary>
    public class Message { }
}

namespace ServerLib
{
    /// <summary>The game names this namespace (ButtonPayConfig.cs, RewardItemUI.cs); its Item is the game's
    /// own item class, not written here.</summary>
    internal static class NamespaceMarker { }
}

namespace ruler.serverConnector
{
    /// <summary>The game names this namespace (ModelLevelMessages.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}

namespace Howell.dataTable
{
    /// <summary>The game names this namespace (ModelLevelMessages.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}

namespace Com.Game.Data
{
    /// <summary>The game names this namespace (UIModelHelper.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}

namespace Com.Game.Module
{
    /// <summary>The game names this namespace (UIModelHelper.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}

namespace Com.Game.Protocol
{
    /// <summary>The game names this namespace (UIModelHelper.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
