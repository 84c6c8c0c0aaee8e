/*
 * Reloads the current scene, from a world sprite hit by mouse or touch, or from a UI click.
 */
using UnityEngine;

public class Restart : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }


    void OnMouseDown()
    {
        Vector2 pos;
        // Uses the same mouse-or-first-touch raycast check as Pause.
        if (Input.GetMouseButton(0) || Input.touchCount != 0)
        {
            if (Input.touchCount != 0)
            {
                pos = Input.GetTouch(0).position;
            }
            else
            {
                pos = Input.mousePosition;
            }
        }
        else
            return;

        // convert position to ray
        Ray r = Camera.mainCamera.ScreenPointToRay(pos);
        // test if the ray hits the gameobject
        RaycastHit hit;
        if (collider.Raycast(r, out hit, Mathf.Infinity))
        {
            print("Workkk");
            // Time scale is global and survives a scene load, so it is reset first; otherwise a
            // restart from pause would load frozen.
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevelName);
        }
    }
    void OnClick() {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
    }

}
