/*
 * Holds tuning values for seven skills as public fields on a Unity component, grouped by the name
 * prefixes HLJ, LTWJ, WJJ, YQD, XYD, LJF and JF. The class has no methods. Unity serializes the
 * fields, so their values are set on the scene or prefab instance. Nothing in this class reads or
 * changes them.
 */
using RowingUI;
using UnityEngine;

/// <summary>
/// Unity stores serialized values by field name, so renaming a field here drops values already
/// saved in scenes and prefabs unless the old name is mapped.
/// </summary>
public class SkillData : MonoBehaviour
{
	/// <summary>
	/// The HLJ group runs to its finish event string below and mixes durations, speeds with
	/// matching Add fields, and shake start and finish pairs.
	/// </summary>
	public float m_HLJdurationTime;

	public float m_HLJmoveSpeed;

	public string m_HLJanimationName;

	public float m_HLJanimationSpeed;

	public float m_HLJrotateSpeedBase;

	public float m_HLJrotateSpeedAdd;

	public float m_HLJrotateUpSpeedBase;

	public float m_HLJrotateUpSpeedAdd;

	public float m_HLJrotateHeight;

	public float m_HLJrotateOffsetZ;

	public float m_HLJdropSpeedY;

	public float m_HLJdropSpeedYAdd;

	public float m_HLJdropSpeedZ;

	public float m_HLJdropSpeedZAdd;

	public float m_HLJrange;

	public float m_HLJtime;

	public float m_HLJshakeDuration;

	public float m_HLJshakeRateStart;

	public float m_HLJshakeRateFinish;

	public float m_HLJshakeStrengthStart;

	public float m_HLJshakeStrengthFinish;

	public float m_HLJmotionBlurTime;

	public string m_HLJfinishEvent;

	/// <summary>
	/// The LTWJ group has no field initializers, so any value not set on the instance keeps the
	/// type's default.
	/// </summary>
	public float m_LTWJdurationTime;

	public float m_LTWJdelaTime;

	/// <summary>
	/// This count is the only int in the LTWJ group.
	/// </summary>
	public int m_LTWJdelaCount;

	public float m_LTWJliftTime;

	public float m_LTWJRange;

	public Color m_LTWJcolorBackground;

	public float m_LTWJcolorDuration;

	public float m_LTWJcolorDela1;

	public float m_LTWJcolorDela2;

	public float m_LTWJshakeDuration;

	public float m_LTWJshakeRate;

	public float m_LTWJshakeStrength;

	public float m_LTWJshakeEnemyTime;

	public float m_LTWJshakeEnemyY;

	public float m_LTWJshakeEnemyZ;

	public float m_LTWJshakeDropSpeed;

	public float m_LTWJshakeDropSpeedAdd;

	public float m_LTWJshakeEnemyDela;

	public string m_LTWJfinishEvent;

	/// <summary>
	/// The WJJ group has its own count, lift times and height.
	/// </summary>
	public float m_WJJdurationTime;

	public float m_WJJdelatime;

	public int m_WJJdelaCount;

	public float m_WJJOffsetZ;

	public float m_WJJspeed;

	public float m_WJJspeedAdd;

	public float m_WJJliftTime1;

	public float m_WJJliftTime2;

	public float m_WJJheight;

	public float m_WJJRange;

	/// <summary>
	/// WJJ's finish event sits in the middle of its group, not at the end, so the shake and colour
	/// fields after it still belong to WJJ.
	/// </summary>
	public string m_WJJfinishEvent;

	public float m_WJJshakeDuration;

	public float m_WJJshakeRate;

	public float m_WJJshakeStrenth;

	public Color m_WJJcolorBackground;

	public float m_WJJcolorDuration;

	public float m_WJJcolorDela1;

	public float m_WJJcolorDela2;

	/// <summary>
	/// YQD has three lift times and two numbered shake rate and strength pairs.
	/// </summary>
	public float m_YQDLiftTime1;

	public float m_YQDliftTime2;

	public float m_YQDliftTime3;

	public float m_YQDscreenTurn;

	public float m_YQDHeight;

	public float m_YQDspeed;

	public float m_YQDspeedAdd;

	public float m_YQDFinalZ;

	public Color m_YQDcolorBackground;

	public float m_YQDcolorDuration;

	public float m_YQDcolorDela1;

	public float m_YQDcolorDela2;

	public float m_YQDshakeRate2;

	public float m_YQDshakeStrenth2;

	public float m_YQDshakeRate3;

	public float m_YQDShakeStrenth3;

	/// <summary>
	/// Camera positions and rotations come in left and right pairs.
	/// </summary>
	public Vector3 m_YQDcameraPositionLeft;

	public Vector3 m_YQDcameraRotationLeft;

	public Vector3 m_YQDcameraPositionRight;

	public Vector3 m_YQDcameraRotationRight;

	public string m_YQDfinishEvent;

	/// <summary>
	/// XYD uses one delay for the collider and a separate delay for the shake.
	/// </summary>
	public float m_XYDduration;

	public float m_XYDliftTime;

	public float m_XYDdelayCollider;

	public float m_XYDscreenTurn;

	public float m_XYDshakeDelay;

	public float m_XYDshakeDuration;

	public float m_XYDshakeRate;

	public float m_XYDshakeStrength;

	public string m_XYDfinishEvent;

	/// <summary>
	/// LJF has a radius and a rotation with a matching Add field.
	/// </summary>
	public float m_LJFduration;

	public float m_LJFspeed;

	public float m_LJFspeedAdd;

	public float m_LJFradius;

	public float m_LJFrotate;

	public float m_LJFrotateAdd;

	public float m_LJFshakeDuration;

	public float m_LJFshakeRate;

	public float m_LJFshakeStrenth;

	public string m_LJFfinishEvent;

	/// <summary>
	/// JF is the last group and ends with the class.
	/// </summary>
	public float m_JFduration;

	public float m_JFscreenTurn;

	public float m_JFcenterHeight;

	public float m_JFradiusY;

	public float m_JFrotateSpeed;

	public float m_JFrotateSpeedAdd;

	public float m_JFmoveZ;

	public float m_JFmoveZAdd;

	public float m_JFdropSpeed;

	public float m_JFdropSpeedAdd;

	public string m_JFfinishEvent;
}
