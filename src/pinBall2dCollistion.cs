using UnityEngine;

/// <summary>
/// The plunger's child collider; Nutts is the nut resting on it.
/// </summary>
public class pinBall2dCollistion : MonoBehaviour
{
    [HideInInspector]
    public GameObject Nutts;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Nuts")
            Nutts = collision.collider.gameObject;
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.gameObject == Nutts)
            Nutts = null;
    }
}
