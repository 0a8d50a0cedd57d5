/*
 * Trigger-volume component that hands camera settings to CameraFollow.Instance when the collider
 * named "Player", tagged "Player", enters it. TriggerResult either sends this object's distance,
 * height, shift, field-of-view, far-plane and target values with their damping rates, or asks
 * CameraFollow to restore its earlier parameters. The choice depends on restorePreParam. A private
 * Enabled flag makes once-only recorders fire a single time until OnEnable runs again. Serialize
 * and Deserialize map the fields, the transform and a sphere trigger collider to and from
 * CameraParameterRecorderData.
 */
using UnityEngine;

/// <summary>
/// Serializable container with the same set of values as Unity's RenderSettings fog: color,
/// density, mode, and linear start and end distances.
/// </summary>
[System.Serializable]
public class FogRenderSettingData
{
    public Color fogColor;
    public float fogDensity;
    public FogMode fogMode;
    public float fogStartDistance;
    public float fogEndDistance;
}

public class CameraParameterRecorder : MonoBehaviour 
{
    /// <summary>
    /// 暂时没启用
    /// </summary>
	public enum CameraRecorderType
	{
        仅适用当前障碍方案,
        适用于所有障碍方案
	}
	/// <summary>
	/// Stored as its int value by Serialize and cast back by Deserialize; TriggerResult does not
	/// read it.
	/// </summary>
	public CameraRecorderType type = CameraRecorderType.仅适用当前障碍方案;
	/// <summary>
	/// 是否只生效一次
	/// </summary>
	public bool isOnce = false;
	/// <summary>
	/// 停止翻跑步机的效果
	/// </summary>
    public bool playerStop = false;
	public float distance = 0;
    public float height = 2;
    /// <summary>
    /// Saved in CameraParameterRecorderData under the name shiftAngle.
    /// </summary>
    public float shift = 8.84f;

    public float distanceDamping = 10;
    public float heightDamping = 10;
    public float shiftDamping = 10;
    
    public float fileOfView = 32;
    public float farClipPlane = 1000f;
    public Vector3 targetPos;

    public float targetPosDamping = 10f;
    public float fieldOfViewDamping = 10f;
    public float farDamping = 10f;
    /// <summary>
    /// 退出时是否还原之前的参数
    /// </summary>
    public bool restorePreParam = false;
    /// <summary>
    /// 退出时是否使用镜头参数插值
    /// </summary>
    public bool restoreDemping = false;
    /// <summary>
    /// 是否自动恢复相机参数
    /// </summary>
    public bool isAutoRestore = false;
    /// <summary>
    /// 自动恢复后的时间
    /// </summary>
    public float autoRestoreTime = 0f;

    /// <summary>
    /// Set false by TriggerResult when isOnce is true, and set true again by OnEnable, so
    /// deactivating and reactivating the object re-arms a once-only recorder.
    /// </summary>
    private bool Enabled = true;

    public void OnEnable() 
    {
        Enabled = true;
    }

    void OnTriggerEnter(Collider other)
    {
        // When an ObstacleComponent sits on the same object, collider entries do nothing here,
        // though TriggerResult can still be called directly.
        if (GetComponent<ObstacleComponent>() != null || !Enabled)
        return;

        if (other.CompareTag("Player"))
        {
            // Both checks are needed: the tag alone would accept any other collider tagged Player,
            // so only the object named exactly "Player" fires the recorder.
            if (other.gameObject.name == "Player")
            {
                TriggerResult();
            }
        }
    }

