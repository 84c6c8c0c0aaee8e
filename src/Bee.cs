/*
 * Searches the grid for a chain of empty cells from the bee's cell to the cell under Scrrole by a
 * randomized depth-first walk over the eight neighboring cells. Start turns both world positions
 * into grid coordinates through MeshCreater and fills the eight direction indices, and FixedUpdate
 * reruns the search each physics step until a route is found. During the search TemCells holds the
 * route being tried. After success it keeps that route, which starts with the first step rather
 * than the start cell and ends with the target cell.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
public class Bee : MonoBehaviour
{
    public float MovementSpeed = 10f;
    public GameObject Scrrole;
    public GameObject CurrentGrid;
    [HideInInspector]
    public List<GameObject> Scrolles = new List<GameObject>();
    Vector3 gridInitalPos = Vector3.zero;
    /// <summary>
    /// Route under construction: one cell is pushed per step and popped again on a dead end, so
    /// after a failed search it is empty.
    /// </summary>
    public List<clsCell> TemCells = new List<clsCell>();
    /// <summary>
    /// Direction indices 0 to 7; each search step works on its own copy.
    /// </summary>
    List<int> CorDinates = new List<int>();

    void Start()
    {
        int i = 0;
        int j = 0;
        // GetGridCordinate writes the column into the first ref argument and the row into the
        // second, so x is the column and y the row in both coordinates below.
        CurrentGrid.GetComponent<MeshCreater>().GetGridCordinate(transform.position, ref i, ref j);
        BeeCordinate = new Vector2(i, j);
        CurrentGrid.GetComponent<MeshCreater>().GetGridCordinate(Scrrole.transform.position, ref i, ref j);
        TargetCordinate = new Vector2(i, j);

        for (int k = 0; k < 8; k++)
        {
            CorDinates.Add(k);
        }
    }


    void Update()
    {

    }
    Vector2 TargetCordinate;
    Vector2 BeeCordinate;

    bool isPathFounded;
    void OnCollisionEnter(Collision collision)
    {

    }

    void FixedUpdate()
    {
        // Once a route is found the search is not repeated, so TemCells stays as found.
        if (isPathFounded) { return; }
        CheckFroPossibleMovment();

    }

    void CheckFroPossibleMovment()
    {

        TemCells.Clear();
        // Only cells whose cellType equals Empty take part. If the bee's own cell is not among
        // them, no search runs and the check repeats next physics step.
        List<clsCell> EmptyCells = CurrentGrid.GetComponent<MeshCreater>().Cells.FindAll(m => m.cellType == (int)EnumObjects.CellType.Empty);
        clsCell StartCell = EmptyCells.Find(m => m.columnNumber == BeeCordinate.x && m.RowNo == BeeCordinate.y);
        if (StartCell != null)
        {

            // (-1, -1) matches no cell, so the first step has no previous cell to exclude.
            FinPath(EmptyCells, BeeCordinate, new Vector2(-1, -1));

        }

    }

    void FinPath(List<clsCell> EmptyList, Vector2 CurrentCordinate, Vector2 PreviosuCordinate)
    {
        // A fresh copy per call lets each level of recursion draw its directions independently;
        // the checks below then drop directions that lead onto cells already on the route, so the
        // walk never crosses itself.
        List<int> RndmList = new List<int>(CorDinates);
        //Avoid BackTrack Start
        if (TemCells.Exists(m => m.columnNumber == CurrentCordinate.x + 0 && m.RowNo == CurrentCordinate.y + 1))
        {
            RndmList.Remove(0);

        }
        if (TemCells.Exists(m => m.columnNumber == CurrentCordinate.x + 1 && m.RowNo == CurrentCordinate.y + 1))
        {
            RndmList.Remove(1);

        }

        if (TemCells.Exists(m => m.columnNumber == CurrentCordinate.x + 1 && m.RowNo == CurrentCordinate.y + 0))
        {
            RndmList.Remove(2);

        }


        if (TemCells.Exists(m => m.columnNumber == CurrentCordinate.x + 1 && m.RowNo == CurrentCordinate.y - 1))
        {
            RndmList.Remove(3);

        }
        if (TemCells.Exists(m => m.columnNumber == CurrentCordinate.x + 0 && m.RowNo == CurrentCordinate.y - 1))
        {
            RndmList.Remove(4);

        }
        if (TemCells.Exists(m => m.columnNumber == CurrentCordinate.x - 1 && m.RowNo == CurrentCordinate.y - 1))
        {
            RndmList.Remove(5);

        }
        if (TemCells.Exists(m => m.columnNumber == CurrentCordinate.x - 1 && m.RowNo == CurrentCordinate.y + 0))
        {
            RndmList.Remove(6);

        }

        if (TemCells.Exists(m => m.columnNumber == CurrentCordinate.x - 1 && m.RowNo == CurrentCordinate.y + 1))
        {
            RndmList.Remove(7);

        }
        //Avoid BackTrack End
        foreach (var item in EmptyList) // For One Compelete Accross Path
        {
            while (RndmList.Count > 0) // For one Direction wise movement.
            {
                // Picks a random remaining direction and removes it, so each direction is tried at
                // most once per step; with RndmList {0, 2, 5}, Random.Range(0, 3) returns index 0,
                // 1 or 2.
                int RndmVlue = RndmList[Random.Range(0, RndmList.Count)];
                clsCell ItmTofind = null;
                RndmList.Remove(RndmVlue);
                // Offsets as (column, row): 0 is (0,+1), 1 (+1,+1), 2 (+1,0), 3 (+1,-1), 4 (0,-1),
                // 5 (-1,-1), 6 (-1,0), 7 (-1,+1); every lookup also rejects the cell just come
                // from.
                switch (RndmVlue)
                {
                    case 0:
                     
                        ItmTofind = EmptyList.Find(m => m.columnNumber == CurrentCordinate.x + 0 && m.RowNo == CurrentCordinate.y + 1 && !(m.columnNumber == PreviosuCordinate.x && m.RowNo == PreviosuCordinate.y));

                        break;
                    case 1:
                        
                        ItmTofind = EmptyList.Find(m => m.columnNumber == CurrentCordinate.x + 1 && m.RowNo == CurrentCordinate.y + 1 && !(m.columnNumber == PreviosuCordinate.x && m.RowNo == PreviosuCordinate.y));
                        break;
                    case 2:
                        
                        ItmTofind = EmptyList.Find(m => m.columnNumber == CurrentCordinate.x + 1 && m.RowNo == CurrentCordinate.y + 0 && !(m.columnNumber == PreviosuCordinate.x && m.RowNo == PreviosuCordinate.y));

                        break;
                    case 3:
                        
                        ItmTofind = EmptyList.Find(m => m.columnNumber == CurrentCordinate.x + 1 && m.RowNo == CurrentCordinate.y - 1 && !(m.columnNumber == PreviosuCordinate.x && m.RowNo == PreviosuCordinate.y));

                        break;
                    case 4:
                        
                        ItmTofind = EmptyList.Find(m => m.columnNumber == CurrentCordinate.x + 0 && m.RowNo == CurrentCordinate.y - 1 && !(m.columnNumber == PreviosuCordinate.x && m.RowNo == PreviosuCordinate.y));

                        break;
                    case 5:
                        
                        ItmTofind = EmptyList.Find(m => m.columnNumber == CurrentCordinate.x - 1 && m.RowNo == CurrentCordinate.y - 1 && !(m.columnNumber == PreviosuCordinate.x && m.RowNo == PreviosuCordinate.y));
                        break;
                    case 6:
                        
                        ItmTofind = EmptyList.Find(m => m.columnNumber == CurrentCordinate.x - 1 && m.RowNo == CurrentCordinate.y + 0 && !(m.columnNumber == PreviosuCordinate.x && m.RowNo == PreviosuCordinate.y));
                        break;
                    case 7:
                        
                        ItmTofind = EmptyList.Find(m => m.columnNumber == CurrentCordinate.x - 1 && m.RowNo == CurrentCordinate.y + 1 && !(m.columnNumber == PreviosuCordinate.x && m.RowNo == PreviosuCordinate.y));
                        break;

                }

                if (ItmTofind != null)
                {
                    // The cell is pushed before the target test, so a found route ends with the
                    // target cell.
                    TemCells.Add(ItmTofind);
                    if (ItmTofind.columnNumber == TargetCordinate.x && ItmTofind.RowNo == TargetCordinate.y)
                    {
                        print("Path Founded");
                       
                        isPathFounded = true;
                        return;
                    }
                    // Recurses from the new cell with the current cell as the one to avoid
                    // stepping straight back into.
                    FinPath(EmptyList, new Vector2(ItmTofind.columnNumber, ItmTofind.RowNo), CurrentCordinate);
                    // Success unwinds every level without popping, leaving the full route in
                    // TemCells.
                    if (isPathFounded) { return; }
                    // Dead end: drops this cell and tries the next remaining direction.
                    TemCells.RemoveAt(TemCells.Count - 1);
                }
            }
        }


    }

}
