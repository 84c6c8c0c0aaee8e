/*
 * Chases the nearest Nuts-tagged object and carves every Destroy2D at its own position each frame.
 * Nothing happens until StartAction sets isStarted, which Settings.EnableMovingObject calls, and
 * the onGameOver event freezes it for good. Touching a nut destroys it and raises NutMissed.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class MovingAnimal : MonoBehaviour
{
    [HideInInspector]
    public bool isStarted;
    GameObject grid;
    bool isGameOver;

    public  float Radious = .3f;
    public float Intencity = .3f;

    public float speed = 10f;
    List<GameObject> LisNuts = new List<GameObject>();
    List<Destroy2D> Grids = new List<Destroy2D>();

    // Use this for initialization
    void Start()
    {
        // Both lists are captured once, so only nuts tagged at Start are ever chased.
        LisNuts = GameObject.FindGameObjectsWithTag("Nuts").OfType<GameObject>().ToList();
        Grids = FindObjectsOfType<Destroy2D>().OfType<Destroy2D>().ToList();

        EventDelegateManager.onGameOver += GameOver;
    }

    void GameOver()
    {
        isGameOver = true;
    }

    void OnDisable()
    {
        EventDelegateManager.onGameOver -= GameOver;

    }

    public void StartAction()
    {
        isStarted = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (!isStarted)
            return;
        if (isGameOver)
            return;
        // Destroyed objects compare equal to null in Unity, so they are pruned before their
        // positions are read.
        LisNuts.RemoveAll(m =>  m == null);
        GameObject closestGameObject = null;
        float minDist = 1000000f;
        foreach (GameObject currentDude in LisNuts)
        {
            float dist = Vector3.Distance(transform.position, currentDude.transform.position);
            // Strict less-than keeps the first of equally near nuts; a nut beyond the 1000000
            // sentinel is never picked.
            if (dist < minDist)
            {
                closestGameObject = currentDude;
                minDist = dist;
            }
        }
        if (closestGameObject)
        {
            transform.LookAt(closestGameObject.transform.position);

            // MoveTowards never overshoots: with speed 10 and a 0.02 s frame, the step is at most
            // 0.2 units.
            transform.position = Vector3.MoveTowards(transform.position, closestGameObject.transform.position, speed * Time.deltaTime);
        }
      
        // This runs even with no nut left, so the animal keeps carving where it stands.
        foreach (var item in Grids)
        {
            item.destroyAt(transform.position, Radious, Intencity);
        }


    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Nuts")
        {
            Destroy(collision.collider.gameObject);
            EventDelegateManager.NutMissed();
        }
    }

}
