/*
 * Removes Nuts-tagged objects that collide with it or enter its trigger, spawning the optional
 * effect at this object's position and reporting each one through EventDelegateManager.NutMissed.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour


{
    public GameObject effectPrefab;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Nuts")
        {

            DestroyObject(collision.collider.gameObject);
        }


    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Nuts")
        {

            DestroyObject(other.gameObject);
        }
    }
    /// <summary>
    /// The effect appears at the destroyer's position, not the nut's, and the miss is reported
    /// before the nut is destroyed.
    /// </summary>
    public void DestroyObject(GameObject g)
    {
        if (effectPrefab)
        {
            Instantiate(effectPrefab, transform.position, Quaternion.identity);


        }
        EventDelegateManager.NutMissed();
       
        Destroy(g);

    }
}
