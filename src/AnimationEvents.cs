/*
 * Three public handlers, one per scene step: the first re-enables the main camera object and
 * destroys this object's whole root hierarchy, the second marks the level successful and spawns
 * the LevelComplete reference object, and the third forwards to StartIntro.introFinish.
 */
using UnityEngine;
using QualatraLevelCompleted;
public class AnimationEvents : MonoBehaviour {
    public void FinishIntro()
    {
       Settings.Instance.MianCamera.SetActive(true);
        Destroy(transform.root.gameObject);
    }

    public void NutsFalling()
    {
        LevelCompleted.success = true;
        Instantiate(Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="LevelComplete").obj);
    }

    public void INtroFinish()
    {
        StartIntro.introFinish();
    }
   
}
