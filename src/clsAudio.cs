/*
 * Serializable pairing of a clip with the volume scale that AudioManager passes to PlayOneShot;
 * volume defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class clsAudio
{
    public AudioClip Clip;
    public float Vloume = 1f;
}
