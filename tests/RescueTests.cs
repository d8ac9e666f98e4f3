/*
 * Drives the house and the room tester scenes through TestGame scripts and EngineHost lookups, and
 * checks how the platform travels, how paths are found, how tools are handled, how fire behaves
 * and how animals are saved. StartRescue builds the house with a logging NextStep placed after
 * SaveAnimalStep, then readies firefighter 1. PlayUntil answers each thinking bubble with a tool
 * from ToolFor and drags a ready animal, looping until a condition holds. Every wait is a bounded
 * loop, so a stuck scene ends in a failed assertion rather than a hang. PlayUntil dereferences
 * FireFighter.FireFighterInRoom, so that must be set before it runs.
 */
using System.Collections.Generic;
using System.Linq;
using DPCommon;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The room rescue (job 15) through the house and room tester scenes, and the rules it rests on.</summary>
public class RescueTests
{
    /// <summary>
    /// Maps the sprite name of the firefighter's bubble to the scene name of the tool that answers
    /// it. A bubble that is not listed, such as "wrong", gets no tool from PlayUntil. The tool test
    /// strips "Tool" from a value here to compare it with the ToolHelper's tool type name.
    /// </summary>
    static readonly Dictionary<string, string> ToolFor = new Dictionary<string, string>
    {
        { "water", "WaterTool" }, { "axe", "AxeTool" }, { "shovel", "ShovelTool" }, { "ladder", "LadderTool" }
    };

    /// <summary>Stands for the step after the rescue: notes that it started.</summary>
    class NextStep : HouseLevelStep
    {
        /// <summary>
        /// Shared with the test, which reads it after play; StartStep appends one entry per start.
        /// </summary>
        public List<string> log;

        /// <summary>
        /// Logs the roomList count, so the first test's expected "next:3" means three rooms were
        /// handed on.
        /// </summary>
        protected override void StartStep()
        {
            log.Add("next:" + roomList.Count);
        }
    }

    /// <summary>
    /// Advances game time through the TestGame "wait" command rather than real time.
    /// </summary>
    static void Wait(float seconds)
    {
        TestGame.Play("wait " + seconds);
    }

    /// <summary>
    /// A null result means no sprite is on the bubble, which the tests read as nothing being asked.
    /// </summary>
    static string Asked(FireFighter fireFighter)
    {
        Sprite sprite = fireFighter.ThinkingBubble.GetComponent<SpriteRenderer>().sprite;
        return sprite != null ? sprite.name : null;
    }

    /// <summary>
    /// Reads the first Animator found on the character or its children; "HoldOutHand" marks an
    /// animal that is ready to be dragged.
    /// </summary>
    static string State(Component character)
    {
        return EngineHost.AnimatorState(character.GetComponentInChildren<Animator>());
    }

    /// <summary>The house from its rescue step on, as the entrance leaves it: firefighter 1 chosen and in the house.</summary>
    static FireTruckPlatform StartRescue(List<string> log)
    {
        // Setting the level's "steps" field to SaveAnimalStep followed by NextStep makes the end
        // of the rescue visible through log.
        TestGame.Build(() =>
        {
            Scenes.BuildHouse();
            var next = new GameObject("Next").AddComponent<NextStep>();
            next.log = log;
            Scenes.Set(Object.FindObjectOfType<HouseLevel>(), "steps", new HouseLevelStep[] { Object.FindObjectOfType<SaveAnimalStep>(), next });
        });
        var platform = Object.FindObjectOfType<FireTruckPlatform>();
        FireFighter fireFighter = EngineHost.Find("FireFighter1").GetComponent<FireFighter>();
        fireFighter.transform.parent = null;
        fireFighter.ToolHelper = platform.ToolHelper;
        fireFighter.InitializeFireFighter();
        fireFighter.SendMessage("FireFighterChosen");
        // Waits up to 30 × 0.1 s for the main camera to be parented to the platform, then returns
        // either way and leaves the callers' assertions to catch a failure.
        for (int i = 0; i < 30 && Camera.main.transform.parent != platform.transform; i++)
            Wait(0.1f);
        return platform;
    }

    /// <summary>
    /// Treats positions within 0.02 units as equal, to absorb small float differences after
    /// movement.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b)
    {
        return Vector3.Distance(a, b) < 0.02f;
    }

