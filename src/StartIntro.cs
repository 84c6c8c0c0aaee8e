using UnityEngine;

/// <summary>
/// The intro's component: while it runs, Settings does not start the moving enemies.
/// </summary>
public class StartIntro : MonoBehaviour
{
    void Start()
    {
        Settings.Instance.IsStartScrollUp = true;
    }

    /// <summary>
    /// Called when the intro ends (AnimationEvents.INtroFinish): starts the moving enemies.
    /// </summary>
    public static void introFinish()
    {
        Settings.Instance.IsStartScrollUp = false;
        Settings.Instance.EnableMovingObject();
    }
}
