/*
 * Flashes a camera between a substitute culling mask and background colour and its original ones
 * for a given duration, then restores it. initLayer captures the originals once, and
 * ShowCameraColor stores the timings and restarts the flashing coroutine. ResetLayer puts the
 * originals back and re-enables the companion cameras; the coroutine's end, StopColor and OnEnable
 * all finish with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraColorEffect : MonoBehaviour
{
    public bool m_isGame = true;


    public Camera m_camera;
    private float m_Fdela1 = 0f;
    private float m_Fdela2 = 0f;
    private Color m_colorShake;
    private float m_Fduration = 0f;

    private int m_layerOld = -1;
    private bool m_layerSaved = false;
    private Color m_colorOld;
    private int m_layerShake;

    bool m_isRun
    {
        get
        {
            // Outside game use the effect always runs; in game it advances only while the state is
            // Running.
            return m_isGame ? (Master.GameState == GameState.Running) : true;
        }
    }



    void initLayer()
    {
        if(!m_layerSaved)
        {
            // The originals are captured only on the first call, so later calls never overwrite
            // them with flash settings.
            m_layerSaved = true;
            m_layerOld = m_camera.cullingMask;
            m_colorOld = m_camera.backgroundColor;
        }
    }
    public void OnEnable()
    {
        initLayer();
        ResetLayer();
    }
    void ResetLayer()
    {
        if (!m_layerSaved)
            return;

        m_camera.cullingMask = m_layerOld;
        m_camera.backgroundColor = m_colorOld;

        if (m_isGame)
        {
            CameraFollow.Instance.cam[1].enabled = true;
        }

        if (GameControl.instance != null && GameControl.instance.isPKMode && CameraFollow.Instance.audienceCamera != null)
        {
            CameraFollow.Instance.audienceCamera.enabled = true;
        }
    }

    public void StopColor()
    {
        // Coroutines are stopped and started by name, so corountine_color must keep that exact
        // name.
        StopCoroutine("corountine_color");
        ResetLayer();
    }

    /// <summary>
    /// 摄像机屏幕效果
    /// </summary>
    public void ShowCameraColor(float duration, float dela1, float dela2, Color color, int layer)
    {
        initLayer();

        m_Fduration = duration;
        m_Fdela1 = dela1;
        m_Fdela2 = dela2;
        m_colorShake = color;
        m_layerShake = layer;

        StopCoroutine("corountine_color");
        StartCoroutine("corountine_color");
    }

    IEnumerator corountine_color()
    {
        if (GameControl.instance != null && GameControl.instance.isPKMode && CameraFollow.Instance.audienceCamera != null){
           CameraFollow.Instance.audienceCamera.enabled = false;
        }
        initLayer();
        float curTime = 0f;
        float curDelay = m_Fdela2;
        bool isRefresh = false;
        m_camera.cullingMask = m_layerShake;
        m_camera.backgroundColor = m_colorShake;

        // The flash settings show first for dela2, then the originals for dela1, alternating. For
        // example duration 1, dela1 0.1 and dela2 0.2 give flash 0.2 s, original 0.1 s, flash 0.2
        // s, and so on until 1 s is counted.
        while (curTime < m_Fduration)
        {
            if (curDelay <= 0f)
            {
                isRefresh = !isRefresh;
                if (isRefresh)
                {

                    m_camera.cullingMask = m_layerOld;
                    m_camera.backgroundColor = m_colorOld;
                    curDelay = m_Fdela1;
                }
                else
                {
                    m_camera.cullingMask = m_layerShake;
                    m_camera.backgroundColor = m_colorShake;
                    curDelay = m_Fdela2;
                }
            }
            yield return null;

            // PK游戏结束 或 非游戏逻辑
            if (m_isRun || (GameControl.instance != null && GameControl.instance.PKEND))
            {
                curTime += Time.deltaTime;
                curDelay -= Time.deltaTime;
            }
            
        }
        ResetLayer();
    }
}
