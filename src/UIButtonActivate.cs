using UnityEngine;

/// <summary>
/// Example script showing how to activate a specified game object when OnClick() is triggered.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour {
	/// <summary>
	/// Target object that will be activated or deactivated.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// State that the target object will be set to.
	/// </summary>

	public bool state = true;

	/// <summary>
	/// OnClick event handler.
	/// </summary>

	void OnClick () { if (target != null) NGUITools.SetActive(target, state); }
}
