/*
 * Tints a camera's rendered image with a fading color. Each frame, Update advances a timer and
 * lerps curColor from clear to color over startLerpTime. If a second phase is set, it then lerps
 * from color to endColor over changeColorTime. OnRenderImage passes the frame through a material
 * built from CurShader, with curColor set as _Color. CameraFollow.OpenCameraBlur calls Reset then
 * Init before the fade begins. CheckEnable turns the component off on devices without image
 * effects or with under 512 MB of graphics memory.
 */
using UnityEngine;

public class CameraBlur : MonoBehaviour
{
    public Shader CurShader;
    public Color color;

    /// <summary>
    /// Length of the optional second phase from color to endColor; Init sets it to zero, which
    /// means the fade ends on color.
    /// </summary>
    private float changeColorTime;

    [HowinInspectorLabel("模糊和变色的过渡时间")]
    public float startLerpTime = 1;
    /// <summary>
    /// Seconds elapsed across both phases; it stops growing after startLerpTime + changeColorTime,
    /// and only Reset sets it back to zero.
    /// </summary>
    private float timer = 0;
    private float cursampleDist = 0;
    private Color curColor = Color.clear;
    private Color endColor = Color.clear;

    private Material CurMaterial;

    void Start()
    {
        CheckEnable();
    }

    void OnEnable()
    {
        CheckEnable();
    }

    public void CheckEnable()
    {
        // Start and OnEnable both run this check, so re-enabling the component on an unsupported
        // device switches it straight off again.
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
        }
        else if (SystemInfo.graphicsMemorySize < 512)
        {
            enabled = false;
        }
    }

    void Update()
    {
        // With startLerpTime 1 and changeColorTime 2: at timer 0.5 the color is halfway from clear
        // to color; at timer 2 the second branch gives (2-1)/2 = 0.5, halfway to endColor; past 3
        // it rests on endColor. Color.Lerp clamps t, so a frame that overshoots cannot pass the
        // target.
        if (startLerpTime > 0 && timer < startLerpTime)
        {
            timer += Time.deltaTime;
            curColor = Color.Lerp(Color.clear, color, timer / startLerpTime);
        }
        else if (changeColorTime > 0 && timer < startLerpTime + changeColorTime)
        {
            timer += Time.deltaTime;
            curColor = Color.Lerp(color, endColor, (timer - startLerpTime) / changeColorTime);
        }
        else
        {
            // Reached once both phases have run out, or at once when startLerpTime is zero or
            // negative and no second phase is set.
            if (changeColorTime > 0)
                curColor = endColor;
            else
                curColor = color;
        }
    }

    Material material
    {
        get
        {
            // Built once on first use and reused every frame; HideAndDontSave keeps it hidden and
            // out of saved scenes.
            if (CurMaterial == null)
            {
                CurMaterial = new Material(CurShader);

                CurMaterial.hideFlags = HideFlags.HideAndDontSave;
            }

            return CurMaterial;
        }
    }

    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        // Without a shader the frame is copied unchanged and the material getter is never reached.
        if (CurShader != null)
        {
            material.SetColor("_Color", curColor);
            Graphics.Blit(sourceTexture, destTexture, material);
        }
        else
        {
            Graphics.Blit(sourceTexture, destTexture);
        }
    }

    public void Reset()
    {
        // Rewinds the fade so it starts again from clear; endColor and changeColorTime keep their
        // values.
        timer = 0;
        cursampleDist = 0;
        curColor = Color.clear;
    }

    public void SetCameraEndColor(Color endcol, float time)
    {
        // The second phase shares the same timer and starts as soon as the first ends; call this
        // after Init, since Init clears both values.
        endColor = endcol;
        changeColorTime = time;
    }

    public void Init(Color color, float lerpTime = 1)
    {
        // Init leaves timer alone, so without a prior Reset the fade resumes from wherever timer
        // stood; with lerpTime <= 0 curColor jumps to color at once.
        this.color = color;
        endColor = color;
        changeColorTime = 0;
        startLerpTime = lerpTime;
        if (startLerpTime <= 0)
        {
            curColor = color;
        }
    }
}
