/*
 * Animates and voices the squirrel. Update plays a random Sound clip every 5 to 10 seconds. Until
 * the win animation starts, it yells after 10 seconds with no mouse or touch input, or otherwise
 * cycles random idle animations every intervel seconds. Collected and nuts-closer events interrupt
 * the idles with a one-second reaction. PlayWinAnimation and PlayLostAnimation stop the idles for
 * good. The static instance lets the camera zoom reach it.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class Squirrel : MonoBehaviour
{
    public List<string> Animations = new List<string>();
    public string NutsCollectedAnimation = string.Empty;
    public string WathingToCollect = string.Empty;
    public string LostAnimation;
    public string YellAnimation;
    bool playRandomAnimation = true;
    public List<string> WinAnimation = new List<string>();
    float nextTime;
    public float intervel = 3;
    public List<AudioClip> Sound = new List<AudioClip>();
    public AudioClip watingSound;
    public AudioClip NutCollectedSound;

    bool isPlayLostAnimation;
    float yellTime;
    float nextSoundPlayTIme;
    [HideInInspector]
    public bool isWinAniMationStarted;
    public bool isGameOver;
    public static Squirrel instance;
    // Use this for initialization
    void Start()
    {
        EventDelegateManager.onNutCollected += NutsCollected;
        EventDelegateManager.onNutsCloser += NutsCloser;
        instance = this;
    }

    void OnDisable()
    {
        EventDelegateManager.onNutCollected -= NutsCollected;
        EventDelegateManager.onNutsCloser -= NutsCloser;


    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0) || Input.touchCount != 0)
        {
            // Each frame with input pushes the yell 10 seconds away; because yellTime starts at 0,
            // the yell plays from the first frame until the first input.
            yellTime = Time.time + 10;
        }

        if (nextSoundPlayTIme < Time.time)
        {
            // The float Range includes both ends, so the next sound comes 5 to 10 seconds later.
            nextSoundPlayTIme = Time.time + UnityEngine.Random.Range(5f, 10f);

            // The integer Range excludes its maximum, so any index from 0 to Count-1 can be
            // picked; PayClip plays only while MusicActive is 1.
            MyAudioManager.PayClip(Sound[UnityEngine.Random.Range(0, Sound.Count)]);
        }
        if (!isWinAniMationStarted)
        {
            
            // The yell branch ignores playRandomAnimation, so it can also replace a reaction or
            // the lost animation.
            if (yellTime < Time.time)
            {
                animation.CrossFade(YellAnimation);
            }
            else if (nextTime < Time.time && playRandomAnimation)
            {
                animation.CrossFade(Animations[UnityEngine.Random.Range(0, Animations.Count)]);
                nextTime = Time.time + intervel;
            }
        }
    }

    public IEnumerator GetNuts()
    {
        // After losing, collect reactions are ignored.
        if (isPlayLostAnimation)
            yield break;
        // When two reactions overlap, the first one to end re-enables the idles, before the second
        // finishes.
        playRandomAnimation = false;

        if (!isWinAniMationStarted)
        {
            animation.CrossFade(NutsCollectedAnimation, .2f);
        }
        yield return new WaitForSeconds(1);
        playRandomAnimation = true;

    }

    public IEnumerator NutsInTheFunnel()
    {
        if (isPlayLostAnimation)
            yield break;
        // As in GetNuts, random idles resume one second after the watching reaction.
        playRandomAnimation = false;

        if (!isWinAniMationStarted)
        {
            animation.CrossFade(WathingToCollect, .2f);
        }
        yield return new WaitForSeconds(1);
        playRandomAnimation = true;
    }

    void NutsCollected()
    {
        StartCoroutine(GetNuts());
    }
    void NutsCloser()
    {
        StartCoroutine(NutsInTheFunnel());
    }

    public void PlayWinAnimation()
    {
        // Setting this flag blocks both the yell and the idle branches in Update.
        isWinAniMationStarted = true;
        playRandomAnimation = false;
        animation.CrossFade(WinAnimation[UnityEngine.Random.Range(0, WinAnimation.Count)], .2f);
    }

    public void PlayLostAnimation()
    {
        playRandomAnimation = false;
        animation.CrossFade(LostAnimation, .2f);
        // Setting this flag makes later GetNuts and NutsInTheFunnel calls return at once.
        isPlayLostAnimation = true;

    }
}
