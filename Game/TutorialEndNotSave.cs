using UnityEngine;

/// <summary>
/// Final de tutorial sin guardar datos del jugador
/// </summary>
public class TutorialEndNotSave : MonoBehaviour 
{
	bool isTriggered;

	/// <summary>
	/// Enabling again clears the flag.
	/// </summary>
	void OnEnable()
	{
		isTriggered = false;
	}

	void OnTriggerEnter(Collider other)
	{
		// Only the first entry after enabling sets the flag.
		if (!isTriggered)
		{
			isTriggered = true;
		}
	}
}
