using UnityEngine;

public class SpringBase : MonoBehaviour {//triggers cross jump from trampoline script if box compresses enough
	public Trampoline trampoline;
	
	void OnCollisionEnter2D(Collision2D col){
		// Nuts only get the trampoline's launch force while this object's Move animation is
		// playing.
		if(col.collider.GetComponent<Nuts>() && animation.IsPlaying("Move")){
			col.rigidbody.AddForce(new Vector2(trampoline.xOffset, trampoline.jumpVelocity));
		}
	}
}
