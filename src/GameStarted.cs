/*
 * Keeps the first instance alive across scene loads, destroys any later copy in its Start, and
 * sets isGameStarted to true.
 */
using UnityEngine;

public class GameStarted : MonoBehaviour {

	public static bool isGameStarted;
	public static GameStarted instance=null;
	// Use this for initialization
	void Start () {
	
		if(instance!=null){
			Destroy(gameObject);
			return;
		}
		
		else if(instance==null)
			instance=this;
		
		DontDestroyOnLoad(gameObject);
		
		isGameStarted=true;
	}
	

}
