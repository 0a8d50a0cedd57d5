public partial class Delay {
    public float delayTime;
    /// <summary>
    /// Private, so only code in the parts of the partial class Delay can read or set it.
    /// </summary>
    bool start;
}
