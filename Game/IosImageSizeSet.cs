/*
 * Sets a target transform's local scale, and optionally its local position, from one of two
 * inspector presets chosen by screen aspect ratio. The choice runs once from Start, or instead on
 * every enable when Is_OnEnable is set; Is_Horizontal decides which screen side is divided by
 * which. Ratios in [1.3, 1.7) select the IPad preset, and all others select the normal one.
 */
using UnityEngine;

public class IosImageSizeSet : MonoBehaviour {

    public Transform rectImage;
    // 叐可拉含虹叩叟虹可速速叭
    public bool Is_SetPos = true;
    // 叐可拉OnEnable虹叩可拉速速OnEnable
    public bool Is_OnEnable = false;
    // 叐可拉可眄杠叱含虹叩可眄杠叱含虹速速可眄杠叱含虹
    public bool Is_Horizontal = true;
    
    // IPad虹叩貭
    public Vector3 m_IPadScale;
    public Vector3 m_IPadPos;
    // 虹可๊貭
    public Vector3 m_NormalScale;
    public Vector3 m_NormalPos;

	void Start () {
        // With Is_OnEnable set, Start does nothing, so the preset is applied only from OnEnable.
        if (!Is_OnEnable)
        {
            if (Is_Horizontal)
            {
                SetSizeHorizontal();
            }
            else
            {
                SetSizeVertical();
            }
        }
	}

    void OnEnable()
    {
        if (Is_OnEnable)
        {
            if (Is_Horizontal)
            {
                SetSizeHorizontal();
            }
            else
            {
                SetSizeVertical();
            }
        }
    }
    
    void SetSizeHorizontal()
    {
        // Example: 1024x768 gives 1.333, which is inside the range, so the IPad preset applies;
        // 1920x1080 gives 1.778, so the normal preset applies.
        float Number = (float)Screen.width / (float)Screen.height;
        if (Number >= 1.3f && Number < 1.7f)
        {
            rectImage.transform.localScale = m_IPadScale;
            if (Is_SetPos)
            {
                rectImage.transform.localPosition = m_IPadPos;
            }
        }
        else
        {
            rectImage.transform.localScale = m_NormalScale;
            if (Is_SetPos)
            {
                rectImage.transform.localPosition = m_NormalPos;
            }
        }
        
    }

    void SetSizeVertical()
    {
        // Same test with height over width, so a 768x1024 portrait screen also gives 1.333.
        float Number = (float)Screen.height / (float)Screen.width;
        if (Number >= 1.3f && Number < 1.7f)
        {
            rectImage.transform.localScale = m_IPadScale;
            if (Is_SetPos)
            {
                rectImage.transform.localPosition = m_IPadPos;
            }
        }
        else
        {
            rectImage.transform.localScale = m_NormalScale;
            if (Is_SetPos)
            {
                rectImage.transform.localPosition = m_NormalPos;
            }
        }
    }
}
