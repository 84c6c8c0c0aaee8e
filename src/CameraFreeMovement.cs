/*
 * Switches between a paint mode and a free-fly mode each time the Jump button is pressed, using
 * two static flags that every instance shares. In fly mode, Update adds mouse input to target
 * angles and smooth-damps the applied rotation toward them. FixedUpdate pushes the Rigidbody with
 * force relative to its facing and sets drag from its current speed. Start turns off gravity, and
 * the component needs a Rigidbody on the same object.
 */
using UnityEngine;

[System.Serializable]
public class CameraFreeMovement : MonoBehaviour
{
    public float moveSpeed = 50;
    [HideInInspector] public float lookSensitivity = 5;
    [HideInInspector] public float lookSmoothDamp = 0.1f;
    [HideInInspector] public float dragCoefficient = 2;
    [System.NonSerialized]
    public static bool rotate = false;

    //current
    [HideInInspector] public float yRotation;
    [HideInInspector] public float xRotation;
    [HideInInspector] public float currentYRotation;
    [HideInInspector] public float currentXRotation;
    [HideInInspector] public float yRotationV;
    [HideInInspector] public float xRotationV;

    //drag stuff
    [HideInInspector] public float dragSpeed;

    [System.NonSerialized]
    public static bool paint = true;

    public virtual void Start()
    {
        GetComponent<Rigidbody>().useGravity = false;
    }

    public virtual void checkBooleanState()
    {
        // The flags are kept opposite each other; if both ever held the same value, neither branch
        // would run and Jump would stop toggling.
        if (paint == true && rotate == false)
        {
            if (Input.GetButtonDown("Jump"))
            {
                rotate = true;
                paint = false;
            }
        }
        else if (rotate == true && paint == false)
        {
            if (Input.GetButtonDown("Jump"))
            {
                rotate = false;
                paint = true;
            }
        }
    }

    public virtual void Update()
    {
        checkBooleanState();

        //rotation
        if (rotate == true && paint == false)
        {
            yRotation += Input.GetAxis("Mouse X") * lookSensitivity;
            xRotation -= Input.GetAxis("Mouse Y") * lookSensitivity;

            // The velocity fields carry SmoothDamp state from frame to frame, so resetting them
            // would make the turn jerk.
            currentYRotation = Mathf.SmoothDamp(currentYRotation, yRotation, ref yRotationV, lookSmoothDamp);
            currentXRotation = Mathf.SmoothDamp(currentXRotation, xRotation, ref xRotationV, lookSmoothDamp);

            transform.localRotation = Quaternion.Euler(currentXRotation, currentYRotation, 0);

        }
    }

    public virtual void FixedUpdate()
    {
        //***********************************
        //movment player
        if (rotate == true && paint == false)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
            GetComponent<Rigidbody>().AddRelativeForce(Input.GetAxis("Horizontal") * Time.deltaTime * moveSpeed * 1000, 0, Input.GetAxis("Vertical") * Time.deltaTime * moveSpeed * 1000);
            // Drag grows with speed: at speed 3 with a coefficient of 2, drag becomes 600.
            GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().velocity.magnitude * dragCoefficient * 100;
        }
    }
}
