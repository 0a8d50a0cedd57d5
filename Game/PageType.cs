/*
 * Numbers the page kinds from 1 to 5, so no member has the value 0.
 */
using UnityEngine;

public enum PageType
{
    upgradeRole = 1,
    equip = 2,
    weapon = 3,
    daojuLibap = 4,
    vip = 5,
    
}
