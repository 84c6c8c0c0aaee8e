/*
 * Coordinates the scene. Awake publishes Settings.Instance and fills MianCamera from the main
 * camera when it is unset. Scrollbar changes move the LevelRoot object vertically. One second
 * after Start, every MovingAnimal and TimeBomb is started unless IsStartScrollUp is set.
 * ReferenceObjects is a serializable name and object pair shown as an inspector list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
[System.Serializable]
public class ReferenceObjects
{
    public string ReferenceName;
    public GameObject obj;

}
public class Settings : MonoBehaviour
{
    public static Settings Instance;
    public GameObject MianCamera;
    public LevelEditor Le;
    public bool isTesting;
    public GameObject Intro;
    [HideInInspector]
    public bool IsStartScrollUp;

    public List<ReferenceObjects> ReferenceObjects = new List<ReferenceObjects>();
    public GameObject CurrentLevel;
    // Use this for initialization
    void Awake()
    {
        // Setting this in Awake lets other scripts read Instance from their Start.
        Instance = this;

        if (MianCamera == null)
        {
            MianCamera = Camera.main.camera.gameObject;

        }
    }

    // Use this for initialization
    void Start()
    {
        scrollbar.OnScrroleValueChange += ScrolleValueChanged ;

        StartCoroutine(EnableMovingEnemies());
    }

    void OnDestroy()
    {
        // The handler added in Start is removed here, so the event no longer reaches a destroyed
        // object.
        scrollbar.OnScrroleValueChange -= ScrolleValueChanged;
    }

    void ScrolleValueChanged(float val) {

        // The level root is found on first use and cached; while none exists, each change searches
        // again.
        if (CurrentLevel == null) {
            CurrentLevel = GameObject.FindGameObjectWithTag("LevelRoot");
        }
        if (CurrentLevel)
        {
            Vector3 pos = CurrentLevel.transform.position;

            // Only Y changes, and the scrollbar value is used directly as the world Y position.
            pos = new Vector3(pos.x, val, pos.z);
            CurrentLevel.transform.position = pos;

        }
    
    }
    IEnumerator EnableMovingEnemies()
    {
        // The one-second wait gives IsStartScrollUp time to be set before anything starts.
        yield return new WaitForSeconds(1);
        if (!IsStartScrollUp)
        {
            EnableMovingObject();
        }
    }

 
    // Update is called once per frame
    void Update()
    { }

    public void EnableMovingObject()
    {
        // FindObjectsOfType returns only active objects, so inactive animals and bombs are not
        // started.
        List<MovingAnimal> moving = FindObjectsOfType<MovingAnimal>().OfType<MovingAnimal>().ToList();

        foreach (var item in moving)
        {
            item.StartAction();

        }

        List<TimeBomb> bomb = FindObjectsOfType<TimeBomb>().OfType<TimeBomb>().ToList();

        foreach (var item in bomb)
        {
            item.StartAction();

        }
    }
}
