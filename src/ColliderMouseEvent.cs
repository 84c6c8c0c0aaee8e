/*
 * Lets the mouse edit a grid: each frame it casts a ray from the cursor against this object's own
 * collider, turns the hit point into a row and a column by dividing by TileScel, and while the
 * left button is held asks MeshCreater to change that cell.
 */
using UnityEngine;

public class ColliderMouseEvent : MonoBehaviour
{
    public float TileScel;
	public MeshCreater meshCreater;
    /// <summary>
    /// -1 means no cell has been changed yet.
    /// </summary>
    int selectedRowNo = -1;
    int SelectedColNo = -1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        Ray Ry = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit HitInfo;

        if (collider.Raycast(Ry, out HitInfo, Mathf.Infinity))
        {
            // Example: with TileScel 0.5, a hit at x 1.3 gives 1.3 / 0.5 = 2.6, floored to column
            // 2.
            int ColNo = Mathf.FloorToInt(HitInfo.point.x / TileScel);
            int RowNo = Mathf.FloorToInt(HitInfo.point.y / TileScel);
            print(RowNo + "  " + ColNo);
            if (Input.GetMouseButton(0))
            {
                // Changing only when the cell differs keeps a held button from changing the same
                // cell every frame.
                if (selectedRowNo != RowNo || SelectedColNo != ColNo)
                {
                    selectedRowNo = RowNo;
                    SelectedColNo = ColNo;
                    meshCreater.ChangeCell(RowNo, ColNo);
                }
            }




        }

    }
}
