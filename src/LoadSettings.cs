using UnityEngine;

public class LoadSettings : MonoBehaviour {

	public UILabel Lable;
	// Use this for initialization
	void OnEnable () {

		// Shown as "Level group.level", for example "Level 2.5". It is refreshed on every enable
		// so the text follows the current selection.
		Lable.text="Level "+QualatraLevelManager.LevelManager.GetCurrentGroup().ToString()+"."+QualatraLevelManager.LevelManager.GetCurrentLevelInCurrentGroup().ToString();
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
