// The board's visuals: the continent with its roads, bridges and trees (placeholder meshes of a few
// coloured vertices), a coloured mesh in each place's building, the second places of the double
// places, the farm's puff, the travellers' road painting, the dotted trail, the items thrown at a
// place, the camera's anchors and the test scripts.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static readonly int[] inns = { 0, 14, 27, 41, 54 };

    static partial void BuildVisuals()
    {
        Transform plateau = stations[0].transform.parent.parent.parent;
        GameObject continent = new GameObject("Continent");
        continent.transform.SetParent(plateau, false);

        for (int n = 1; n <= 4; n++)
        {
            BuildTerrain(continent.transform, n);
        }
        foreach (GameObject station in stations)
        {
            BuildBatiment(station);
        }

        // The travellers paint the road they walk on
        for (int i = 1; i <= 5; i++)
        {
            NewVertexColorScript paint = GameObject.Find("Player" + i).AddComponent<NewVertexColorScript>();
            paint.raycastLength = 2f;
            paint.radius = 1.2f;
            paint.speedFade = 6f;
        }

        // The dotted trail walks from the traveller to the chosen place
        CameraNewControlsScript ccs = GameObject.Find("CameraRig/Main Camera").GetComponent<CameraNewControlsScript>();
        GameObject trail = ccs.dottedTrail_Prefab;
        trail.AddComponent<NavMeshAgent>().speed = 20f;
        trail.AddComponent<MeshRenderer>();
        trail.AddComponent<SplineTrailRenderer>();
        trail.AddComponent<PointilletsScript>();

        // The camera stays between its anchors
        CameraScript limits = ccs.transform.parent.gameObject.AddComponent<CameraScript>();
        limits.anchorLeft = Anchor(continent.transform, "AnchorLeft", stations[0].transform.position.x);
        limits.anchorRight = Anchor(continent.transform, "AnchorRight", stations[54].transform.position.x);

        BuildItemsGenerator();

        // The test rotation turns the travellers
        TestPerformanceScript test = Root("TestPerformance", typeof(TestPerformanceScript)).GetComponent<TestPerformanceScript>();
        test.groups = new GameObject[5];
        for (int i = 1; i <= 5; i++)
        {
            test.groups[i - 1] = GameObject.Find("Player" + i);
        }
        test.perso = test.groups[0];
        Fill(test, false);
        GameObject snapshot = Root("SnapshotTest", typeof(SnapshotTestScript));
        new GameObject("Snapshot_Image", typeof(RectTransform), typeof(Image)).transform.SetParent(snapshot.transform, false);
    }

    // Continent/Terrain{n}: its road under the places of journey n, its bridge and its trees
    static void BuildTerrain(Transform continent, int n)
    {
        // Its land, under the journey's places, that the camera sees or not
        GameObject terrain = new GameObject("Terrain" + n, typeof(MeshFilter), typeof(MeshRenderer));
        terrain.transform.SetParent(continent, false);
        ContinentOptimizationScript optimization = terrain.AddComponent<ContinentOptimizationScript>();
        optimization.journee = stations[0].transform.parent.parent.FindChild("Journee" + n + "_TokyoAido").gameObject;
        optimization.journeeid = n;

        // One vertex under each place; the collider is the thin strip the travellers walk on
        int first = n == 1 ? 0 : inns[n - 1] + 1, last = inns[n];
        terrain.GetComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(first * 2f - 1f, -0.2f, -3f), new Vector3(last * 2f + 1f, -0.2f, 5f) } };
        Vector3[] road = new Vector3[last - first + 1];
        for (int id = first; id <= last; id++)
        {
            road[id - first] = new Vector3(id * 2f, -0.1f, 0f);
        }
        GameObject route = MeshObject("Route", terrain.transform, road, new Color(0.8f, 0.7f, 0.5f, 1f));
        route.AddComponent<MeshCollider>().sharedMesh = new Mesh
        {
            vertices = new[] { new Vector3(first * 2f - 1f, -0.2f, -2.5f), new Vector3(last * 2f + 1f, -0.1f, 1f) }
        };
        route.AddComponent<InteractiveItemScript>();

        Vector3 bridge = new Vector3((first + last), -0.1f, 0.5f);
        MeshObject("Pont " + n, terrain.transform, Quad(bridge, 0.5f), new Color(0.5f, 0.3f, 0.2f, 1f)).AddComponent<InteractiveItemScript>();

        // The trees colour in once the game has started and the camera sees them
        GameObject trees = MeshObject("Arbres", terrain.transform, Quad(new Vector3(first + last, 0f, 4f), 3f), new Color(0.2f, 0.6f, 0.2f, 1f));
        InteractiveChildrenItemScript fade = trees.AddComponent<InteractiveChildrenItemScript>();
        fade.paintColor = true;
        fade.fadeColorSpeed = 1f;
        trees.AddComponent<PlaceChildrenOptimizationScript>();
    }

    // The building of a place: a coloured mesh (white while its vertex alpha is 1), the farm's puff,
    // the second place of a double place, the particles of a touch
    static void BuildBatiment(GameObject station)
    {
        StationClass sc = station.GetComponent<StationClass>();
        Transform batiment = station.transform.FindChild("Batiment");
        Color color = new Color(0.3f + 0.1f * (int)sc.type, 0.5f, 0.9f - 0.1f * (int)sc.type, 1f);
        MeshObject("Maison", batiment, Quad(Vector3.zero, 0.4f), color);

        if (sc.type == StationClass.Stations.Ferme)
        {
            GameObject decoration = new GameObject("Decoration");
            decoration.transform.SetParent(batiment, false);
            new GameObject("ad_ferme").transform.SetParent(decoration.transform, false);
            decoration.AddComponent<DecorationScript>().puff = Engine.Prefab("puff");
        }

        if (sc.doubleemplacement)
        {
            GameObject place2 = MeshObject("Place2", station.transform, Quad(new Vector3(0f, 0f, -1f), 0.3f), color);
            place2.tag = "Place2";
            InteractiveItemScript fade = place2.AddComponent<InteractiveItemScript>();
            fade.paintColor = true;
            fade.fadeColorSpeed = 2f;
            place2.AddComponent<PlaceOptimizationScript>();
        }

        GameObject particles = sc.touchParticlesEffect;
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<AudioSource>();
        particles.AddComponent<RandomSoundScript>().sounds = new[] { new AudioClip { name = "Touch" } };
        SoundParticleScript sons = particles.AddComponent<SoundParticleScript>();
        sons.OnBirthSound = new AudioClip { name = "TouchBirth" };
        sons.OnDeathSound = new AudioClip { name = "TouchDeath" };
    }

    // Coins thrown out of a building, picked by a tap
    static void BuildItemsGenerator()
    {
        GameObject generator = Root("ItemsGenerator", typeof(ItemsGeneratorScript));
        ItemsGeneratorScript script = generator.GetComponent<ItemsGeneratorScript>();
        script.items = new GameObject[3];
        for (int i = 0; i < script.items.Length; i++)
        {
            GameObject coin = new GameObject("Coin" + (i + 1), typeof(Rigidbody), typeof(SphereCollider), typeof(ItemPrefabScript));
            coin.tag = "Item";
            coin.transform.SetParent(generator.transform, false);
            coin.SetActive(false);
            script.items[i] = coin;
        }
        script.howManyItemsToPop = 3;
        script.timeBetweenItems = 0.1f;
        script.force = new Vector3(0f, 4f, 1f);
        script.forceAtPositionRotation = new Vector3(0f, 0.5f, 0f);
        script.angle = 20f;
        script.angleMin = 5f;
    }

    static GameObject MeshObject(string name, Transform parent, Vector3[] vertices, Color color)
    {
        GameObject go = new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer));
        go.transform.SetParent(parent, false);
        Color[] colors = new Color[vertices.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = color;
        }
        go.GetComponent<MeshFilter>().mesh = new Mesh { name = name, vertices = vertices, colors = colors };
        return go;
    }

    static Vector3[] Quad(Vector3 center, float half)
    {
        return new[]
        {
            center + new Vector3(-half, 0f, -half), center + new Vector3(half, 0f, -half),
            center + new Vector3(-half, 0f, half), center + new Vector3(half, 0f, half)
        };
    }

    static GameObject Anchor(Transform parent, string name, float x)
    {
        GameObject anchor = new GameObject(name);
        anchor.transform.SetParent(parent, false);
        anchor.transform.position = new Vector3(x, 0f, 0f);
        return anchor;
    }
}