    public void TriggerResult()
    {
        // Enabled is cleared before the LevelComplete check, so a once-only recorder that fires
        // after the level ends is used up without applying anything.
        if (isOnce) Enabled = false;
        if (Master.GameState == GameState.LevelComplete)
        {
            return;
        }

        if (CameraFollow.Instance != null)
        {
            // restorePreParam chooses between two paths: false pushes this recorder's own values,
            // true hands restoring to RestoreCameraParam.
            if (!restorePreParam)
            {
                CameraParam cameraParam = new CameraParam();
                cameraParam.distance = distance;
                cameraParam.height = height;
                cameraParam.shift = shift;

                cameraParam.shiftDamping = shiftDamping;
                cameraParam.distanceDamping = distanceDamping;
                cameraParam.heightDamping = heightDamping;

                cameraParam.fileOfView = fileOfView;
                cameraParam.farClipPlane = farClipPlane;
                cameraParam.targetPos = targetPos;

                cameraParam.targetPosDamping =  targetPosDamping;
                cameraParam.fieldOfViewDamping = fieldOfViewDamping;
                cameraParam.farDamping = farDamping;

                CameraFollow.Instance.replaceCameraParam(cameraParam);
                // The auto-restore timer is started only after the new parameters are in place, so
                // it runs from the moment of replacement.
                if (isAutoRestore) CameraFollow.Instance.AutoRestoreCamera(autoRestoreTime);
			    CameraFollow.Instance.playerStop = playerStop;
            }
            else
            {
                RestoreCameraParam();
            }
        }

    }
	/// <summary>
	/// Only the six damping rates are filled in; the distance, height, shift, field-of-view,
	/// far-plane and target fields keep the zero defaults of a new CameraParam. Unlike
	/// TriggerResult, this method does not check CameraFollow.Instance for null before calling it.
	/// </summary>
	public void RestoreCameraParam()
	{
        CameraParam cameraParam = new CameraParam();
        cameraParam.distanceDamping = distanceDamping;
        cameraParam.shiftDamping = shiftDamping;
        cameraParam.heightDamping = heightDamping;
        
        cameraParam.targetPosDamping = targetPosDamping;
        cameraParam.fieldOfViewDamping = fieldOfViewDamping;
        cameraParam.farDamping = farDamping;
        CameraFollow.Instance.RestoreCameraParam(cameraParam, restoreDemping);
	}
    /// <summary>
    /// Reads a SphereCollider that must already be on this object; without one, reading center
    /// throws NullReferenceException.
    /// </summary>
    public CameraParameterRecorderData Serialize()
    {
        CameraParameterRecorderData data = new CameraParameterRecorderData();
        SphereCollider sphereCollider = GetComponent<SphereCollider>();
        data.colliderCenter = sphereCollider.center;
        data.colliderRadius = sphereCollider.radius;
        data.name = name;
        data.localPosition = transform.localPosition;
        data.localRotation = transform.localRotation;

        data.localScale = transform.localScale;
        data.type = (int)type;
        data.isOnce = isOnce;
        data.playerStop = playerStop;
        data.distance = distance;
        data.height = height;
        data.shiftAngle = shift;

        data.distanceDamping = distanceDamping;
        data.heightDamping = heightDamping;
        data.shiftDamping = shiftDamping;
        data.restorePreParam = restorePreParam;

        data.fileOfView = fileOfView;
        data.farClipPlane = farClipPlane;
        data.targetPos = targetPos;

        data.targetPosDamping = targetPosDamping;
        data.fieldOfViewDamping = fieldOfViewDamping;
        data.farDamping = farDamping;
        data.restoreDemping = restoreDemping;
        data.isAutoRestore = isAutoRestore;
        data.autoRestoreTime = autoRestoreTime;

        return data;
    }

    /// <summary>
    /// Each call puts the object on the "Obstacle" layer and adds a new SphereCollider set as a
    /// trigger, so calling it twice on one object leaves two colliders.
    /// </summary>
    public void Deserialize(CameraParameterRecorderData data)
    {
        gameObject.layer = LayerMask.NameToLayer("Obstacle");
        SphereCollider sphereCollider = gameObject.AddComponent<SphereCollider>();
        sphereCollider.center = data.colliderCenter;
        sphereCollider.radius = data.colliderRadius;
        sphereCollider.isTrigger = true;

        name = data.name;
        transform.localPosition = data.localPosition;
        transform.localRotation = data.localRotation;
        transform.localScale  = data.localScale;
        type = (CameraRecorderType)data.type;
        isOnce = data.isOnce;
        playerStop = data.playerStop;
        distance = data.distance;
        height = data.height;
        shift = data.shiftAngle;

        distanceDamping = data.distanceDamping;
        heightDamping  =  data.heightDamping;
        shiftDamping  =  data.shiftDamping ;
        restorePreParam = data.restorePreParam;

        fileOfView = data.fileOfView;
        farClipPlane = data.farClipPlane;
        targetPos = data.targetPos;

        targetPosDamping = data.targetPosDamping ;
        fieldOfViewDamping = data.fieldOfViewDamping ;
        farDamping = data.farDamping ;

        restoreDemping = data.restoreDemping ;
        isAutoRestore = data.isAutoRestore;
        autoRestoreTime = data.autoRestoreTime;
    }
}