    /// <summary>
    /// Plays as a player would until done: gives each tool the firefighter asks for and, once he stands
    /// at his window, drags the animal that holds out its hand onto the platform.
    /// </summary>
    static void PlayUntil(System.Func<bool> done)
    {
        FireFighter fireFighter = FireFighter.FireFighterInRoom;
        // Runs at most 240 rounds of half a second, about 120 s of game time, and checks done
        // before each round.
        for (int i = 0; i < 240 && !done(); i++)
        {
            // The ?? "" guard matters because Dictionary.TryGetValue throws on a null key, and
            // Asked returns null while no bubble shows.
            if (ToolFor.TryGetValue(Asked(fireFighter) ?? "", out string tool))
                TestGame.Play("drag " + tool + " " + fireFighter.name);
            // The animal is only dragged once the cell the firefighter is heading for is his
            // window cell and he has actually reached its position.
            RoomGrid at = fireFighter.nextGrid;
            // Only an animal that still has DPDrag and is in HoldOutHand qualifies; a saved animal
            // loses DPDrag, so it is never dragged twice.
            FireFighterAnimal animal = Object.FindObjectsOfType<FireFighterAnimal>().FirstOrDefault(a => a.GetComponent<DPDrag>() != null && State(a) == "HoldOutHand");
            if (animal != null && at.Index == animal.GetComponentInParent<RoomGridManager>().GetWindowsGridForFirefigther() && Near(fireFighter.transform.position, at.GridPosition))
                TestGame.Play("drag " + animal.name + " Platform");
            Wait(0.5f);
        }
    }

    [Fact]
    public void TheCrankTakesThePlatformToEachRoomWhereTheFirefighterSavesTheAnimalThenTheStepEnds()
    {
        var log = new List<string>();
        // Works room by room up the house, checking on each pass that the platform arrives, the
        // fire is out and the animal is saved.
        FireTruckPlatform platform = StartRescue(log);
        Collider crank = EngineHost.Find("PlatformHandle").GetComponent<Collider>();
        // Sorted by platform height, lowest first, which the test takes to be the order in which
        // the crank visits the rooms.
        RoomScene[] rooms = Object.FindObjectsOfType<RoomScene>().OrderBy(r => r.PlatformPosition.y).ToArray();
        for (int room = 0; room < rooms.Length; room++)
        {
            // The crank's collider is enabled again once the platform may move, so play continues
            // until then.
            PlayUntil(() => crank.enabled);
            // Three turns cover one room, since the next test shows each turn moves the platform a
            // third of the way.
            TestGame.Play("turn PlatformHandle 3", "wait 2");
            Assert.True(Near(rooms[room].PlatformPosition, platform.transform.position));
            // From the second room on, the room just left must hold no RoomFire at all.
            if (room > 0)
                Assert.Empty(rooms[room - 1].GetComponentsInChildren<RoomFire>());
            else
            {
                // The cannon, aimed by the finger held on a fire, puts it out.
                Vector3 cannon = EngineHost.Find("Cannon").transform.position;
                // Picks the burning fire nearest the cannon and renames it "Target" so the drag
                // command can find it by name.
                RoomFire fire = rooms[0].GetComponentsInChildren<RoomFire>().Where(f => f.Burning).OrderBy(f => Vector3.Distance(f.transform.position, cannon)).First();
                fire.name = "Target";
                TestGame.Play("drag Cannon Target 4");
                Assert.True(fire.Extingueshed);
            }
            // The save counts as over once this animal's DPDrag component is removed.
            FireFighterAnimal animal = rooms[room].GridManager.GetAnimalToSave();
            PlayUntil(() => animal.GetComponent<DPDrag>() == null);
            // A saved animal sits under an AnimalStand, and the platform gains one animal per
            // room, so it holds 2 after the second room.
            Assert.StartsWith("AnimalStand", animal.transform.parent.name);
            Assert.Equal(room + 1, platform.GetComponentsInChildren<FireFighterAnimal>().Length);
        }
        // After the last room the house moves on to NextStep, which must log exactly once.
        PlayUntil(() => log.Count > 0);
        Assert.Equal(new[] { "next:3" }, log);
    }

