/*
 * Declares what a VIP screen asks of the game: finger and collider flags, item models and addition
 * texts.
 */
using UnityEngine;

public interface VIPInf
{
    bool GetShowFingerInButton();
    bool GetCloseAllColliderInVIPUI();
    GameObject RefreshModel(int itemId, int level, bool isNew, out string levelFlag, out bool isDefault);
    string GetAdditionDesc(int additionId);
}
