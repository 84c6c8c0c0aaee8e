/*
 * Tests the dug-terrain grid and the components that dig into it. Type(grid, row, column) reads a
 * cell's type: 15 for an untouched cell and 0 for a dug one, with other values on cells next to a
 * dug one. Digging comes from mouse presses on the grid, DrillGrid, ColliderMouseEvent, Digger,
 * Driller, MovingAnimal and TimeBomb. Each test starts from Grid() and runs frames or simulated
 * seconds, then reads cell types, mesh data or positions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TerrainTests : Scene
{
    [Fact]
    public void PressOverTheGridDigsTheCellAndMergesItsNeighbours()
    {
        MeshCreater grid = Grid();
        // The press at x 2.5, y 3.5 lands in row 3, column 2. That cell becomes 0, and each of its
        // eight neighbours takes the value listed below for its side.
        Press(2.5f, 3.5f);
        Frames(1);
        Assert.Equal(0, Type(grid, 3, 2));
        Assert.Equal(new[] { 13, 12, 14, 9, 6, 11, 3, 7 },
            new[] { Type(grid, 2, 1), Type(grid, 2, 2), Type(grid, 2, 3), Type(grid, 3, 1), Type(grid, 3, 3), Type(grid, 4, 1), Type(grid, 4, 2), Type(grid, 4, 3) });
        // The collider's mesh must be rebuilt along with the vertex list after a dig.
        Assert.Equal(grid.verties.Count, grid.GetComponent<MeshCollider>().sharedMesh.vertices.Length);
    }

    [Fact]
    public void DigsOnOppositeSidesOfACellKeepTheCornersBetweenThem()
    {
        MeshCreater grid = Grid();
        grid.ChangeCell(2, 2);
        grid.ChangeCell(0, 0);
        grid.ChangeCell(3, 5);
        grid.ChangeCell(5, 3);
        grid.ChangeCell(1, 4);
        grid.ChangeCell(1, 5);
        // Cells between two dug cells keep the values 5, 10 and 1 instead of dropping to 0.
        Assert.Equal(new[] { 5, 10, 1 }, new[] { Type(grid, 1, 1), Type(grid, 4, 4), Type(grid, 2, 4) });
    }

    [Fact]
    public void EachCellsTrianglesPointAtItsOwnVertices()
    {
        MeshCreater grid = Grid();
        grid.ChangeCell(1, 0);
        grid.ChangeCell(0, 1);
        clsCell third = grid.Cells[2];
        Assert.Equal(new[] { 3, 0, 4 }, new[] { grid.Cells[0]._verties.Count, grid.Cells[1]._verties.Count, third._verties.Count });
        // Cell 0 has 3 vertices and cell 1 has none. Cell 2's triangle indices must therefore be
        // shifted by 3 and start at position 3 of Tries, right after cell 0's one triangle.
        Assert.Equal(third._tries.Select(i => i + 3), grid.Tries.Skip(3).Take(third._tries.Count));
    }

    [Fact]
    public void OnlyAMousePressDigsAndADugHoleTakesNoMore()
    {
        MeshCreater grid = Grid();
        // A touch alone does not dig: the cell stays 15.
        Input.SetTouches(new Vector2(250, 350));
        Frames(1);
        Assert.Equal(15, Type(grid, 3, 2));
        // isNotTouch blocks mouse digging as well.
        grid.isNotTouch = true;
        Press(2.5f, 3.5f);
        Frames(1);
        Assert.Equal(15, Type(grid, 3, 2));
        grid.isNotTouch = false;
        Input.SetTouches();
        Press(0.5f, 0.5f);
        Frames(1);
        Assert.Equal(new[] { 0, 3, 7, 6 }, new[] { Type(grid, 0, 0), Type(grid, 1, 0), Type(grid, 1, 1), Type(grid, 0, 1) });
        Mesh mesh = grid.GetComponent<MeshFilter>().mesh;
        Frames(1);
        // Digging an already dug cell leaves the MeshFilter holding the same Mesh object.
        grid.ChangeCell(0, 0);
        Assert.Same(mesh, grid.GetComponent<MeshFilter>().mesh);
    }

    [Fact]
    public void DrillGridDigsTheCellAtAWorldPointThatGetIndexReads()
    {
        MeshCreater grid = Grid();
        // The grid is shifted 1 along x. World x 5.5 is therefore local 4.5, and DrillGrid digs
        // row 1, column 4.
        grid.transform.position = new Vector3(1, 0, 0);
        grid.DrillGrid(new Vector3(5.5f, 1.5f, 0));
        Assert.Equal(0, Type(grid, 1, 4));
        // GetIndex returns the type at a world point: 0 for the dug cell, 3 for the cell above it,
        // and -1 for local x -0.5, which lies off the grid.
        Assert.Equal(0, grid.GetIndex(new Vector3(5.5f, 1.5f, 0)));
        Assert.Equal(3, grid.GetIndex(new Vector3(5.5f, 2.5f, 0)));
        Assert.Equal(-1, grid.GetIndex(new Vector3(0.5f, 1.5f, 0)));
        // Row 2, column 3 maps to (4, 2, 0); the 1 on x is the grid's offset.
        Assert.Equal(new Vector3(4, 2, 0), grid.GetPoastion(2, 3));
    }

    [Fact]
    public void RemoveCellButtonDropsTheTestBall()
    {
        MeshCreater grid = Grid();
        grid.testball = Host.Prefab("ball");
        // The press at (0.5, 5.9) must spawn a clone of the ball prefab at (2, 10, 0).
        Press(0.5f, 5.9f);
        Frames(1);
        Assert.Equal(new Vector3(2, 10, 0), GameObject.Find("ball(Clone)").transform.position);
    }

    [Fact]
    public void ColliderMouseEventDigsEachCellThePointerEnters()
    {
        MeshCreater grid = Grid();
        // isNotTouch stops the grid digging on its own, so only the board's collider events can
        // dig here.
        grid.isNotTouch = true;
        ColliderMouseEvent events = Add<ColliderMouseEvent>("Board");
        events.gameObject.AddComponent<BoxCollider>().center = new Vector3(3, 3, 0);
        events.GetComponent<BoxCollider>().size = new Vector3(6, 6, 1);
        events.TileScel = 1;
        events.meshCreater = grid;
        Press(2.5f, 3.5f);
        Frames(1);
        Assert.Equal(0, Type(grid, 3, 2));
        // Restoring the cell and running a frame with no new press must leave it at 15. Only a
        // newly entered cell is dug.
        grid.Cells.Single(c => c.RowNo == 3 && c.columnNumber == 2).ChangeCellType(15);
        Frames(1);
        Assert.Equal(15, Type(grid, 3, 2));
        Press(4.5f, 1.5f);
        Frames(1);
        Assert.Equal(0, Type(grid, 1, 4));
    }

    static Digger Digger(MeshCreater grid)
    {
        // isNotTouch stops the grid digging directly, so only the Digger acts.
        grid.isNotTouch = true;
        grid.gameObject.AddComponent<Destroy2D>();
        Digger digger = grid.gameObject.AddComponent<Digger>();
        digger.radius = 1;
        MakeSquirrel();
        return digger;
    }

    [Fact]
    public void DiggerCarvesUnderTheHeldPressOnceTheCornersAreWornAway()
    {
        MeshCreater grid = Grid();
        Digger(grid);
        Press(2.5f, 3.5f);
        // Two held frames leave the cell whole. The third frame digs it and wears its neighbours
        // to 13 and 6.
        Frames(2);
        Assert.Equal(15, Type(grid, 3, 2));
        Frames(1);
        Assert.Equal(new[] { 0, 13, 6 }, new[] { Type(grid, 3, 2), Type(grid, 2, 1), Type(grid, 3, 3) });
    }

    [Fact]
    public void DiggerFollowsTheTouchFirstAndStopsWhenBarredOrOver()
    {
        MeshCreater grid = Grid();
        Digger digger = Digger(grid);
        digger.intensity = 1;
        Press(0.5f, 0.5f);
        // When mouse and touch are both present, the touch is followed: cell (4, 4) is dug and (0,
        // 0) is left alone.
        Input.SetTouches(new Vector2(450, 450));
        Frames(1);
        Assert.Equal(new[] { 15, 0 }, new[] { Type(grid, 0, 0), Type(grid, 4, 4) });
        digger.isNotTresPass = true;
        Input.SetTouches();
        Frames(1);
        Assert.Equal(15, Type(grid, 0, 0));
        digger.isNotTresPass = false;
        Squirrel.instance.isGameOver = true;
        Frames(1);
        Assert.Equal(15, Type(grid, 0, 0));
    }

    [Fact]
    public void DrillerStartedByANutSinksAndCarvesUntilGameOver()
    {
        MeshCreater grid = Grid();
        grid.gameObject.AddComponent<Destroy2D>();
        Driller driller = Add<Driller>("Driller", 2, 6, "Driller");
        driller.DrillSpeed = 5;
        driller.Intencity = 1;
        Frames(2);
        // With no contact yet, the driller stays at y 6.
        Assert.Equal(6, driller.transform.position.y);
        Contact(driller, "OnCollisionEnter2D", Add<Nuts>("nut", 0, 0, "Nuts"));
        Frames(10);
        // Ten frames after touching a nut, it sits at y 5. Row 5, columns 1 and 2, are worn, while
        // row 3 is untouched.
        Assert.Equal(5, driller.transform.position.y, 3);
        Assert.Equal(new[] { 9, 6, 15 }, new[] { Type(grid, 5, 1), Type(grid, 5, 2), Type(grid, 3, 1) });
        EventDelegateManager.GameOver();
        Frames(5);
        // After GameOver, it stays at y 5.
        Assert.Equal(5, driller.transform.position.y, 3);
    }

    static MovingAnimal Animal()
    {
        // The grid is not returned; tests reach it through FindGrid.
        Grid().gameObject.AddComponent<Destroy2D>();
        Add<Settings>("Settings");
        MovingAnimal animal = Add<MovingAnimal>("Animal", 0.5f, 0.5f);
        animal.speed = 1;
        animal.Radious = 0.8f;
        animal.Intencity = 1;
        TimeBomb bomb = Add<TimeBomb>("Bomb", 4, 4);
        bomb.Delay = 0.5f;
        bomb.Radious = 0.6f;
        return animal;
    }

    [Fact]
    public void SettingsStartsTheAnimalTowardTheNearestNutAndTheBombAfterASecond()
    {
        MovingAnimal animal = Animal();
        MeshCreater grid = FindGrid();
        Nuts near = Add<Nuts>("near", 0.5f, 3, "Nuts");
        Add<Nuts>("far", 4.5f, 0.5f, "Nuts");
        Host.Play(0.9f);
        // At 0.9 s the animal has not moved yet.
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), animal.transform.position);
        Host.Play(0.4f);
        // By 1.3 s it climbs straight toward the nearer nut at (0.5, 3). It digs (0, 0) and wears
        // (0, 1) to 6.
        Assert.True(animal.transform.position.y > 0.6f && animal.transform.position.x == 0.5f);
        Assert.Equal(new[] { 0, 6 }, new[] { Type(grid, 0, 0), Type(grid, 0, 1) });
        Contact(animal, "OnCollisionEnter2D", near);
        Host.Play(0.3f);
        // After eating the near nut, the animal turns toward the far nut, so x grows. By then the
        // bomb is gone, and its four surrounding cells are worn.
        Assert.True(near == null && missed == 1 && animal.transform.position.x > 0.5f);
        Assert.Null(GameObject.Find("Bomb"));
        Assert.Equal(new[] { 13, 14, 11, 7 }, new[] { Type(grid, 3, 3), Type(grid, 3, 4), Type(grid, 4, 3), Type(grid, 4, 4) });
    }

    [Fact]
    public void AnimalAndBombStandStillAfterGameOver()
    {
        MovingAnimal animal = Animal();
        Add<Nuts>("nut", 0.5f, 3, "Nuts");
        Host.Play(1.2f);
        EventDelegateManager.GameOver();
        Vector3 at = animal.transform.position;
        Host.Play(1);
        // After GameOver the animal stops, the bomb never goes off, and cell (3, 3) stays 15.
        Assert.Equal(at, animal.transform.position);
        Assert.NotNull(GameObject.Find("Bomb"));
        Assert.Equal(15, Type(FindGrid(), 3, 3));
    }

    static MeshCreater FindGrid() { return Object.FindObjectOfType<MeshCreater>(); }
}
