using UnityEngine;

/// <summary>
/// Start and OnGUI are empty and L1 is never read, so this component adds no behaviour.
/// </summary>
public class MoveDown : MonoBehaviour
{

    float L1;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnGUI()
    {
    }
}
