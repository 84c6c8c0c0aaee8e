using UnityEngine;

/// <summary>
/// Held by Settings.Le; it has no behaviour of its own.
/// </summary>
public class LevelEditor : MonoBehaviour
{
}