    [Fact]
    public void TheCrankMovesThePlatformAThirdOfTheWayATurnAndFinishesByItselfPastThreeQuarters()
    {
        FireTruckPlatform platform = StartRescue(new List<string>());
        Vector3 start = platform.transform.position;
        // Records where the firefighter stands before any room is reached, so the test can tell
        // when he steps off.
        Vector3 firefighterOutside = FireFighter.FireFighterInRoom.transform.position;
        // The crank takes no turns in the first second, while the camera zooms out.
        TestGame.Play("turn PlatformHandle 0.5");
        Wait(1f);
        // Turns made during the zoom are ignored, so the platform is still at its start.
        Assert.True(Near(start, platform.transform.position));

        TestGame.Play("turn PlatformHandle 1");
        Wait(1.5f);
        RoomScene first = Object.FindObjectsOfType<RoomScene>().OrderBy(r => r.PlatformPosition.y).First();
        // The fraction is the rise so far divided by the rise to the first room. For example, with
        // a start y of 0 and a room at y 6, one turn should reach y 2, which is 1/3, compared to
        // one decimal place.
        Assert.Equal(1f / 3f, (platform.transform.position.y - start.y) / (first.PlatformPosition.y - start.y), 1);
        // Midway between rooms the firefighter stays where he was.
        Assert.Equal(firefighterOutside, FireFighter.FireFighterInRoom.transform.position);

        // Another 1.5 turns makes 2.5 of 3, past three quarters (2.25), so the platform finishes
        // the rest by itself within the wait.
        TestGame.Play("turn PlatformHandle 1.5");
        Wait(2f);
        Assert.True(Near(first.PlatformPosition, platform.transform.position));
        Assert.NotEqual(firefighterOutside, FireFighter.FireFighterInRoom.transform.position);
        // On arrival the crank's collider is disabled, so the extra turn that follows leaves the
        // platform where it is.
        Assert.False(EngineHost.Find("PlatformHandle").GetComponent<Collider>().enabled);
        TestGame.Play("turn PlatformHandle 1", "wait 1");
        Assert.True(Near(first.PlatformPosition, platform.transform.position));
    }

    [Fact]
    public void PathsAvoidObstaclesWhileAnotherWayExistsAndNeverEnterEmptyOrBlockCells()
    {
        // Uses the room tester scene, which supplies a RoomGridManager to edit.
        TestGame.Load("roomtester");
        Wait(0.1f);
        RoomGridManager grid = Object.FindObjectOfType<RoomGridManager>();
        // Sets a 5 by 4 block of cells to Path, so only the cell types changed below shape the
        // route.
        for (int m = 0; m < 5; m++)
            for (int n = 0; n < 4; n++)
                grid.GetGrid(new GridIndex(m, n)).type = GridType.Path;
        GridIndex start = new GridIndex(0, 0), target = new GridIndex(4, 0), obstacle = new GridIndex(2, 0);
        grid.GetGrid(obstacle).type = GridType.Obstacle;
        // Builds a new PathFindingHelper on each call, so the route reflects the cell types as
        // they stand at that moment.
        System.Func<List<GridIndex>> path = () => new PathFindingHelper(grid).GetPath(start, target).ToList();

        List<GridIndex> around = path();
        Assert.True(around.First() == start && around.Last() == target);
        // Each step must move to a listed neighbour of the previous cell.
        for (int i = 1; i < around.Count; i++)
            Assert.Contains(grid.GetGrid(around[i - 1]).Neighbors, c => c.Index == around[i]);
        Assert.DoesNotContain(around, c => c == obstacle);
        // The straight route from (0,0) to (4,0) is 5 cells, and going round the obstacle at (2,0)
        // through row 1 adds 2, for example (0,0),(1,0),(1,1),(2,1),(3,1),(3,0),(4,0). A start
        // equal to its target gives a route of that cell alone.
        Assert.Equal(7, around.Count);
        Assert.Equal(new[] { start }, new PathFindingHelper(grid).GetPath(start, new GridIndex(0, 0)));
        GridIndex unset = null;
        // Checks that GridIndex's == and != accept null on either side.
        Assert.True(unset == null && start != null && !(start == null) && !(unset != null));

        // Column 2 becomes Block at rows 1 and 3 and Empty at row 2, so the only way across is
        // through the obstacle, giving the straight 5-cell route.
        for (int n = 1; n < 4; n++)
            grid.GetGrid(new GridIndex(2, n)).type = n == 2 ? GridType.Empty : GridType.Block;
        List<GridIndex> through = path();
        Assert.Equal(5, through.Count);
        Assert.Contains(through, c => c == obstacle);

        // Once the obstacle is Empty as well, column 2 has no cell that can be entered, and the
        // route is empty.
        grid.GetGrid(obstacle).type = GridType.Empty;
        Assert.Empty(path());
    }

