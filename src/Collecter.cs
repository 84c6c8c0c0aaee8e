using UnityEngine;

public class Collecter : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// A nut tagged "NutsX" that reaches the collector is destroyed and counted as collected.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collistion)
    {
        if (collistion.collider.tag == "NutsX")
        {
            Destroy(collistion.collider.gameObject);
            EventDelegateManager.NutCollected();
        }
    }
}
