/*
 * Fills a progress bar with the share of RequiredNuts collected so far, counting one per
 * onNutCollected event and recolouring it as the share grows.
 */
using UnityEngine;

public class ProBar : MonoBehaviour {
    LevelSettings LS;
    public Color proColor;
    public Color ThreeQuarterColor;
    int nCollected;
    // Use this for initialization
    void Start () {
	
	}

    void OnEnable()
    {
        EventDelegateManager.onNutCollected += onNutCollectedHandel;
 
     }

    void OnDisable()
    {
        EventDelegateManager.onNutCollected -= onNutCollectedHandel;
    }
    private void onNutCollectedHandel() {
        nCollected++;
        if (LS == null)
        {
            // LevelSettings is looked up on the first collection and cached.
            LS = FindObjectOfType(typeof(LevelSettings)) as LevelSettings;

        }
        float a = (float)nCollected / LS.RequiredNuts;
    
        // With 10 required, 6 collected gives 0.6 and ThreeQuarterColor; 8 gives 0.8, and the
        // second check overrides with proColor.
        if (a > 0.5f)
        {
            GetComponent <UI2DSprite>().color = ThreeQuarterColor;
        }
        if (a > 0.75f)
        {
            GetComponent<UI2DSprite>().color = proColor;
        }

        GetComponent<UIProgressBar>().value = a;

        GetComponent<UIProgressBar>().ForceUpdate();
    
    }
    // Update is called once per frame
    void Update () {
	
	}
}
