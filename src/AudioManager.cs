/*
 * Plays clips raised through EventDelegateManager.onPlayAudio on whichever AudioSource attached to
 * this object is idle, so sounds can overlap up to the number of sources; the sources are gathered
 * once in Start, together with the event subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AudioManager : MonoBehaviour
{

    List<AudioSource> Audios = new List<AudioSource>();
    void Start()
    {

        Audios = GetComponents<AudioSource>().OfType<AudioSource>().ToList();
        EventDelegateManager.onPlayAudio += new EventDelegateManager.delegatePlayAudio(HandleEventDelegateManageronPlayAudio);
    }

    void OnDestroy()
    {
        // Unsubscribing stops the static event from calling into a destroyed manager.
        EventDelegateManager.onPlayAudio -= HandleEventDelegateManageronPlayAudio;
    }

    void HandlOnPlay(AudioClip Cp)
    {
        print(PlayerPrefs.GetInt("MusicActive", 1) + "=== !!!!! ====");
        GetComponent<AudioSource>().PlayOneShot(Cp);
    }

    void HandleEventDelegateManageronPlayAudio(clsAudio audio)
    {
        if (audio.Clip != null)
        {
             // The first idle source in list order plays the clip; when every source is busy, the
             // clip is dropped.
             AudioSource Sr = Audios.Find(m => !m.isPlaying);
             if (Sr != null)
             {
               // Vloume is a scale applied to this one shot, not the source's own volume.
               Sr.PlayOneShot(audio.Clip, audio.Vloume);
             }
        }
    }

    void Update()
    {

    }
}
