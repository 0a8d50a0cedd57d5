/*
 * Eases an HP bar shader's _FillAmount toward the current health fraction and hides the bar after
 * hideTime seconds without a new value.
 */
using UnityEngine;

public class HPBarCtrl : MonoBehaviour
{ 
    public Renderer rendererHP = null;

    public float hideTime = 1f;

    private Material matHP = null;
    private float curValue = 0;
    private float targetValue = 0;

    private float showTime = 0;

    public void Awake()
    {
        matHP = rendererHP.material;
    }

    public void SetInitValue(int curHp, int maxHp)
    {
        // For example, 30 of 120 gives 0.25, and a non-positive maxHp gives 0. The bar starts
        // hidden unless hideTime is not positive.
        targetValue = curValue = (maxHp > 0 ) ? (1f * curHp / maxHp) : 0;
        gameObject.SetActive(hideTime <= 0);
    }

    public void Update()
    {
        // Lerp clamps its factor at 1, so a long frame lands on the target rather than past it.
        curValue = Mathf.Lerp(curValue, targetValue, Time.deltaTime * 5f);
        matHP.SetFloat("_FillAmount", curValue);

        if (hideTime > 0)
        {
            showTime += Time.deltaTime;
            if (showTime > hideTime)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void SetValue(int curHp, int maxHp)
    {
        if (maxHp > 0)
            targetValue = 1f * curHp / maxHp;
        showTime = 0;

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

}
