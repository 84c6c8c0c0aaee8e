using UnityEngine;
using System.Collections;

/// <summary>
/// Plunger: dragging below its rest position pulls it down up to maxY; releasing pushes the nut it
/// holds upward.
/// </summary>
public class PinBall : MonoBehaviour {
    GameObject Nut;
    Vector3 OriginalPos;
    public float Power = 100;
    public float maxY = 3;
    bool isPressed;

    float Diff;
	// Use this for initialization
	void Start () {
        OriginalPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButton(0) || Input.touchCount != 0)
        {
            Vector2 pos;
            if (Input.touchCount != 0)
            {
                pos = Input.GetTouch(0).position;
            }
            else
            {
                pos = Input.mousePosition;
            }
            // convert position to ray
            Ray r = Camera.mainCamera.ScreenPointToRay(pos);
            // test if the ray hits the gameobject
            RaycastHit hit;
            if (collider.Raycast(r, out hit, Mathf.Infinity))
            {
                isPressed = true;
                // Only downward drags count; drags above the rest position leave it in place.
                if (OriginalPos.y > hit.point.y)
                {
                    Diff=Mathf.Abs(OriginalPos.y - hit.point.y);
                    // Beyond maxY the plunger stays where it was; Diff keeps the larger value, but
                    // the release force takes at most maxY of it.
                    if (Diff <= maxY)
                    {
                        transform.position = new Vector3(transform.position.x,hit.point.y,transform.position.z);
                    }
                }


            }
        }
        else
        {
            if (isPressed)
            {
                pinBall2dCollistion b = GetComponentInChildren<pinBall2dCollistion>();
                if (b)
                {
                    if (b.Nutts)
                    {
                        print( Vector3.up * Diff * Power);
                        // Force grows linearly with the pull, e.g. Diff 2 with Power 100 gives an
                        // upward force of 200.
                        b.Nutts.rigidbody2D.AddForce(Vector3.up * Mathf.Min(Diff, maxY) * Power);
                    }

                }

                // Snapping back waits 0.1 s so the push is applied before the plunger moves away
                // from the nut.
                StartCoroutine(SetOrigialPos());
            }

            // Reset every frame without input, so a new press starts with no stored pull.
            Diff = 0;
            isPressed = false;
        }

	}

    IEnumerator SetOrigialPos() {

        yield return new WaitForSeconds(.1f);
        transform.position = OriginalPos;
    }
}
