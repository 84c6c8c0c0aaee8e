using UnityEngine;
using System.Collections;

/// <summary>
/// Once started, waits Delay seconds, then carves every Destroy2D at its position and is destroyed;
/// nothing happens after game over.
/// </summary>
public class TimeBomb : MonoBehaviour
{
    public float Delay = 3;
    public float Radious = 1.5f;
    public float Intencity = 1;
    bool isGameOver;

    void Start()
    {
        EventDelegateManager.onGameOver += GameOver;
    }

    void OnDisable()
    {
        EventDelegateManager.onGameOver -= GameOver;
    }

    void GameOver()
    {
        isGameOver = true;
    }

    public void StartAction()
    {
        StartCoroutine(Blast());
    }

    IEnumerator Blast()
    {
        yield return new WaitForSeconds(Delay);
        if (isGameOver)
            yield break;
        foreach (Destroy2D d2d in FindObjectsOfType<Destroy2D>())
        {
            d2d.destroyAt(transform.position, Radious, Intencity);
        }
        Destroy(gameObject);
    }
}
