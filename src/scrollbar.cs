using UnityEngine;

/// <summary>
/// The level's scroll bar; every value it is set to is raised to OnScrroleValueChange.
/// </summary>
public class scrollbar : MonoBehaviour
{
    public delegate void delegateScrroleValueChange(float val);
    public static event delegateScrroleValueChange OnScrroleValueChange;

    float mValue;

    public float value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            if (OnScrroleValueChange != null)
                OnScrroleValueChange(value);
        }
    }
}
