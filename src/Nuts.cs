/*
 * Drives a single nut: smoothed movement toward a target set by StartMoving, plus reactions to
 * what it touches. Touching a Driller sets its startDrill flag. A GoldenNuts trigger is destroyed,
 * raises GoldNutsCollected and plays the gold clip. A NutsCloser trigger raises NutsCloser, and a
 * SetFallPostion trigger snaps the nut onto its position.
 */
using UnityEngine;
using System.Collections.Generic;

public class Nuts : MonoBehaviour
{
    [HideInInspector]
    public bool isStartMoving;
    public float MovingSpeed = 0.3f;
    [HideInInspector]
    public Vector3 TargetPos = Vector3.zero;
    Vector3 vel = Vector3.zero;
    public AudioClip GoldNutsAudioClip;

    GameObject CurrentGrid;
    [HideInInspector]
    List<Destroy2D> Grides = new List<Destroy2D>();

    void OnDisable()
    {
    }

    //Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        // Set moving by StartMoving, the nut eases toward TargetPos over about MovingSpeed seconds.
        if (isStartMoving)
            transform.position = Vector3.SmoothDamp(transform.position, TargetPos, ref vel, MovingSpeed);
    }

    public void StartMoving(Vector3 pos)
    {
        isStartMoving = true;
        TargetPos = pos;
        // Clearing the velocity stops motion from an earlier target carrying into the new one.
        vel = Vector3.zero;
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Driller")
        {
            collision.collider.GetComponent<Driller>().startDrill = true;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (gameObject == null)
            return;

        // The checks are independent, but a collider has one tag, so at most one branch runs per
        // contact.
        if (other && other.tag == "GoldenNuts")
        {
            Destroy(other.gameObject);
            EventDelegateManager.GoldNutsCollected();
            // PayClip plays nothing while the MusicActive preference is 0.
            MyAudioManager.PayClip(GoldNutsAudioClip);

        }
        if (other && other.tag == "NutsCloser")
        {
            EventDelegateManager.NutsCloser();
        }
        if (other && other.tag == "SetFallPostion")
        {
            transform.position = other.transform.position;
        }
    }

}
