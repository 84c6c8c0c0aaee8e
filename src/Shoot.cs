/*
 * Pushes nuts. A nut entering its trigger is pushed along ShootDirection, which Start picks once
 * from Direstion. A nut touching its collider has its rotation reset and is pushed along this
 * object's right axis, on first contact and on every physics step the contact lasts.
 */
using UnityEngine;

public class Shoot : MonoBehaviour
{
    public enum enumDirection { left, Right, Up, Down };
    public enumDirection Direstion;
    public float ShootPower = 50;
    [HideInInspector]

    public Vector2 ShootDirection = Vector3.up;
    // Use this for initialization
    void Start()
    {

        // The direction is fixed here, so changing Direstion after Start has no effect.
        switch (Direstion)
        {
            case enumDirection.left:
                ShootDirection = new Vector2(1, 0);
                break;
            case enumDirection.Right:
                ShootDirection = new Vector2(-1, 0);
                break;
            case enumDirection.Up:
                ShootDirection = new Vector2(0, 1);
                break;
            case enumDirection.Down:
                ShootDirection = new Vector2(0, -1);
                break;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Nuts")
        {
            collision.collider.transform.rotation = Quaternion.identity;
            // Force is in the default force mode, so its effect depends on the nut's mass.
            collision.collider.rigidbody2D.AddForce(transform.right * ShootPower);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Nuts")
        {
            other.transform.rigidbody2D.AddForce(ShootDirection * ShootPower);
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.collider.tag == "Nuts")
        {
            collision.collider.transform.rotation = Quaternion.identity;

            // Repeating the push each step while contact lasts keeps accelerating a resting nut.
            collision.collider.rigidbody2D.AddForce(transform.right * ShootPower);
        }
    }
}
