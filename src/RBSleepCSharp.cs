using UnityEngine;

public class RBSleepCSharp : MonoBehaviour {//sends object to sleep to improve performance
	void Awake () {
		// The body sleeps from Awake and stays still until something wakes it.
		rigidbody.Sleep();
	}
}
