/*
 * Declares an empty internal class in the MissionSystem.Util namespace.
 */
using UnityEngine;
using CommLib;
using UIAssistTools;

namespace MissionSystem.Util
{
    class LevelEffectControl
    {
    }
}
