using UnityEngine;

/// <summary>
/// Inicia secuencia de fin de tutorial
/// </summary>
public class TutorialEnd : MonoBehaviour 
{
	bool isTriggered;

	/// <summary>
	/// Re-enabling rearms the trigger.
	/// </summary>
	void OnEnable()
	{
		isTriggered = false;
	}

	void OnTriggerEnter(Collider other)
	{
		// Any collider entering counts; the flag makes EndTutorial run once per enable.
		if (!isTriggered)
		{
			isTriggered = true;
			TutorialManager.instance.EndTutorial();
		}
	}
}
