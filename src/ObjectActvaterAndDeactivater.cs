/*
 * EnableDisable activates every object in EnableObjects, then deactivates every object in
 * DisbaleObjects, so an object listed in both ends up inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectActvaterAndDeactivater : MonoBehaviour {

    public List<GameObject> EnableObjects = new List<GameObject>();
    public List<GameObject> DisbaleObjects = new List<GameObject>();
    public void EnableDisable()
    {
        foreach (var item in EnableObjects)
        {
            item.SetActive(true);
        }
        foreach (var item in DisbaleObjects)
        {
            item.SetActive(false);
        }
    
    }
}
