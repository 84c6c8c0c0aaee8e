/*
 * Keeps this object on a sphere of radius distance around target, aimed at it, using yaw x and
 * pitch y built from mouse movement. LateUpdate applies the scroll wheel to distance every frame,
 * then orbits when alwaysFollow is set or LeftAlt is held, and otherwise only repositions when the
 * wheel moved. Start seeds x and y from the current rotation so the first orbit doesn't jump.
 */
using UnityEngine;

public class MouseOrbitCSharp : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	public bool alwaysFollow;
	private float x = 0.0f;
	private float y = 0.0f;
		void Start () {
		    var angles = transform.eulerAngles;
		    x = angles.y;
		    y = angles.x;
		
			if (rigidbody)
				rigidbody.freezeRotation = true;
		}
		
		void LateUpdate () {
			if (target) {
				var mouseWheel = Input.GetAxis("Mouse ScrollWheel");
				// Scrolling forward gives a positive axis value, so distance shrinks and the
				// camera moves closer.
				distance -= mouseWheel * 220 * Time.deltaTime;
	            if(alwaysFollow){
	                Orbit();
	        	}else if(!alwaysFollow){
					if(Input.GetKey(KeyCode.LeftAlt)){
						Orbit();
					}else if(mouseWheel != 0){
	            		UpdateDistance();
	            	}
	            }
			}
		}
		
		void Orbit(){
			x += Input.GetAxis("Mouse X") * xSpeed * Time.deltaTime;
			y -= Input.GetAxis("Mouse Y") * ySpeed * Time.deltaTime;
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			var rotation = Quaternion.Euler(y, x, 0);
			// The offset points back along the rotated forward axis, so the object sits behind the
			// target and faces it.
			var position = rotation * new Vector3(0.0f, 0.0f, -distance) + (target.position);
		
			transform.rotation = rotation;
			transform.position = position;
		}
		
		void UpdateDistance(){
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			var rotation = Quaternion.Euler(y, x, 0);
			var position = rotation * new Vector3(0.0f, 0.0f, -distance) + (target.position);
			
			transform.rotation = rotation;
			transform.position = position;
		}
		/// <summary>
		/// Wraps the angle once by 360, then clamps it, so 370 becomes 10 and stays inside -20 to
		/// 80.
		/// </summary>
		static float ClampAngle (float angle, float min, float max) {
			if (angle < -360)
				angle += 360;
			if (angle > 360)
				angle -= 360;
    		return Mathf.Clamp(angle, min, max);
		}
}
