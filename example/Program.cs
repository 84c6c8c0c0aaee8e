// The start: one level built from the game's own classes as a scene would hold them, played by the
// engine stand-in's frame loop. It does the engine's part and no more.
using System;
using System.Linq;
using UnityEngine;
using QualatraLevelCompleted;

public static class Program
{
    /// <summary>
    /// Makes a new object with the given name, tag and world position and returns the one component
    /// of type T added to it, through which the object itself is then reached.
    /// </summary>
    static T Add<T>(string name, Vector3 position, string tag = "Untagged") where T : Component
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Parents first and only then sets the active flag, so a child made with active false starts
    /// hidden under its parent; the stub's parent setter keeps world position, so the child sits at
    /// the world origin.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    public static void Main()
    {
        Host.Reset();
        // A 600 by 600 screen and an orthographic camera of size 3 at (3, 3) see world x and y
        // from 0 to 6, 100 pixels to a unit, so the press at pixel (250, 350) below lands at world
        // (2.5, 3.5).
        Screen.width = Screen.height = 600;
        Camera camera = Add<Camera>("Main Camera", new Vector3(3, 3, -10), "MainCamera");
        camera.orthographic = true;
        camera.orthographicSize = 3;

        GameObject panel = Host.Prefab("LevelComplete");
        LevelCompleted completed = panel.AddComponent<LevelCompleted>();
        completed.Win = Child(panel, "Win");
        completed.Loss = Child(panel, "Loss");
        completed.ScoreLabel = Child(panel, "Score").AddComponent<UILabel>();
        completed.Stars = Enumerable.Range(1, 3).Select(i => Child(panel, "Star" + i)).ToList();

        Settings settings = Add<Settings>("Settings", Vector3.zero);
        // Each entry pairs a name with an object; FallingNuts is made inactive, as a child of the
        // Settings object.
        settings.ReferenceObjects.Add(new ReferenceObjects { ReferenceName = "HUDCamera", obj = new GameObject("HUDCamera") });
        settings.ReferenceObjects.Add(new ReferenceObjects { ReferenceName = "FallingNuts", obj = Child(settings.gameObject, "FallingNuts", false) });
        settings.ReferenceObjects.Add(new ReferenceObjects { ReferenceName = "LevelComplete", obj = panel });

        MeshCreater terrain = Add<MeshCreater>("Terrain", Vector3.zero);
        terrain.RowNumber = terrain.ColumnNumbers = 6;
        terrain.GenerateGrid();
        terrain.gameObject.AddComponent<Destroy2D>();
        terrain.gameObject.AddComponent<Digger>().radius = 1;

        Squirrel squirrel = Add<Squirrel>("Squirrel", new Vector3(3, 0.5f, 0), "Squirrel");
        squirrel.gameObject.AddComponent<Animation>();
        squirrel.Animations.Add("Idle");
        squirrel.YellAnimation = "Yell";
        squirrel.NutsCollectedAnimation = "Collect";
        squirrel.WinAnimation.Add("Win");
        squirrel.Sound.Add(new AudioClip { name = "chatter" });
        Child(squirrel.gameObject, "Camera", false);

        LevelSettings level = Add<LevelSettings>("LevelSettings", Vector3.zero);
        level.RequiredNuts = 2;
        level.SqCamera = new GameObject("SqCamera");
        level.SqCamera.SetActive(false);
        new GameObject("bg_home_front");
        Collecter collecter = Add<Collecter>("Collecter", new Vector3(3, 0, 0));
        Nuts[] nuts = { Add<Nuts>("Nut1", new Vector3(1, 5, 0), "NutsX"), Add<Nuts>("Nut2", new Vector3(5, 5, 0), "NutsX") };

        // A mouse press over the cell at row 3, column 2, held for three frames.
        Input.SetMouse(true, new Vector3(250, 350, 0));
        for (int i = 0; i < 3; i++) Host.Frame();
        Input.SetMouse(false, Vector3.zero);
        // Lists row, column and type for every cell whose cellType is not 15.
        Console.WriteLine("dug cells (row,column=type): " + string.Join(" ", terrain.Cells.Where(c => c.cellType != 15).Select(c => c.RowNo + "," + c.columnNumber + "=" + c.cellType)));

        foreach (Nuts nut in nuts)
        {
            // Contacts are delivered by hand: the nut gets a CircleCollider2D, and the Collision2D
            // built around it reports the nut as its gameObject, since the stub physics never
            // collides by itself.
            collecter.SendMessage("OnCollisionEnter2D", new Collision2D { collider = nut.gameObject.AddComponent<CircleCollider2D>() });
            // A frame runs after each nut, so each contact is handled before the next one arrives.
            Host.Frame();
        }
        Console.WriteLine("nuts collected: " + level.intNutsCollected);

        while (!GameObject.Find("LevelComplete(Clone)") && Time.time < 30) Host.Frame();
        Console.WriteLine("LevelCompleted: success " + LevelCompleted.success + ", score " + LevelCompleted.score + ", stars " + LevelCompleted.stars);
    }
}
