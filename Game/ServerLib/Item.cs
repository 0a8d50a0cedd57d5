// The item class lives in the server library's namespace (ButtonPayConfig names it ServerLib.Item);
// every other file names it bare.
global using Item = ServerLib.Item;

namespace ServerLib
{
    /// <summary>
    /// An item: a row of the item table (Resources/itemConfig.json) and, for the one ItemManager
    /// keeps per id, how many the player holds and its level. Count and Level in the table are
    /// what a new player starts with; a copy from ItemManager.CloneItem carries its own count.
    /// </summary>
    [System.Serializable]
    public class Item
    {
        public int itemId;
        public string name = "";
        public string spriteName = "";
        public string description = "";
        public string tag = "";
        /// <summary>The pay config that buys it.</summary>
        public int price;
        public int Count;
        public int Level;

        public Item Clone()
        {
            return (Item)MemberwiseClone();
        }
    }
}
