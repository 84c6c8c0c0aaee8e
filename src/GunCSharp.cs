using UnityEngine;

public class GunCSharp : MonoBehaviour {
	public int forceMultiplier = 500;//the higher the heavier shots will be
	void FixedUpdate () {
		if(Input.GetButton("Fire1")){//places a different force on points hit by raycast in bounds
			var mouseRay = camera.ScreenPointToRay(Input.mousePosition);//raycast now done through camera properties
			RaycastHit hit;
			if(Physics.Raycast(mouseRay, out hit, 50)){
			var body = hit.rigidbody;
				if(hit.rigidbody){
				// The push runs from the gun to the body's centre rather than along the ray. It is
				// applied every physics step while Fire1 is held.
				var direction = body.transform.position - transform.position;
				body.AddForceAtPosition(direction.normalized*forceMultiplier, hit.point);
				}
			}
		}
	}
}
