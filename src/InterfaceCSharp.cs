using UnityEngine;

public class InterfaceCSharp : MonoBehaviour {//plug this into a camera to add buttons
	void OnGUI(){
		// Scenes load by build index 2 and 3, so the build order must keep those scenes at those
		// indexes.
		if(GUI.Button(new Rect (5, 5, 140, 55), "Example Demo")){
			Application.LoadLevel(2);
		}
		if(GUI.Button(new Rect (155, 5, 140, 55), "Wall Type Showcase")){
			Application.LoadLevel(3);
		}
	}
}
