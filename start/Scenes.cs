// The scenes, built in code in place of the engine's scene files: only the objects, components,
// child layout, tags and values that the scripts look up, with blank placeholders for art.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] Buttons = { "Play", "Credits", "Tutorial", "Quit" };

    public static void Register()
    {
        Player.scenes["menu"] = Menu;
        Player.scenes["credits"] = () => new GameObject("Back").AddComponent<credits>();
        Player.scenes["tutorial"] = () => new GameObject("Back").AddComponent<credits>();
        Player.scenes["civwon"] = () => new GameObject("Back").AddComponent<CivWins>();
        Player.scenes["naturewon"] = () => new GameObject("Back").AddComponent<NatureWins>();
        Player.scenes["New Scene"] = Game;
    }

    static void Menu()
    {
        new GameObject("Menu").AddComponent<MainMenu>();
        foreach (string button in Buttons)
            new GameObject(button).AddComponent<hover>();
        Transform holder = Holder();
        InstanceHexagon globe = new GameObject("Globe").AddComponent<InstanceHexagon>();
        globe.sphere_frequency = 4;
        globe.Spheres = Spheres();
        globe.obj = new[] { Child("Hexagon", holder).transform, Child("Forest", holder).transform, Child("Town", holder).transform };
        globe.objSize = 0.1f;
    }

    static void Game()
    {
        Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
        GameObject bar = Child("Bar", Child("Timer", canvas.transform).transform);
        bar.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 5);
        bar.AddComponent<Image>();
        GameObject label = Child("Player", canvas.transform);
        label.AddComponent<Text>();
        label.AddComponent<PlayerTextChange>();

        GameObject control = new GameObject("GameControl");
        RoundManager rounds = control.AddComponent<RoundManager>();
        rounds.StartTime = 30;
        rounds.ChangeTime = 5;
        rounds.Canvas = canvas;
        control.AddComponent<Controls>();
        control.AddComponent<OverallScoreManager>().ScoreBedingung = 3;
        UnitManager units = control.AddComponent<UnitManager>();
        units.HealthThreshold_1 = 10;
        units.HealthThreshold_2 = 20;
        units.HealthThreshold_3 = 30;
        units.HealthRegain_1 = 1;
        units.HealthRegain_2 = 2;
        units.HealthRegain_3 = 3;
        control.AddComponent<ActivateTextAfterFirstWait>();
        control.AddComponent<AudioSource>();

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        CameraControls1 cameraControls = camera.AddComponent<CameraControls1>();
        GameObject center = new GameObject("Center");
        cameraControls.target = center.transform;

        Transform holder = Holder();
        Instantiate board = center.AddComponent<Instantiate>();
        board.sphere_frequency = 4;
        board.Spheres = Spheres();
        board.objSize = 0.1f;
        board.Tiles_Neutral = TilePrefab("Tile", holder);
        board.Tiles_Nature_1 = Variants(TilePrefab("Nature1", holder), 6);
        board.Tiles_Nature_2 = Variants(TilePrefab("Nature2", holder), 6);
        board.Tiles_Nature_3 = Variants(TilePrefab("Nature3", holder), 6);
        board.Tiles_City_1 = Variants(TilePrefab("City1", holder), 3);
        board.Tiles_City_2 = Variants(TilePrefab("City2", holder), 3);
        board.Tiles_City_3 = Variants(TilePrefab("City3", holder), 3);
    }

    /// <summary>
    /// A tile with a trigger collider that reaches its nearest neighbours at objSize 0.1, its
    /// scripts with blank materials named after their fields, child 0 (the model, whose child 1
    /// is drawn) and child 1 (the health label, whose two texts stay hidden until shown).
    /// </summary>
    static GameObject TilePrefab(string tag, Transform holder)
    {
        GameObject tile = Child(tag, holder);
        tile.tag = tag;
        tile.AddComponent<SphereCollider>().radius = 2;
        foreach (Component script in new Component[] { tile.AddComponent<Tile>(), tile.AddComponent<TileActivate>() })
            foreach (FieldInfo field in script.GetType().GetFields())
                if (field.FieldType == typeof(Material))
                    field.SetValue(script, new Material(field.Name));
        tile.AddComponent<TileHealthManager>();
        GameObject model = Child("Model", tile.transform);
        Child("Base", model.transform);
        Child("Top", model.transform).AddComponent<Renderer>().material = new Material(tag == "Tile" ? "Tile_Neutral" : tag + "_Standard");
        GameObject health = Child("HealthText", tile.transform);
        health.tag = "HealthText";
        health.AddComponent<LookAtCamera>();
        for (int i = 0; i < 2; i++)
        {
            GameObject text = Child("Text", health.transform);
            text.AddComponent<Text>();
            text.SetActive(false);
        }
        return tile;
    }

    /// <summary>
    /// The variants of a level: three for City, six for Nature, whose last three Instantiate picks
    /// on a coin toss.
    /// </summary>
    static GameObject[] Variants(GameObject prefab, int count)
    {
        GameObject[] variants = new GameObject[count];
        Array.Fill(variants, prefab);
        return variants;
    }

    /// <summary>
    /// An inactive object that keeps the prefabs out of the game until they are cloned.
    /// </summary>
    static Transform Holder()
    {
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        return holder.transform;
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    /// <summary>
    /// Placeholder spheres of radius 1 for the frequencies 4, 5 and 6.
    /// </summary>
    static Transform[] Spheres()
    {
        Transform[] spheres = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            spheres[i] = new GameObject("Sphere " + (i + 4)).transform;
            spheres[i].gameObject.AddComponent<MeshFilter>().mesh = Sphere(i + 4);
        }
        return spheres;
    }

    /// <summary>
    /// 10·f²+2 vertices spread evenly over the unit sphere on a Fibonacci lattice, normals
    /// pointing out.
    /// </summary>
    static Mesh Sphere(int frequency)
    {
        int count = 10 * frequency * frequency + 2;
        Vector3[] vertices = new Vector3[count];
        for (int i = 0; i < count; i++)
        {
            float y = 1 - (2 * i + 1f) / count;
            float r = (float)Math.Sqrt(1 - y * y);
            double angle = i * Math.PI * (3 - Math.Sqrt(5));
            vertices[i] = new Vector3(r * (float)Math.Cos(angle), y, r * (float)Math.Sin(angle));
        }
        return new Mesh { vertices = vertices, normals = vertices };
    }
}
