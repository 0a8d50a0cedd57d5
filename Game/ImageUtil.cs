using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets an image's sprite by the sprite's name, loaded through Resources.
/// </summary>
public static class ImageUtil
{
    public static void SetSprite(Image image, string spriteName)
    {
        image.sprite = Resources.Load<Sprite>(spriteName);
    }
}
