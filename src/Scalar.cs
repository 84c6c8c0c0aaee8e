/*
 * Grows the last nut that touched or entered it by Speed units per second on each axis. It stops
 * once the Y scale is within 0.3 of ScaleSize, then snaps the nut to a uniform ScaleSize.
 */
using UnityEngine;

public class Scalar : MonoBehaviour
{
    [HideInInspector]
    public GameObject Nut;
    bool isStartScaling;
    public float ScaleSize = 1;
    public float Speed = 10;

    // Update is called once per frame
    void Update()
    {
        if (isStartScaling && Nut)
        {
            Nut.transform.localScale += new Vector3(1,1,1)* Speed * Time.deltaTime;

            // From 0.5 toward 1, with Speed 10 and a 0.02 s frame, the scale goes 0.7 (0.3 off,
            // not below) and then 0.9, which snaps to 1.
            if (Mathf.Abs(Nut.transform.localScale.y - ScaleSize) < .3f)
            {
                isStartScaling = false;
                Nut.transform.localScale = new Vector3(ScaleSize, ScaleSize, ScaleSize);

            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Nuts")
        {
            isStartScaling = true;
            // A new nut replaces the one being grown, which keeps its partial scale.
            Nut = collision.collider.gameObject;
           
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Nuts")
        {
            isStartScaling = true;
            Nut = other.gameObject;

        }
    }
}
