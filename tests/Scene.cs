using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: an empty scene on a 600 x 600 screen, where a main camera from Camera()
/// shows world (x, y) at screen (100x, 100y).
/// </summary>
public abstract class Scene : System.IDisposable
{
    protected static int missed, gameOvers;

    static void Missed() { missed++; }
    static void Over() { gameOvers++; }

    protected Scene()
    {
        Host.Reset();
        Screen.width = Screen.height = 600;
        EventDelegateManager.onNutMissed -= Missed;
        EventDelegateManager.onNutMissed += Missed;
        EventDelegateManager.onGameOver -= Over;
        EventDelegateManager.onGameOver += Over;
        missed = gameOvers = 0;
    }

    protected static T Add<T>(string name, float x = 0, float y = 0, string tag = "Untagged") where T : Component
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    protected static Camera MainCamera()
    {
        Camera camera = Add<Camera>("Main Camera", 3, 3, "MainCamera");
        camera.transform.position = new Vector3(3, 3, -10);
        camera.orthographic = true;
        camera.orthographicSize = 3;
        return camera;
    }

    /// <summary>A 6 x 6 grid of width 1 at the origin, as a level holds it, under a main camera.</summary>
    protected static MeshCreater Grid()
    {
        MainCamera();
        MeshCreater grid = Add<MeshCreater>("Terrain");
        grid.RowNumber = grid.ColumnNumbers = 6;
        grid.GenerateGrid();
        return grid;
    }

    /// <summary>No script threw during the test.</summary>
    public void Dispose()
    {
        Assert.Equal(0, Host.errors);
    }

    /// <summary>A squirrel with its animations, one chatter sound and its child "Camera".</summary>
    protected static Squirrel MakeSquirrel()
    {
        Squirrel squirrel = Add<Squirrel>("Squirrel", 3, 0.5f, "Squirrel");
        squirrel.gameObject.AddComponent<Animation>();
        squirrel.Animations.Add("Idle");
        squirrel.YellAnimation = "Yell";
        squirrel.NutsCollectedAnimation = "Collect";
        squirrel.WathingToCollect = "Watch";
        squirrel.LostAnimation = "Lost";
        squirrel.WinAnimation.Add("Win");
        squirrel.Sound.Add(new AudioClip { name = "chatter" });
        new GameObject("Camera").transform.parent = squirrel.transform;
        return squirrel;
    }

    protected static int Type(MeshCreater grid, int row, int column)
    {
        return grid.Cells.Single(c => c.RowNo == row && c.columnNumber == column).cellType;
    }

    protected static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " is not " + actual); }

    protected static void Press(float x, float y) { Input.SetMouse(true, new Vector3(x * 100, y * 100, 0)); }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    /// <summary>Delivers a 2D contact of other's object (given a circle collider) to target.</summary>
    protected static void Contact(Component target, string message, Component other)
    {
        Collider2D c = other.GetComponent<Collider2D>() ?? other.gameObject.AddComponent<CircleCollider2D>();
        target.SendMessage(message, message.Contains("Trigger") ? (object)c : new Collision2D { collider = c });
    }
}
