/*
 * Catches nuts that enter its trigger, hides and retags them, and releases them one at a time
 * every DropTIme seconds, first in first out. A released nut is moved 0.15 units down and
 * reactivated. On game over every held nut is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NutDropper : MonoBehaviour
{
    public float DropTIme = .2f;
    float checkNext;
    float nextTime;

    public List<GameObject> Nuts = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        nextTime = Time.time + DropTIme;
        EventDelegateManager.onGameOver += GameOver;
    }

    void OnDisable()
    {
        EventDelegateManager.onGameOver -= GameOver;

    }
    void GameOver()
    {
        foreach (var item in Nuts)
        {
            Destroy(item);
        }
        Nuts.Clear();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer is reset even when the queue is empty, so a newly caught nut waits up to
        // DropTIme before release.
        if (nextTime < Time.time)
        {
            Nuts.RemoveAll(m => m == null);
            if (Nuts.Count != 0)
            {
                // The first queued nut is the oldest catch.
                Nuts[0].transform.position += new Vector3(0, -.15f, 0);
                Nuts[0].SetActive(true);
                StartCoroutine(ChangeLayer(Nuts[0]));
                Nuts.RemoveAt(0);


            }
          
            nextTime = Time.time + DropTIme;

        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Nuts")
        {
            Nuts.Add(other.gameObject);
            other.gameObject.SetActive(false);
            // Retagging to NutsX means the released nut fails the "Nuts" check here, so it is not
            // caught again.
            other.gameObject.tag = "NutsX";
            if (Nuts.Count == 0)
                nextTime = 0;
        }
    }
    IEnumerator Deactvate(GameObject g)
    {
        yield return new WaitForSeconds(0);
        if (g)
            g.SetActive(false);
    }

    IEnumerator ChangeLayer(GameObject g)
    {
        yield return new WaitForSeconds(.1f);
    }

}
