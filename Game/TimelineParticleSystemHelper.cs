using Chronos;
using UnityEngine;

/// <summary>
/// Runs a particle system at the time scale of the Chronos global clock GlobalClockKeyName, so an
/// effect slows down and stops with its clock (the attack effects with a hit-stop).
/// </summary>
public class TimelineParticleSystemHelper : MonoBehaviour
{
    public string GlobalClockKeyName;
    public ParticleSystem psystem;

    void Update()
    {
        if (psystem == null || Timekeeper.instance == null)
            return;
        ParticleSystem.MainModule main = psystem.main;
        main.simulationSpeed = Timekeeper.instance.Clock(GlobalClockKeyName).timeScale;
    }
}
