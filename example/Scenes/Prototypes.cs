/*
 * Registers seven small test scenes and builds each one, together with the helpers they share and
 * the resources those scenes load. The registration lambda also supplies a placeholder
 * BurningHouse1 prefab and 1×1 wall and roof textures. TweenPath, Leg, Waypoints, Clips and
 * Painted are small builders used across the scenes. InspectorButton stands in for an editor
 * button by calling a named method on a component from OnGUI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>The prototypes, samples, test tools and editor set-dressing, each in a small scene of its own.</summary>
public static partial class Scenes
{
    /// <summary>
    /// Runs at static initialization of the class. The bool is kept only so the call has a place to
    /// run.
    /// </summary>
    static readonly bool registeredPrototypes = Register(() =>
    {
        EngineHost.RegisterScene("car", BuildCar);
        EngineHost.RegisterScene("pathlogic", BuildPathLogic);
        EngineHost.RegisterScene("bus", BuildBus);
        EngineHost.RegisterScene("leantween", BuildLeanTween);
        EngineHost.RegisterScene("firetest", BuildFireTest);
        EngineHost.RegisterScene("setdressing", BuildSetDressing);
        EngineHost.RegisterScene("roadtools", BuildRoadTools);
        EngineHost.RegisterResource("BurningHouses/BurningHouse1", EngineHost.BuildPrefab(() =>
        {
            GameObject house = Obj("BurningHouse1");
            // The walls box is raised 4 units and its component is disabled right after it is
            // made.
            Box(Obj("walls", house.transform, new Vector3(0f, 4f, 0f)), 6f).enabled = false;
            return house;
        }));
        // HouseGeneric's fallback textures: texture1 to texture3 of the walls, texture1 to texture4 of the roofs.
        for (int i = 1; i <= 4; i++)
        {
            if (i < 4)
                EngineHost.RegisterResource("RandomTextures/Walls/texture" + i, new Texture2D(1, 1) { name = "texture" + i });
            EngineHost.RegisterResource("RandomTextures/Roofs/texture" + i, new Texture2D(1, 1) { name = "texture" + i });
        }
    });

    /// <summary>An object with a LeanTweenPath through these world points (groups of 4: start, end control, start control, end).</summary>
    static LeanTweenPath TweenPath(string name, Transform parent, params Vector3[] points)
    {
        // The points go straight into vec3 and are taken as world points, not as points relative
        // to the parent.
        var path = Obj(name, parent).AddComponent<LeanTweenPath>();
        path.vec3 = points;
        return path;
    }

    /// <summary>A straight bezier leg.</summary>
    static LeanTweenPath Leg(string name, Transform parent, Vector3 from, Vector3 to)
    {
        // Both control points sit on the ends, so the bezier leg is a straight segment from "from"
        // to "to".
        return TweenPath(name, parent, from, to, from, to);
    }

    /// <summary>An object whose children are waypoints at these positions.</summary>
    static Transform[] Waypoints(GameObject parent, params Vector3[] points)
    {
        // Child names run waypoint0, waypoint1 and so on, in the same order as the points given.
        var waypoints = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++)
            waypoints[i] = Obj("waypoint" + i, parent.transform, points[i]).transform;
        return waypoints;
    }

    /// <summary>A legacy Animation holding one-second placeholder clips of these names.</summary>
    static Animation Clips(GameObject go, params string[] clips)
    {
        var animation = go.AddComponent<Animation>();
        animation.playAutomatically = false;
        // Each clip is one second long and is stored under its own name. Play is not automatic, so
        // the owning script picks the clip.
        foreach (string clip in clips)
            animation.AddClip(Clip(clip, 1f), clip);
        return animation;
    }

    /// <summary>A mesh renderer with a material, for code that colours it.</summary>
    static MeshRenderer Painted(GameObject go)
    {
        var renderer = go.AddComponent<MeshRenderer>();
        // Each call makes a new Material, so changing one object's colour does not change
        // another's.
        renderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
        return renderer;
    }

    /// <summary>"car": the physics car on a waypoint loop, with an obstacle on its way, the gear stick and the steering wheel above.</summary>
    static void BuildCar()
    {
        Camera camera = Cam("camera", new Vector3(0f, 400f, -1f), Vector3.zero);
        GameObject circuit = Obj("circuit");
        var points = new Vector3[16];
        for (int i = 0; i < points.Length; i++)
        {
            // Sixteen points at π/8 steps form a full circle of radius 160 around the origin. For
            // example, i = 0 gives (0, 0, -160) and i = 4 gives (160, 0, 0).
            float a = i * System.MathF.PI / 8f;
            points[i] = new Vector3(160f * System.MathF.Sin(a), 0f, -160f * System.MathF.Cos(a));
        }
        // WaypointCircuit is added after the waypoint children exist.
        Waypoints(circuit, points);
        var route = circuit.AddComponent<WaypointCircuit>();
        Box(Obj("obstacle", null, new Vector3(186f, 1f, -25f)), 3f);

        GameObject target = Obj("carTarget");
        // The car starts on the first waypoint, facing the second.
        GameObject car = Obj("car", null, points[0]);
        car.transform.LookAt(points[1]);
        // Gravity is off. Nothing in this scene is built under the car to hold it up.
        car.AddComponent<Rigidbody>().useGravity = false;
        Add<FireTruckWhiskers>(car, "centerWhisker", Obj("whiskers", car.transform, new Vector3(0f, 1f, 2.5f)).transform);
        Add<WaypointProgressTracker>(car, "circuit", route, "target", target.transform);
        Add<Car>(car, "accel", 5f, "target", target, "doubleSpeedInEditor", false);

        // The stick and the wheel sit at height 300, between the camera at 400 and the circuit at
        // 0. Both are read through the same camera.
        GameObject stick = Obj("stick", null, new Vector3(-30f, 300f, 0f));
        stick.AddComponent<UnityInputDetectorBehaviour>();
        var stickCollider = stick.AddComponent<SphereCollider>();
        stickCollider.radius = 3f;
        // The stick turns between -40 and 40 degrees, with a smoothing of 360.
        Add<NewGearShifter>(Obj("gearShifter"), "guiCamera", camera, "stickTransform", stick.transform, "stickCollider", stickCollider,
            "minAngle", -40f, "maxAngle", 40f, "stickSmooth", 360f);
        GameObject wheel = Obj("wheel", null, new Vector3(30f, 300f, 0f));
        wheel.AddComponent<UnityInputDetectorBehaviour>();
        wheel.AddComponent<SphereCollider>().radius = 15f;
        Add<SteeringWheelCollider>(wheel, "guiCamera", camera);
    }

    /// <summary>"pathlogic": the LeanTween route of four linked legs to a burning house, the old driver and a passenger.</summary>
    static void BuildPathLogic()
    {
        Cam("camera", new Vector3(50f, 150f, 49f), new Vector3(50f, 0f, 50f));
        GameObject paths = Obj("paths");
        // Only legA sits under the paths object, through start. Legs B to D are at the scene root
        // and are reached only through the PathLinker links below.
        LeanTweenPath a = Leg("legA", Obj("start", paths.transform).transform, Vector3.zero, new Vector3(50f, 0f, 0f));
        LeanTweenPath b = Leg("legB", null, new Vector3(50f, 0f, 0f), new Vector3(50f, 0f, 50f));
        // Legs C and D run backwards. C goes from (100, 0, 50) to B's end at (50, 0, 50), and D
        // ends at C's start. That is why C reaches D through previousPaths, not nextPaths.
        LeanTweenPath c = Leg("legC", null, new Vector3(100f, 0f, 50f), new Vector3(50f, 0f, 50f));
        LeanTweenPath d = Leg("legD", null, new Vector3(100f, 0f, 100f), new Vector3(100f, 0f, 50f));
        Add<PathLinker>(a.gameObject, "nextPaths", new List<GameObject> { b.gameObject });
        Add<PathLinker>(b.gameObject, "nextPaths", new List<GameObject> { c.gameObject });
        Add<PathLinker>(c.gameObject, "previousPaths", new List<GameObject> { d.gameObject });
        GameObject houses = Obj("houses");
        Obj("houseSpot", houses.transform, new Vector3(110f, 0f, 80f));
        GameObject endArea = Obj("endArea");
        endArea.SetActive(false);
        // The route's far end is D's start at (100, 0, 100). The only house spot, at (110, 0, 80),
        // lies near it. The end area starts inactive.
        Add<BurningHousePointer>(d.gameObject, "endPointArea", endArea, "possibleBurningHousesParent", houses.transform);

        GameObject dummy = Obj("carDummy");
        dummy.transform.LookAt(Vector3.right);
        GameObject truck = Obj("truck");
        truck.transform.LookAt(Vector3.right);
        truck.AddComponent<FireTruckDriving>();
        GameObject passenger = Obj("passenger", truck.transform);
        Clips(passenger, "waiting", "falling", "waiting_custom");
        passenger.AddComponent<CharacterInBus>();
        // The camera above, at (50, 150, 49), looks down on (50, 0, 50), the middle of the 100 by
        // 100 route.
        Add<PathLogic>(Obj("pathLogic"), "pathsToStartAndFinish", paths, "randomBurningHouseEnabled", true, "carDummy", dummy,
            "car", truck.transform, "speed", 20f);
    }

    /// <summary>
    /// "bus": the bus driven along its waypoints by the iTween test, a passenger, the cubes MyBus finds, the rear mirror,
    /// a WASD truck, and the render effects: the bus camera's, the replacement shader and the render-texture camera.
    /// </summary>
    static void BuildBus()
    {
        // The camera looks down from 60 over the middle of the waypoints. It also renders with the
        // "Depth" replacement shader.
        GameObject busCamera = Cam("busCamera", new Vector3(20f, 60f, 9f), new Vector3(20f, 0f, 10f)).gameObject;
        busCamera.AddComponent<BusCamera>();
        Add<RenderWithShader>(busCamera, "shader", Shader.Find("Depth"));
        Obj("rttCamera").AddComponent<RTTCreator>();
        GameObject path = Obj("busPath");
        // Four waypoints make two turns: east 20, north 20, then east 20 again.
        Transform[] waypoints = Waypoints(path, Vector3.zero, new Vector3(20f, 0f, 0f), new Vector3(20f, 0f, 20f), new Vector3(40f, 0f, 20f));
        GameObject bus = Obj("bus");
        bus.transform.LookAt(Vector3.right);
        Add<MyBus>(bus, "paths", new List<GameObject> { path });
        bus.AddComponent<FPSComponent>();
        // iTweentest drives the bus through the same waypoint transforms over 6 seconds.
        Add<iTweentest>(bus, "path", waypoints, "time", 6f);
        GameObject passenger = Obj("passenger", bus.transform);
        Clips(passenger, "waiting", "falling", "waiting_custom");
        passenger.AddComponent<CharacterInBus>();
        Obj("Cube1");
        Obj("Cube2");
        // The mirror is Painted, so RearMirrorEffect finds a renderer with its own material.
        Painted(Obj("mirror", bus.transform, new Vector3(0f, 2f, 1f))).gameObject.AddComponent<RearMirrorEffect>();
        // The WASD truck starts 40 units along z, away from the bus path.
        Obj("player", null, new Vector3(0f, 0f, 40f)).AddComponent<PlayerController>();
    }

    /// <summary>"leantween": the LeanTween samples side by side, and a bird.</summary>
    static void BuildLeanTween()
    {
        Camera camera = Cam("camera", new Vector3(0f, 0f, -10f), Vector3.zero);
        // An orthographic size of 40 shows y from -40 to 40, so the objects placed at ±30 stay in
        // view.
        camera.orthographic = true;
        camera.orthographicSize = 40f;
        GameObject tester = Obj("tester", null, new Vector3(-30f, -30f, 0f));
        // Read as start, end control, start control, end, this leg runs from (-30, -30) to the
        // origin. Its controls pull it toward (-30, 0) and (0, -30), so it is a curve, unlike Leg.
        Add<TestLeanTween>(tester, "ltPath", TweenPath("testerPath", null, tester.transform.position, new Vector3(-30f, 0f, 0f),
            new Vector3(0f, -30f, 0f), new Vector3(0f, 0f, 0f)));

        // ZiggyLogic moves ziggyCar along a straight leg from the dummy's position up to (30, 30)
        // over 3 seconds.
        GameObject ziggyDummy = Obj("ziggyDummy", null, new Vector3(30f, -30f, 0f));
        Add<ZiggyLogic>(Obj("ziggy"), "carDummy", ziggyDummy, "car", Obj("ziggyCar").transform, "time", 3f,
            "pathToFollow", Leg("ziggyPath", null, ziggyDummy.transform.position, new Vector3(30f, 30f, 0f)));

        // The curve reaches 0.9 at the halfway time and 1 at the end.
        Add<CustomEaseExample>(Obj("easer"), "curve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 0.9f), new Keyframe(1f, 1f)));
        Box(Obj("spot", null, new Vector3(-20f, 20f, 0f)), 4f);

        GameObject bird = Obj("birdHolder", null, new Vector3(0f, 30f, 0f));
        Obj("bird", bird.transform);
        // GetChild(0) is the bird object made just above, the holder's only child.
        Add<BirdScript>(bird, "bird", bird.transform.GetChild(0).gameObject,
            "path", Leg("path", bird.transform, bird.transform.position, new Vector3(20f, 30f, 0f)).gameObject);
    }

    /// <summary>"firetest": three burning fires under the fire sliders, and the test script's fire button.</summary>
    static void BuildFireTest()
    {
        Cam("camera", new Vector3(0f, 2f, -10f), Vector3.zero).fieldOfView = 60f;
        GameObject fires = Obj("fires");
        for (int i = 0; i < 3; i++)
        {
            // The three fires sit 2 units apart at x 0, 2 and 4. Each has its own flames particle
            // system.
            GameObject fire = Obj("fire" + i, fires.transform, new Vector3(2f * i, 0f, 0f));
            Obj("flames", fire.transform).AddComponent<ParticleSystem>();
            Add<FFFire>(fire, "LifeTime", new Vector2(0.5f, 1f), "FireSize", new Vector2(0.5f, 1f), "EmissionRate", new Vector2(0.5f, 1f), "basicEmissionRate", 10f);
        }
        // A grow time of 0.01 seconds makes the fires reach full size almost at once.
        Add<IntroFireController>(fires, "fireGrowTime", 0.01f, "houseModel", Obj("house"));
        fires.AddComponent<FireTestScene>();

        GameObject platform = Obj("platform");
        Add<RoomToolHelper>(Obj("tools", platform.transform), "toolPlane", Obj("toolPlane").AddComponent<DPCommon.DPPlaneController>());
        // GetChild(0) is fire0, since children keep the order they were created in.
        Add<TestScript>(Obj("testScript"), "fire", fires.transform.GetChild(0).gameObject, "platform", platform.AddComponent<FireTruckPlatform>());
    }

    /// <summary>
    /// "setdressing": the three randomizer managers ticked, their sets, and one object of each kind to reroll; a prefab loader
    /// and a house with its wall and roof slots, each with the inspector button the editor draws for it.
    /// </summary>
    static void BuildSetDressing()
    {
        // All three managers are switched on. The set names below, walls, rocks and trees, are the
        // keys that RandomColor, RandomMesh and RandomPrefab use.
        Add<RandomColorManager>(Obj("colorManager"), "activate", true);
        Add<RandomMeshManager>(Obj("meshManager"), "activate", true);
        Add<RandomPrefabManager>(Obj("prefabManager"), "activate", true);
        Add<ColorSet>(Obj("wallColors"), "setName", "walls", "set", new List<Color> { Color.red, Color.green, Color.blue });
        Add<MeshSet>(Obj("rockMeshes"), "setName", "rocks", "set", new List<Mesh> { new Mesh { name = "rock0" }, new Mesh { name = "rock1" } });
        var trees = new List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            // name is declared inside the loop, so each prefab lambda captures its own value,
            // tree0 or tree1.
            string name = "tree" + i;
            trees.Add(EngineHost.BuildPrefab(() => Obj(name)));
        }
        Add<PrefabSet>(Obj("treePrefabs"), "setName", "trees", "set", trees);

        GameObject wall = Obj("wall");
        Painted(wall);
        Add<RandomColor>(wall, "colorbSet", "walls");
        GameObject rock = Obj("rock");
        rock.AddComponent<MeshFilter>();
        Add<RandomMesh>(rock, "meshSet", "rocks");
        Add<RandomPrefab>(Obj("tree", null, new Vector3(5f, 0f, 0f)), "prefabSet", "trees");

        // The loader places the lamp prefab at lampSpot, 5 units along -x. The inspector button
        // calls PlacePrefab on it.
        GameObject lamp = EngineHost.BuildPrefab(() => Obj("lamp"));
        var loader = Add<PrefabLoader>(Obj("prefabLoader"), "currentPrefab", lamp, "transformRef", Obj("lampSpot", null, new Vector3(-5f, 0f, 0f)).transform);
        Add<InspectorButton>(loader.gameObject, "target", loader, "method", "PlacePrefab");
        GameObject house = Obj("house", null, new Vector3(0f, 0f, 5f));
        // Two material slots, matching the two index entries below: wall at 0 and roof at 1. The
        // texture lists start empty, leaving only the registered RandomTextures as fallbacks.
        house.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
        var houseGeneric = Add<HouseGeneric>(house, "wallTextures", new List<Texture>(), "roofTextures", new List<Texture>(), "generalTextures", new List<Texture>(),
            "indexesSpec", new List<HouseGeneric.TextureTuple> { new HouseGeneric.TextureTuple { housePart = HouseGeneric.HousePart.wall, index = 0 },
                new HouseGeneric.TextureTuple { housePart = HouseGeneric.HousePart.roof, index = 1 } });
        Add<InspectorButton>(house, "target", houseGeneric, "method", "SetRandomTextures");
    }

    /// <summary>"roadtools": the path selector in manual mode with its menu, and the slowing-down debug button.</summary>
    static void BuildRoadTools()
    {
        Cam("camera", new Vector3(0f, 0f, -10f), Vector3.zero);
        // Both generators share the one block prefab, and each has no triggers.
        MapBlock block = EngineHost.BuildPrefab(() => Obj("block")).AddComponent<MapBlock>();
        GameObject paths = Obj("paths");
        for (int i = 1; i <= 2; i++)
        {
            GameObject path = Obj("path" + i, paths.transform);
            var generator = Add<MapBlockGenerator>(Obj("generator", path.transform), "triggers", new MapTrigger[0], "blockPrefabTable", new[] { block });
            Add<MapPath>(path, "generators", new[] { generator });
        }
        GameObject selector = Obj("pathSelector");
        Obj("pathMenu", selector.transform).AddComponent<PathSelectTestMenu>();
        // Manual selection is on and idFilter is empty. Both paths are found as children of paths.
        Add<MapPathSelector>(selector, "manualSelectionEnabled", true, "pathsParent", paths, "idFilter", new List<int>());

        Obj("roadEvents").AddComponent<RoadEventsManager>();
        // The button gets a box, a raycast receiver and a painted material before
        // SlowingDownController is added.
        GameObject button = Obj("slowingDown");
        Box(button, 2f);
        button.AddComponent<DPCommon.DPRaycastReceiver>();
        Painted(button);
        button.AddComponent<SlowingDownController>();
    }
}

/// <summary>Stands for the editor's inspector button of a component: an OnGUI button labelled with the method, which calls it.</summary>
public class InspectorButton : MonoBehaviour
{
    /// <summary>
    /// target and method are set by the scene builders, such as PlacePrefab and SetRandomTextures.
    /// </summary>
    public MonoBehaviour target;
    public string method;

    void OnGUI()
    {
        // The button is always drawn at the screen's top-left, 100 by 30. SendMessage reaches
        // every script on the target's GameObject that has a method of that name, not only target.
        if (GUI.Button(new Rect(0f, 0f, 100f, 30f), method))
            target.SendMessage(method);
    }
}
