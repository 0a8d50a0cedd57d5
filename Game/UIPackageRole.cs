/*
 * Opens the role package panel and plays its music. On Awake, it rescales the particle effects'
 * start size by the screen aspect ratio relative to a fixed ratio.
 */
using EventReason = EventSenderDPlus.EventReason;
using Object = System.Object;
using UnityEngine;

public class UIPackageRole : UIPackageBasic
{
    public const string c_name = "UIPackageRole";
    public static UIPackageRole instance;

    public void Awake()
    {
        instance = this;
        for (int i = 0; i < effects.Length; i++)
        {
            ParticleSystem[] systems = effects[i].GetComponentsInChildren<ParticleSystem>(true);
            for (int j = 0; j < systems.Length; j++)
            {
                // Particle systems on inactive children are included. For example, a 1920x1080
                // screen gives 1.7778/1.7792, about 0.999, which leaves sizes almost unchanged.
                systems[j].startSize *= 1f*Screen.width/Screen.height/1.7791667f;
            }
        }
    }

    public static void Show(PayPosCustom payPos, CallBack_Void_B callback = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        instance.init(payPos, (int) PayID.package_role, c_name, callback);

        MusicManager.instance.PlayPackageRole();
    }

    public GameObject[] effects;
}
