/*
 * When a nut enters this trigger, this sends the nut moving toward this object's position and
 * reports it as missed.
 */
using UnityEngine;

public class MoveAnimalTarget : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Nuts")
        {
            other.GetComponent<Nuts>().StartMoving(transform.position);
            EventDelegateManager.NutMissed();
        }
    }

}
