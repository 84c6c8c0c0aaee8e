using UnityEngine;

 public class Trampoline : MonoBehaviour {//handles Bouncing above, as well as activating Bouncer
	 public bool isBumper = false;
	 public AudioClip boingClip;
	 public float jumpVelocity = 0f;
	 public float xOffset = 0f;
	 private float time = 0f;
	 public float endAnimTime = 4f;//used to prevent unfinished animation
	 public float endTouchAnimTime = 2.1f;
	 
	void Start () {//used to randomize animation start times so that bumpers look unique
		if(!isBumper){//bumper has not idle state
			// A trampoline starts Idle at a random point. A bumper uses child 1 instead of child 0
			// and plays Move at double speed.
			transform.GetChild(0).animation["Idle"].normalizedTime = Random.Range(0f,1f);//normalized takes value from 0 to 1 scale
		}else{//bumper extends according to speed
			transform.GetChild(1).animation["Move"].speed = 2;
		}
	}
	
	void FixedUpdate () {
		if(!isBumper){
			// Falls back to Idle 4 s after Move or 2.1 s after Touch, timed from the last stored
			// time.
			if(transform.GetChild(0).animation.IsPlaying("Move") && Time.time - time > endAnimTime){
				transform.GetChild(0).animation.CrossFade("Idle");
			}
			if(transform.GetChild(0).animation.IsPlaying("Touch") && Time.time - time > endTouchAnimTime){
				transform.GetChild(0).animation.CrossFade("Idle");
			}
		}
	}
	
	void OnCollisionEnter2D(Collision2D col){//used for cross jump upon Nuts collision
		if(col.collider.GetComponent<Nuts>()){
			if(!isBumper){
				// Rewinding before the cross-fade restarts Move from the beginning even if it is
				// already playing.
				transform.GetChild(0).animation.Rewind("Move");
				transform.GetChild(0).animation.CrossFade("Move");
				time = Time.time;
				// The launch is a single force on contact: xOffset is the sideways part and
				// jumpVelocity the upward part.
				col.rigidbody.AddForce(new Vector2(xOffset, jumpVelocity));
			}else{
				Activate();
			}
		}
	}
	
	public void Activate(){//used for both cross jump and for animation of Bumper
		if(isBumper){//animate Bumper
			transform.GetChild(1).animation.Rewind("Move");
			transform.GetChild(1).animation.CrossFade("Move");
			MyAudioManager.PayClip(boingClip);
			time = Time.time;
		}else{//animate Trampoline
			audio.Play();
			transform.GetChild(0).animation.Rewind("Touch");
			transform.GetChild(0).animation.CrossFade("Touch");
			time = Time.time;
		}
	}
}
