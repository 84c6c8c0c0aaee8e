/*
 * Empty component with no members.
 */
using UnityEngine;

[System.Serializable]
public class Paint : MonoBehaviour
{
}
