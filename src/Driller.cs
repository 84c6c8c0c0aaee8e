/*
 * Waits until its 2D collider touches something tagged "Nuts". After that, each frame it moves
 * down at DrillSpeed units per second and asks every Destroy2D to destroy around its position
 * using Radious and Intencity. It stops for good once EventDelegateManager raises onGameOver.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
public class Driller : MonoBehaviour {

	[HideInInspector]
	public bool startDrill=false;
	
	public float DrillSpeed=10;
	public float Radious=0.5f;
	
	public float Intencity=0.45f;
	bool isGameOver;
	
	


	List<Destroy2D> Grids=new List<Destroy2D>();
	// Use this for initialization
	void Start () {
		// The list is built once in Start, so a Destroy2D created later is not drilled.
		Grids=FindObjectsOfType<Destroy2D>().OfType<Destroy2D>().ToList();
		EventDelegateManager.onGameOver+=GameOver;
	}
	
	void GameOver(){
		isGameOver=true;
	}
	
	void OnDisable(){
		// Unsubscribing stops the static event from calling this component after it is disabled.
		EventDelegateManager.onGameOver-=GameOver;		
	}
	// Update is called once per frame
	void Update () {


		if(isGameOver)
			return;
		
		if(!startDrill)
			return;

		transform.position-=Vector3.up*DrillSpeed*Time.deltaTime;


		foreach(Destroy2D d2d in Grids) {
			d2d.destroyAt(transform.position, Radious, Intencity);
		}
	}
	
	void OnCollisionEnter2D(Collision2D collision){
		if(collision.collider.tag=="Nuts")
			startDrill=true;
	}
}
