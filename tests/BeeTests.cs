/*
 * Checks the bee enemies in a small scene: Bee plans a route of neighbouring empty grid cells
 * toward a squirrel, Bee2 wanders the dug cells, and Bee4 flies along its right axis, turns at
 * obstacles and chases fall points. Each test builds its objects through the Scene helpers, steps
 * the scene with Frames or Host.Play and then asserts positions, angles or the planned cells. The
 * order of setup, stepping and assertions is what pins down each behaviour.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BeeTests : Scene
{
    /// <summary>
    /// Digs the given cells before placing the bee, so the grid is final when the bee first plans.
    /// dug is read as consecutive pairs, so it must hold an even count. The squirrel is a bare
    /// GameObject assigned to Scrrole, which is all Bee gets to aim at.
    /// </summary>
    static Bee Bee(MeshCreater grid, float x, float y, Vector3 squirrel, params int[] dug)
    {
        for (int i = 0; i < dug.Length; i += 2) grid.ChangeCell(dug[i], dug[i + 1]);
        Bee bee = Add<Bee>("Bee", x, y);
        bee.CurrentGrid = grid.gameObject;
        bee.Scrrole = new GameObject("Squirrel");
        bee.Scrrole.transform.position = squirrel;
        return bee;
    }

    [Fact]
    public void BeeFindsARouteOfNeighbouringEmptyCellsToTheSquirrelAndStops()
    {
        MeshCreater grid = Grid();
        // The bee at (1.5, 1.5) and the squirrel at (4.5, 3.5) sit in row 1 column 1 and row 3
        // column 4, as the assertions below read them, and the dug pairs join those two cells.
        Bee bee = Bee(grid, 1.5f, 1.5f, new Vector3(4.5f, 3.5f, 0), 1, 1, 1, 2, 2, 2, 3, 2, 2, 3, 3, 3, 3, 4, 4, 1);
        Frames(1);
        clsCell previous = grid.Cells.Single(c => c.RowNo == 1 && c.columnNumber == 1);
        foreach (clsCell cell in bee.TemCells)
        {
            // Each step must be an empty cell (cellType 0) that differs from the one before and
            // lies within one row and one column of it, so diagonal steps count as neighbours.
            Assert.True(cell.cellType == 0 && System.Math.Abs(cell.RowNo - previous.RowNo) <= 1 && System.Math.Abs(cell.columnNumber - previous.columnNumber) <= 1 && cell != previous);
            previous = cell;
        }
        Assert.True(previous.RowNo == 3 && previous.columnNumber == 4);
        clsCell[] route = bee.TemCells.ToArray();
        // Turning every cell to type 15 after the route is found must leave TemCells unchanged, so
        // the bee keeps its first route and does not replan.
        grid.Cells.ForEach(c => c.ChangeCellType(15));
        Frames(3);
        Assert.Equal(route, bee.TemCells);
    }

    [Fact]
    public void BeeWithNoRouteClaimsNone()
    {
        MeshCreater grid = Grid();
        // Cell (4, 4) under the squirrel is dug but lies more than one row and column from every
        // cell dug around the bee, so no chain of neighbouring empty cells reaches it.
        Bee bee = Bee(grid, 1.5f, 1.5f, new Vector3(4.5f, 4.5f, 0), 1, 1, 1, 2, 2, 1, 4, 4);
        Frames(3);
        Assert.Empty(bee.TemCells);
    }

    [Fact]
    public void Bee2WandersIntoUnvisitedEmptyCellsAndRestartsWhenStuck()
    {
        MeshCreater grid = Grid();
        grid.ChangeCell(1, 1);
        grid.ChangeCell(1, 2);
        Bee2 bee = Add<Bee2>("Bee", 1.5f, 1.5f);
        bee.CurrentGrid = grid.gameObject;
        Frames(4);
        // The expected positions trace the wander: over to (2, 1), back to (1, 1) once no
        // unvisited empty cell is left, still there five frames later, then moving right again
        // after a restart.
        Assert.Equal(new Vector3(2, 1, 0), bee.transform.position);
        Frames(5);
        Assert.Equal(new Vector3(1, 1, 0), bee.transform.position);
        Frames(5);
        Assert.Equal(new Vector3(1, 1, 0), bee.transform.position);
        Frames(2);
        Assert.True(bee.transform.position.x > 1);
        Nuts nut = Add<Nuts>("nut", 0, 0, "Nuts");
        // Hitting an object tagged Nuts destroys it, and the extra frame is needed because Unity
        // destroys objects only at the end of a frame.
        bee.SendMessage("OnCollisionEnter", new Collision { collider = nut.gameObject.AddComponent<BoxCollider>() });
        Frames(1);
        Assert.True(nut == null);
    }

    static Bee4 Bee4(float x, float y)
    {
        Bee4 bee = Add<Bee4>("Bee", x, y);
        // Bee4 is given a child named RayPoint placed half a unit to its right, looked up by name
        // right after it is parented.
        new GameObject("RayPoint").transform.parent = bee.transform;
        bee.transform.Find("RayPoint").localPosition = new Vector3(0.5f, 0, 0);
        return bee;
    }

    static BoxCollider2D Wall(float x, string tag = "Untagged")
    {
        // A 1 by 20 box stands across the bee's path at any height near the origin.
        BoxCollider2D wall = Add<BoxCollider2D>("Wall", x, 0, tag);
        wall.size = new Vector2(1, 20);
        return wall;
    }

    [Fact]
    public void Bee4FliesAlongItsRightAxisAndTurnsBeforeObstacles()
    {
        Squirrel squirrel = MakeSquirrel();
        squirrel.transform.position = new Vector3(0, -5, 0);
        Bee4 bee = Bee4(0, 0);
        BoxCollider2D wall = Wall(20);
        Frames(5);
        Near(new Vector3(0.2f, 0, 0), bee.transform.position);
        wall.transform.position = new Vector3(2.5f, 0, 0);
        wall.tag = "GoldenNuts";
        Frames(1);
        // 0.2 over five frames is 0.04 a frame, and one more frame gives 0.24, so a wall tagged
        // GoldenNuts just ahead does not stop the bee.
        Near(new Vector3(0.24f, 0, 0), bee.transform.position);
        wall.tag = "Untagged";
        Frames(3);
        Near(new Vector3(0.24f, 0, 0), bee.transform.position);
        // An untagged wall ahead holds the bee at 0.24 and turns it. The expression gives the
        // angle's distance from 0 in either direction: 359.2 gives |179.2 − 180| = 0.8, and 0.8
        // gives |179.2 − 180| = 0.8 as well.
        Assert.Equal(0.8f, Mathf.Abs(Mathf.Abs(bee.transform.eulerAngles.z - 180) - 180), 3);
        wall.transform.position = new Vector3(20, 0, 0);
        Frames(25);
        squirrel.transform.position = new Vector3(bee.transform.position.x, -5, 0);
        wall.transform.position = bee.transform.position + new Vector3(2.5f, 0, 0);
        Frames(1);
        // With the squirrel straight below and a wall just ahead, the bee's angle must be back at
        // 0 after a single frame.
        Assert.Equal(0, bee.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void Bee4HeadsForTheFallPointThenTheSquirrelAndLosesTheLevelThere()
    {
        MainCamera();
        Add<Settings>("Settings").ReferenceObjects.Add(new ReferenceObjects { ReferenceName = "LevelComplete", obj = Host.Prefab("LevelComplete") });
        Add<LevelSettings>("LevelSettings");
        Squirrel squirrel = MakeSquirrel();
        Bee4 bee = Bee4(0, 0), other = Bee4(0, 2);
        Wall(20);
        Transform fall = Add<Transform>("Fall", 0, -2, "SetFallPostion");
        Frames(1);
        // Entering a NutsCloser trigger starts the chase. The other bee at (0, 2) never gets this
        // contact, so it must not move.
        Contact(bee, "OnTriggerEnter2D", Add<Transform>("Closer", 0, 0, "NutsCloser"));
        Vector3 start = bee.transform.position;
        Frames(5);
        // On the first leg the bee covers 0.2 toward the fall point in five frames. After touching
        // the fall point, one frame carries it 0.04 toward the squirrel.
        Near(Vector3.MoveTowards(start, fall.position, 0.2f), bee.transform.position);
        Contact(bee, "OnTriggerEnter2D", fall);
        Frames(1);
        Near(Vector3.MoveTowards(fall.position, squirrel.transform.position, 0.04f), bee.transform.position);
        Contact(bee, "OnTriggerEnter2D", squirrel);
        Vector3 at = other.transform.position;
        Frames(3);
        // Touching the squirrel destroys the bee, ends the game once and spawns the LevelComplete
        // prefab registered in Settings.
        Assert.True(bee == null && gameOvers == 1 && GameObject.Find("LevelComplete(Clone)"));
        Assert.Equal(at, other.transform.position);
    }
}