    [Fact]
    public void AWrongToolShowsTheWrongBubbleAndFliesBackWhileTheRightOneRemovesTheObstacle()
    {
        TestGame.Load("roomtester");
        FireFighter fireFighter = Object.FindObjectOfType<FireFighter>();
        // Waits up to 40 × 0.5 s for the firefighter to ask for a tool.
        for (int i = 0; i < 40 && Asked(fireFighter) == null; i++)
            Wait(0.5f);
        string asked = Asked(fireFighter);
        RoomGrid cell = fireFighter.nextGrid;
        Assert.Equal(GridType.Obstacle, cell.type);
        // For example, "axe" maps to "AxeTool", which must equal the ToolHelper's type "Axe" for
        // the obstacle type of the cell ahead.
        Assert.Equal(ToolFor[asked].Replace("Tool", ""), fireFighter.ToolHelper.GetToolTypeByObstacleType(cell.GetObstacleType()).ToString());

        // Picks any tool other than the one asked for.
        string wrong = ToolFor.Values.First(t => t != ToolFor[asked]);
        TestGame.Play("drag " + wrong + " FireFighter1", "wait 1");
        Assert.Equal("wrong", Asked(fireFighter));
        // A rejected tool returns to local position zero under its parent.
        Assert.Equal(Vector3.zero, EngineHost.Find(wrong).transform.localPosition);
        // Dropping the right tool on the platform instead of the firefighter also sends it home
        // and leaves the target cell unchanged.
        TestGame.Play("drag " + ToolFor[asked] + " Platform", "wait 1");
        Assert.Equal(Vector3.zero, EngineHost.Find(ToolFor[asked]).transform.localPosition);
        Assert.Same(cell, fireFighter.nextGrid);

        // The right tool clears the bubble at once, and the firefighter then works until his next
        // cell changes, for up to 15 s.
        TestGame.Play("drag " + ToolFor[asked] + " FireFighter1");
        Assert.Null(Asked(fireFighter));
        for (int i = 0; i < 30 && fireFighter.nextGrid == cell; i++)
            Wait(0.5f);
        Assert.Equal(GridType.Path, cell.type);
        Assert.NotSame(cell, fireFighter.nextGrid);
        // With the obstacle gone, the cell is Path and the tool's model is hidden.
        Assert.False(EngineHost.Find(ToolFor[asked]).GetComponent<RoomTool>().Model.gameObject.activeSelf);
    }

