/// <summary>
/// The gift packs, by their item ids in the item table (Resources/itemConfig.json) and the pack
/// table (Resources/packageConfig.json); None is a purchase of no pack.
/// </summary>
public enum PayID
{
    None = 0,
    package_role = 1100,
    package_wing = 1101,
    package_pet = 1102,
    package_lucky = 1103,
    package_swords = 1104,
}
