/*
 * Walks the bee over empty grid cells one random step at a time. Each Update first extends
 * TravelRoot once the bee has entered a new cell, choosing a random empty neighbor not yet in
 * TravelRoot, then moves the bee toward the newest cell in that list. PrvColNo and PrvRowNo hold
 * the last cell handled so the choice is made once per cell, and setting them to -1 forces a fresh
 * choice. Once five frames have been counted with an unchanged position, the route is cleared and
 * the walk restarts; touching a Nuts-tagged collider destroys that object.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
[RequireComponent(typeof(Rigidbody))]
public class Bee2 : MonoBehaviour
{
    public float MovementSpeed = 10f;
    public GameObject CurrentGrid;

    MeshCreater Ms;

    /// <summary>
    /// Cells chosen so far, newest last. The bee steers toward the last one, and all of them are
    /// excluded from later choices until the list is cleared.
    /// </summary>
    List<clsCell> TravelRoot = new List<clsCell>();

    List<int> MoveDirections = new List<int>();
    int MoveDirection;
    int PrvColNo = -1;
    int PrvRowNo = -1;
    /// <summary>
    /// Counts frames in which the position did not change; it is reset only when it reaches five.
    /// </summary>
    int fn;
    Vector3 Prvpos=Vector3.zero;
    void Start()
    {
        for (int k = 0; k < 8; k++)
        {
            MoveDirections.Add(k);
        }
       

        Ms = CurrentGrid.GetComponent<MeshCreater>();

        MoveDirection = Random.Range(0, 8);

    }

    void Update()
    {
        StartTravling();
        StartMoving();
    }
    void StartTravling()
    {
        int RowNo = 0;
        int ColNo = 0;
        Ms.GetGridCordinate(transform.position, ref ColNo, ref RowNo);

        // Still in the same cell as last handled, so no new step is chosen.
        if (RowNo == PrvRowNo && ColNo == PrvColNo)
        {
            return;
        }

        List<clsCell> EmptyList = Ms.Cells.FindAll(m => m.cellType == (int)EnumObjects.CellType.Empty);

        // Removes cells already on the route, so the bee does not pick a cell it has already
        // visited.
        List<clsCell> Excepted = EmptyList.Except(TravelRoot).ToList();

        List<int> RndmList = new List<int>(MoveDirections);
        PrvRowNo = RowNo;
        PrvColNo = ColNo;

        // Eight draws without replacement, so every direction is tried once before giving up.
        for (int i = 0; i < 8; i++)
        {

            MoveDirection = RndmList[Random.Range(0, RndmList.Count)];
            RndmList.Remove(MoveDirection);
            clsCell ItmTofind = null;
            switch (MoveDirection)
            {

                case 0:

                    ItmTofind = Excepted.Find(m => m.columnNumber == ColNo + 0 && m.RowNo == RowNo + 1);

                    break;
                case 1:

                    ItmTofind = Excepted.Find(m => m.columnNumber == ColNo + 1 && m.RowNo == RowNo + 1);
                    break;
                case 2:

                    ItmTofind = Excepted.Find(m => m.columnNumber == ColNo + 1 && m.RowNo == RowNo + 0);

                    break;
                case 3:

                    ItmTofind = Excepted.Find(m => m.columnNumber == ColNo + 1 && m.RowNo == RowNo - 1);

                    break;
                case 4:

                    ItmTofind = Excepted.Find(m => m.columnNumber == ColNo + 0 && m.RowNo == RowNo - 1);

                    break;
                case 5:

                    ItmTofind = Excepted.Find(m => m.columnNumber == ColNo - 1 && m.RowNo == RowNo - 1);

                    break;
                case 6:

                    ItmTofind = Excepted.Find(m => m.columnNumber == ColNo - 1 && m.RowNo == RowNo + 0);

                    break;
                case 7:

                    ItmTofind = Excepted.Find(m => m.columnNumber == ColNo - 1 && m.RowNo == RowNo + 1);

                    break;

            }
            if (ItmTofind != null)
            {
                TravelRoot.Add(ItmTofind);
                return;
            }
            else
            {
                continue;
            }

        }
        // No unvisited empty neighbor: resetting to -1 makes the next Update try again from the
        // same cell while the bee keeps heading for its last chosen cell.
        PrvRowNo = -1;
        PrvColNo = -1;
        print("Clear");
    }


    void StartMoving()
    {
        if (TravelRoot.Count == 0) { return; }
        clsCell ItmMove = TravelRoot[TravelRoot.Count - 1];
        // GetPoastion takes the row first, then the column.
        Vector3 Pos = Ms.GetPoastion(ItmMove.RowNo, ItmMove.columnNumber);
        transform.position = Vector3.MoveTowards(transform.position, Pos, MovementSpeed * Time.deltaTime);

        // An unchanged position means MoveTowards made no progress, either because the target is
        // reached or the bee is blocked.
        if (Prvpos == transform.position)
        {
            fn++;
            if (fn >= 5)
            {
                fn = 0;
                // Clearing the route also releases every visited cell for reuse, and the -1 values
                // force a new choice next frame.
                TravelRoot.Clear();
                PrvRowNo = -1;
                PrvColNo = -1;
                print("Called");
                MoveDirection = Random.Range(0, 8);
            }
        }
        else
        {
            Prvpos = transform.position;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Grid")
        {
        }

        if (collision.collider.tag == "Nuts")
        {


            Destroy(collision.collider.gameObject);
        }
        if (collision.collider.tag == "Bee")
        {
        }

    }
}
