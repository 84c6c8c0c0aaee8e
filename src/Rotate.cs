/*
 * Spins the object about its Z axis by RotatinSpeed degrees each frame. With RoateBothWay set, it
 * reverses direction every time seconds.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public bool RoateBothWay;
    public float RotatinSpeed = 10;
    bool isOppeseit;
    public float time = 6;
    float nextStopTime;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!RoateBothWay)
        {
            transform.Rotate(Vector3.forward * RotatinSpeed);
            return;

        }
        if (isOppeseit)
        {
            transform.Rotate(Vector3.forward * RotatinSpeed);
        }
        else
        {
            transform.Rotate(Vector3.forward * -RotatinSpeed);
        }
        // nextStopTime starts at 0, so the first frame flips the direction at once; with time 6,
        // later flips come about every 6 seconds.
        if (nextStopTime < Time.time)
        {
            if (isOppeseit)
            {
                isOppeseit = false;
            }
            else
            {

                isOppeseit = true;
            }
            nextStopTime = Time.time + time;
        }
    }
}
