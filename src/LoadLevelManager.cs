/*
 * Sends the player to another scene. A press on this object's own collider loads "Entry_Page", and
 * OnClick loads "Level_Manager". Both first set Time.timeScale back to 1.
 */
using UnityEngine;

public class LoadLevelManager : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown()
	{
		Vector2 inputPos;
		
		// OnMouseDown checks again that a button or touch is active before it raycasts, and
		// returns if neither is.
		if (Input.GetMouseButton(0) || (Input.touchCount>=1)){
			if (Input.touchCount!=0){
				inputPos=Input.touches[0].position;}
			else {
				inputPos=Input.mousePosition;}
		}
		else {
			return;}
		Ray ray = Camera.mainCamera.ScreenPointToRay(
			inputPos);
		RaycastHit hit;
		if (collider.Raycast(ray, out hit, Mathf.Infinity))
		{
			// Time.timeScale is global and stays set across scene loads, so a paused value would
			// freeze the next scene.
			Time.timeScale=1;

			Application.LoadLevel("Entry_Page");
		}
	}
	void OnClick(){
		Time.timeScale=1;
		Application.LoadLevel("Level_Manager");
	}
}
