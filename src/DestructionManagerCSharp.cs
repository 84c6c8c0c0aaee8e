using UnityEngine;
using System.Collections;

public class DestructionManagerCSharp : MonoBehaviour {
	public GameObject replacer;
	public float health = 100f;
	float impactMultiplier = 1.5f;
	float twistMultiplier = 0.05f;
	
	/// <summary>
	/// Runs once per physics step. The spin loss is rounded, so angular speed times 0.05 below 0.5
	/// costs nothing (9 rad/s gives 0.45, which rounds to 0).
	/// </summary>
	IEnumerator Start () {
		 while(true){//this loop used to monitor angular velocity for deconstruction
			yield return new WaitForFixedUpdate();
			var chunkRB = rigidbody;
			var chunkAngVelocity = chunkRB.angularVelocity;
			health -= Mathf.Round(chunkAngVelocity.magnitude * twistMultiplier);
		 	if(health < 1){
				yield return null; //we want to have all our objects before deleting
				// Each direct child becomes one replacer piece; an object with no children is
				// destroyed without leaving pieces.
				foreach(Transform child in transform){ //for each child create a new object
					var spawned = (GameObject)Instantiate(replacer, child.position, transform.rotation);
					var spawnRB = spawned.rigidbody;
					// Each piece takes the parent's velocity at that child's position, so outer
					// pieces of a spinning body fly off faster.
					spawnRB.velocity = rigidbody.GetPointVelocity(child.position);//here we use the angular velocity of the parent object
					spawnRB.AddTorque(rigidbody.angularVelocity);//and here we impart a twisting force to the parts
				}
				Destroy(gameObject);
			}
		 }
	}
	
	void OnCollisionEnter (Collision collision) {//this basic script is to calculate the damage to our rigid body
		var damage = collision.relativeVelocity.magnitude;
		if(collision.rigidbody){
			// A relative speed of 10 against a mass-2 body costs 10 * 1.5 * 2 = 30 health.
			health -= damage * impactMultiplier * (collision.rigidbody.mass);//damage multiplied by mass
		} else{
			health -= damage * impactMultiplier;//damage not mulitplied by rigid body
		}
	}
}
