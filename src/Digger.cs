/*
 * While the mouse button is held or any touch is active, carves the Destroy2D terrain at the
 * pointer's world position with the configured radius and intensity, every frame.
 */
using UnityEngine;

public class Digger : MonoBehaviour
{
    public float radius = 3;
    public float intensity = 0.45f;
    public bool isNotTresPass;
    Destroy2D D2;

    void Start()
    {
        D2 = GetComponent<Destroy2D>();
    }

    void Update()
    {
        // Digging stops for good once the squirrel reports game over.
        if (Squirrel.instance.isGameOver) { return; }
        if (Input.GetMouseButton(0) || Input.touchCount != 0)
        {

        

            if (isNotTresPass) { return; }
            
            Vector2 TouchPoint;
            // The first touch takes precedence over the mouse position.
            if (Input.touchCount != 0)
            {
                TouchPoint = Input.GetTouch(0).position;
            }
            else
            {
                TouchPoint = Input.mousePosition;
            }
            Vector3 Pos = Camera.main.ScreenToWorldPoint(TouchPoint);
            // z is forced to 0 so the carve point lies on the terrain's plane.
            D2.destroyAt(new Vector3(Pos.x, Pos.y, 0), radius, intensity);
        }

    }


}
