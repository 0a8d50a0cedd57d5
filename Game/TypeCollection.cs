/// <summary>
/// The currency a pickup gives.
/// </summary>
public enum TypeCollection
{
    EnergyCrystal,
    MoneyGolden,
}
