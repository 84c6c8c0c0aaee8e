/*
 * Assigns the inspector-set texture to this object's material when it awakes.
 */
using UnityEngine;

public class BackGroundLoadtexture : MonoBehaviour {
    public Texture2D texture;
    void Awake () 
    {
        
        renderer.material.mainTexture=texture;
	}
	
   
	void Start () {
	
	}
	
	
	void Update () {
	
	}
}
