using UnityEngine;

/// <summary>
/// Carves the MeshCreater grid on its object: every grid corner has a strength that starts at 1,
/// and a cell keeps only the corners still above 0.
/// </summary>
public class Destroy2D : MonoBehaviour
{
    float[,] strength;

    /// <summary>
    /// Lowers by intensity every corner within radius of pos (measured from the grid's position in
    /// width units, as GetGridCordinate does); each cell loses its corners that are worn away, and
    /// the mesh is rebuilt once when a cell changed.
    /// </summary>
    public void destroyAt(Vector3 pos, float radius, float intensity)
    {
        MeshCreater grid = GetComponent<MeshCreater>();
        if (strength == null || strength.GetLength(0) != grid.RowNumber + 1 || strength.GetLength(1) != grid.ColumnNumbers + 1)
        {
            strength = new float[grid.RowNumber + 1, grid.ColumnNumbers + 1];
            for (int i = 0; i <= grid.RowNumber; i++)
                for (int j = 0; j <= grid.ColumnNumbers; j++)
                    strength[i, j] = 1;
        }
        for (int i = 0; i <= grid.RowNumber; i++)
        {
            for (int j = 0; j <= grid.ColumnNumbers; j++)
            {
                if (Vector3.Distance(grid.GetPoastion(i, j), pos) <= radius)
                    strength[i, j] -= intensity;
            }
        }
        bool changed = false;
        foreach (clsCell cell in grid.Cells)
        {
            int r = cell.RowNo, c = cell.columnNumber;
            int corners = (strength[r + 1, c] > 0 ? 1 : 0) | (strength[r + 1, c + 1] > 0 ? 2 : 0)
                | (strength[r, c + 1] > 0 ? 4 : 0) | (strength[r, c] > 0 ? 8 : 0);
            int type = cell.cellType & corners;
            if (type == cell.cellType) continue;
            cell.ChangeCellType(type);
            changed = true;
        }
        if (changed) grid.UpdateMeshRingle();
    }
}
