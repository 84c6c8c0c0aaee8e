using UnityEngine;

/// <summary>
/// Holds the music clip for the scene it lives in; MyAudioManager looks it up on every level
/// change.
/// </summary>
public class MyAudioHelper : MonoBehaviour {
    public AudioClip Ac;

    public static MyAudioHelper instance;
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
