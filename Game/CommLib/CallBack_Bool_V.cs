namespace CommLib
{
    /// <summary>
    /// Asks a yes/no question with no argument (ButtonPayConfig: whether the item can still be bought or upgraded).
    /// </summary>
    public delegate bool CallBack_Bool_V();
}