    [Fact]
    public void FireBurnsUpSpreadsToItsNeighboursAndGoesOutUnderWaterAsThePropsReact()
    {
        // Filled inside Build and used after it.
        RoomFire[] fires = null;
        Blackboard board = null;
        MovableObject box = null;
        WaterRotateObject wheel = null;
        // The two textures are only told apart by reference.
        Texture hit = new Texture2D(1, 1), dry = new Texture2D(1, 1);
        var chalk = new Material(Shader.Find("Board"));
        TestGame.Build(() =>
        {
            // Places fires at x 0, 2 and 6, each with a "Checker" child that has its own box, a
            // kinematic Rigidbody and a FireSpreadChecker. The assertions show that only the fire
            // at 2 catches from the fire at 0.
            fires = new[] { 0f, 2f, 6f }.Select(x =>
            {
                GameObject fire = new GameObject("Fire" + x);
                fire.transform.position = new Vector3(x, 0f, 0f);
                Scenes.Box(fire);
                GameObject checker = Scenes.Obj("Checker", fire.transform);
                Scenes.Box(checker, 2.5f, true);
                checker.AddComponent<Rigidbody>().isKinematic = true;
                checker.AddComponent<FireSpreadChecker>();
                return fire.AddComponent<RoomFire>();
            }).ToArray();
            board = Scenes.Add<Blackboard>(new GameObject("Board"), "material", chalk, "noHitTexture", dry, "hitTexture", hit);
            box = new GameObject("Box").AddComponent<MovableObject>();
            wheel = new GameObject("Wheel").AddComponent<WaterRotateObject>();
        });
        foreach (RoomFire fire in fires)
        {
            fire.Initialize();
            fire.allowSpread = true;
        }
        // After StartFire, fireValue climbs into 0.85–1.01 within 4 s and settles at about 1 by 8
        // s.
        fires[0].StartFire(0.75f);

        Wait(4f);
        Assert.InRange(fires[0].fireValue, 0.85f, 1.01f);
        Assert.True(fires[1].Burning);
        Assert.False(fires[2].Burning);
        Wait(4f);
        Assert.InRange(fires[0].fireValue, 0.99f, 1.01f);

        // The fire, board, box and wheel all take water through the same WaterInteractive calls,
        // started together here.
        var water = new WaterInteractive[] { fires[0], board, box, wheel };
        foreach (WaterInteractive w in water)
            w.OnWaterInteractiveCollisionStart();
        Wait(3f);
        Assert.True(fires[0].Extingueshed);
        Assert.False(fires[0].Burning);
        Assert.False(fires[0].GetComponent<Collider>().enabled);
        // While wet, the board shows the hit texture and the box is pushed past z 1.
        Assert.Same(hit, chalk.mainTexture);
        Assert.True(box.transform.position.z > 1f);
        // Water on the wheel's right side turns it back the other way, though it spins at full speed.
        System.Func<float> spin = () =>
        {
            float before = wheel.transform.eulerAngles.y;
            TestGame.Play("wait 0.01");
            return Mathf.DeltaAngle(before, wheel.transform.eulerAngles.y);
        };
        Assert.True(spin() > 0f);
        // Reads the private static OnWaterCollision delegate by reflection and calls it with a hit
        // at x 1, as water striking that side would.
        var hitAt = (WaterCollisionChecker.WaterCollisionPositionHandler)typeof(WaterCollisionChecker).GetField("OnWaterCollision", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        hitAt(new Vector3(1f, 0f, 0f));
        Wait(3f);
        Assert.True(spin() < 0f);
        // Ending the water puts the board back to its dry texture.
        foreach (WaterInteractive w in water)
            w.OnWaterInteractiveCollisionEnd();
        Wait(0.1f);
        Assert.Same(dry, chalk.mainTexture);

        // A neighbour burning at 0.95 does not relight the extinguished fire at x 0.
        fires[1].fireValue = 0.95f;
        Wait(1f);
        Assert.False(fires[0].Burning);
        Assert.True(fires[1].Burning);
    }

    [Fact]
    public void AnAnimalDroppedOffThePlatformFliesBackToTheWindowAndOnItIsSavedAndTheFirefighterLeaves()
    {
        TestGame.Load("roomtester");
        Wait(0.1f);
        FireFighterAnimal animal = Object.FindObjectOfType<FireFighterAnimal>();
        // Plays until the animal holds out its hand at its window.
        PlayUntil(() => State(animal) == "HoldOutHand");
        // Draggable from its window cell, it rises a little there.
        RoomGridManager grid = Object.FindObjectOfType<RoomGridManager>();
        Vector3 window = grid.GetGrid(grid.GetWindowsGridForAnimal()).GridPosition;
        Wait(1f);
        Assert.True(Near(window + new Vector3(0f, 0.3f, 0f), animal.transform.position));

        // Dropped anywhere but the platform, here on the firefighter, the animal returns to its
        // window cell and keeps its collider.
        TestGame.Play("drag " + animal.name + " FireFighter1", "wait 1");
        Assert.True(Near(window, animal.transform.position));
        Assert.True(animal.GetComponent<Collider>().enabled);

        // Dropped on the platform, the animal sits at the origin of AnimalStand1 and loses both
        // DPDrag and its collider.
        TestGame.Play("drag " + animal.name + " Platform", "wait 1");
        Assert.Equal("AnimalStand1", animal.transform.parent.name);
        Assert.True(Near(Vector3.zero, animal.transform.localPosition));
        Assert.True(animal.GetComponent<DPDrag>() == null);
        Assert.False(animal.GetComponent<Collider>().enabled);
        // The tester logs its done message within 15 s of the save.
        Wait(15f);
        Assert.Contains("RoomSceneTester: test done!", TestGame.Log);
    }
}
