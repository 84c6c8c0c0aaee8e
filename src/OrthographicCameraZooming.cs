/*
 * Zooms the main orthographic camera onto the Squirrel-tagged object and back. StartZoomOut
 * records the current size and position, centres the camera on the squirrel plus camerOffset, and
 * lerps the size to cameraZoom over zoomDuration. StartZoomIn marks the squirrel as game over,
 * restores the position and eases the size back. StartZoomOut must run first, because zoomIn reads
 * the originalPos and OriginaPOs it stores.
 */
using UnityEngine;
using System.Collections;

public class OrthographicCameraZooming : MonoBehaviour
{
    public float zoomDuration = 0.5f;
    public float cameraZoom = 250;
    bool zooming = false;
    public Transform target;
    public float originalPos;
     public static OrthographicCameraZooming Instance;
public 	Vector3 camerOffset = Vector3.zero;
    public Vector3 OriginaPOs;
    void Start()
    {
    }
    void Update()
    {
        

    }

    public IEnumerator zoomIn()
    {
        Camera.main.transform.position = OriginaPOs;
        float deltaT = 0f;
        zooming = true;
        // The zoom back is skipped when the current size is above cameraZoom.
        if (Camera.main.orthographicSize <= cameraZoom)
        {
            while (deltaT < zoomDuration)
            {

                deltaT += Time.deltaTime;
                yield return true;
                // Lerping from the current size eases the change, and it lands on originalPos once
                // deltaT reaches zoomDuration.
                Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, originalPos, deltaT / zoomDuration);
            }
        }
            zooming = false;
       
    }


    public void StartZoomOut()
    {
        originalPos = Camera.main.orthographicSize;
        Instance = this;
        OriginaPOs = Camera.main.transform.position;
        StartCoroutine(zoomOut());
    }


    public void StartZoomIn()
    {
        Squirrel.instance.isGameOver = true;
        StartCoroutine(zoomIn());
    }
    public IEnumerator zoomOut()
    {
        float deltaT = 0f;
        Transform  s= GameObject.FindGameObjectWithTag("Squirrel").transform ;
        Camera.main.transform.position = new Vector3(s.transform.position.x, s.transform.position.y, Camera.main.transform.position.z)+camerOffset;
        zooming = true;

        while (deltaT < zoomDuration)
        {

            deltaT += Time.deltaTime;

            // The yield comes before the size update, so each step is applied on the following
            // frame.
            yield return true;

            // With originalPos 5, cameraZoom 250, and deltaT 0.25 of 0.5, the size is 127.5.
            Camera.main.orthographicSize = Mathf.Lerp(originalPos, cameraZoom, deltaT / zoomDuration);

        }
        zooming = false;
    }
}
