/// <summary>
/// The kinds of fish reward a prop of the run gives (UIInterface.UseProp); no kind is named in this
/// game's code.
/// </summary>
public enum FishRewardType
{
}
