// Stands in for the Domob rewarded-video ad SDK's position ids (no ad is ever shown here; the values are
// this stand-in's own order).
public enum DomobVideoPosType
{
    kOnlyVideo, MainSprited, Domob_Ad_Package, MissionResult,
    MissionResult1, MissionResult2, MissionResult3, MissionResult4, MissionResult5,
    MissionResult6, MissionResult7, MissionResult8, MissionResult9, MissionResult10
}
