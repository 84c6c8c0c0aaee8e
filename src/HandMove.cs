/*
 * Slides the object down at Speed for Duration seconds, then snaps it back to its start point. It
 * repeats this HowManyTimes and then destroys the object. With Speed 3 and Duration 3, each pass
 * moves it about 9 units.
 */
using UnityEngine;
using System.Collections;

public class HandMove : MonoBehaviour {

	public float Speed=3f;
	public int HowManyTimes=2;
	public float Duration=3f;

	Vector3
		OriginalPos;
	private float nextStopTime;
	// Use this for initialization
	void Start () {
		OriginalPos=transform.position;

		nextStopTime = Time.time+Duration;
		StartCoroutine(Animate());
	}
	
  IEnumerator Animate() {
		yield return new WaitForSeconds(0);
		for (int i = 0; i < HowManyTimes; i++) {
				while (Time.time < nextStopTime) {
			yield return new WaitForSeconds(Time.deltaTime);
			transform.position-=Vector3.up*Speed*Time.deltaTime;
				}
				// The timer is reset before the next pass, since the first deadline was set in
				// Start.
				nextStopTime= Time.time+Duration;
				transform.position = OriginalPos;
		}
		Destroy (gameObject);
	}
}
