/*
 * Toggles pause. Pausing sets Time.timeScale to 0, shows the Resume sprite and activates Menue;
 * pressing again restores timeScale 1 and PauseSprite, and hides the menu. OnMouseDown serves a
 * world sprite hit by mouse or first touch, confirmed by a raycast against its own collider.
 * OnClick does the same for a UI2DSprite button. isPass holds the toggle state.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
    bool isPass;
    public Sprite PauseSprite;
    public Sprite Resume;

    public GameObject Rsetart;
    public GameObject Menue;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        Vector2 pos;
        // With neither the mouse button held nor a touch, the press is ignored.
        if (Input.GetMouseButton(0) || Input.touchCount != 0)
        {
            if (Input.touchCount != 0)
            {
                // The first touch takes priority over the mouse position.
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
            print("PPPPP");
            if (!isPass)
            {
                // A time scale of 0 freezes physics and deltaTime-based motion, while Update and
                // input still run.
                Time.timeScale = 0;
                GetComponent<SpriteRenderer>().sprite = Resume;
                
                Menue.SetActive(true);
                isPass = true;
            }
            else
            {
                Time.timeScale = 1;
                GetComponent<SpriteRenderer>().sprite = PauseSprite;
                Menue.SetActive(false);
                isPass = false;

            }
        }
    }

    void OnClick() {

        if (!isPass)
        {
            Time.timeScale = 0;
            GetComponent<UI2DSprite>().sprite2D = Resume;
            Menue.SetActive(true);
            isPass = true;
        }
        else
        {
            Time.timeScale = 1;
            GetComponent<UI2DSprite>().sprite2D = PauseSprite;
            Menue.SetActive(false);
            isPass = false;

        }
    
    }
}
