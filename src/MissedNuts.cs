/*
 * Destroys any nut that physically collides with this object and reports it as missed through
 * EventDelegateManager.
 */
using UnityEngine;

public class MissedNuts : MonoBehaviour
{


    private void OnCollisionEnter2D(Collision2D collision)
    {
       
        if (collision.collider.tag == "Nuts")
        {
            Destroy(collision.gameObject);
            print("Missed");
            EventDelegateManager.NutMissed();
        }
    }
}
