// Small working replacement for the NGUI UI kit (global namespace, as the kit's own classes are),
// with only the members the game's scripts call: popup list, event delegates, localization, label,
// 2D sprite, progress bar, sprite types and input field. Nothing is drawn; NGUI's OnClick reaches
// a clicked object when the host sends it with SendMessage("OnClick").
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback callback) { mCallback = callback; }

    public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.mCallback();
    }
}

public static class Localization
{
    public static string[] knownLanguages;
    public static string language;
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

public class UIPopupList : MonoBehaviour
{
    /// <summary>The list whose onChange is running.</summary>
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mSelected;

    public string value
    {
        get { return mSelected; }
        set
        {
            mSelected = value;
            current = this;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
    public Color color = Color.white;
}

public class UIProgressBar : MonoBehaviour
{
    public float value;

    /// <summary>Would redraw the bar at once; nothing is drawn here.</summary>
    public void ForceUpdate()
    {
    }
}

public class UISprite : MonoBehaviour
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled
    }

    public virtual Type type { get { return Type.Simple; } }
}

public class UIInput : MonoBehaviour
{
}
