using System.Collections.Generic;

/// <summary>
/// A table of pay rows as GameHelper reads it (getDataByItemID, getDataCurrent, isEmptyCurrent,
/// getListAvailableUnlock, getListAvailableIsGet take one): RoleManager, PetManger,
/// CompanionManager, ShipManager and PackageManager.
/// </summary>
public interface IPayDataManager
{
    /// <summary>
    /// The row of itemID; null when the table has none.
    /// </summary>
    IPayData getDataByItemID(int itemID);

    /// <summary>
    /// The row in use (the current role, pet, ship ...); null when none is.
    /// </summary>
    IPayData getDataCurrent();

    /// <summary>
    /// Every row, in table order.
    /// </summary>
    List<IPayData> getListData();
}
