/*
 * Keeps one music player alive across scene loads, playing the clip set on the scene's
 * MyAudioHelper, and plays one-shot effects raised through the static PayClip. Start keeps the
 * first instance with DontDestroyOnLoad and destroys later copies. Update polls the MusicActive
 * preference and the loaded level name to stop, start or swap the music. PayClip raises onPlayClip
 * only when MusicActive is 1, so switching music off also silences effects.
 */
using UnityEngine;

public class MyAudioManager : MonoBehaviour {

    public  string currentLevel;

    /// <summary>
    /// Starting at -1 never matches a stored status, so the first Update applies the preference;
    /// with status 1 it restarts the clip Start just began.
    /// </summary>
    int PrivStatus = -1;

    public static MyAudioManager instance = null;

    public delegate void PlayAudioClipdelegate(AudioClip Cp);
    public static event PlayAudioClipdelegate onPlayClip;
  

    void Start(){
	     if (instance != null){
		     Destroy (gameObject);
		     return;
	     }
	     if (instance == null) {
		     instance = this;
	     }
	    DontDestroyOnLoad (gameObject);
        currentLevel = Application.loadedLevelName;
        MyAudioHelper AC = FindObjectOfType<MyAudioHelper>();
        if (AC)
        {
            // The default of 1 means music is on when the preference was never saved.
            int Status = PlayerPrefs.GetInt("MusicActive", 1);

            if (Status == 1 && AC.Ac)
            {
                GetComponent<AudioSource>().clip = AC.Ac;
                GetComponent<AudioSource>().Play();
            }
        }
       // Only the surviving instance reaches this line, because duplicates return after being
       // destroyed.
       onPlayClip +=HandleonPlayClip;

      
    }


    void HandleonPlayClip(AudioClip Cp)
    {
        if (Cp != null)
        {
            GetComponent<AudioSource>().PlayOneShot(Cp);
        }
    }
    void Update()
    {
        int Status = PlayerPrefs.GetInt("MusicActive", 1);
        if (currentLevel != Application.loadedLevelName)
        {
            MyAudioHelper AC = FindObjectOfType<MyAudioHelper>();

            // Skips restarting when the new scene uses a clip of the same name, so music continues
            // across levels without a gap; with no clip yet, the new one starts.
            if (AC && Status == 1 && AC.Ac && (GetComponent<AudioSource>().clip == null || GetComponent<AudioSource>().clip.name !=AC.Ac.name))
            {
                GetComponent<AudioSource>().clip = AC.Ac;
                GetComponent<AudioSource>().Play();
            }
            currentLevel = Application.loadedLevelName;
        }

        // Acts only on a change: 1 to 0 stops the music, and 0 to 1 restarts the current scene's
        // helper clip.
        if (PrivStatus != Status)
        {

            if (Status == 0)
            {
                GetComponent<AudioSource>().Stop();

            }
            else
            {
                MyAudioHelper AC = FindObjectOfType<MyAudioHelper>();

                if (AC && Status == 1 && AC.Ac)
                {
                    GetComponent<AudioSource>().clip = AC.Ac;
                    GetComponent<AudioSource>().Play();
                }
            }
            PrivStatus = Status;

        }


    }

    /// <summary>
    /// With no subscribed manager or with music off, the clip is dropped silently.
    /// </summary>
    public static void PayClip(AudioClip Cp)
    {
        if (PlayerPrefs.GetInt("MusicActive", 1) == 1)
        {
            if (onPlayClip != null)
            {
                onPlayClip(Cp);
            }
        }
    }
}
