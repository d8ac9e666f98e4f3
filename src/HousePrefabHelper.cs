using UnityEngine;

public class HousePrefabHelper : MonoBehaviour
{
    #region Singleton

    private static HousePrefabHelper instance;

    /// <summary>
    /// The singleton instance of the helper, attempts to find one in the scene if referenced but none exists.
    /// </summary>
    public static HousePrefabHelper Instance
    {
        get
        {
            // Unity's overloaded == also treats a destroyed helper as null, so the scene is
            // searched again after the held one is destroyed. The result stays null when none is
            // found.
            if (instance == null)
                TryInitialize();

            return instance;
        }
    }

    /// <summary>
    /// Try initializing the singleton instance.
    /// This will ensure there is only that single instance of the type running.
    /// </summary>
    private void Awake()
    {
        Initialize();
    }

    private void OnDestroy()
    {
        // Only the registered instance clears the field, so a destroyed duplicate does not
        // unregister the surviving helper.
        if (instance == this)
            instance = null;
    }
    /// <summary>
    /// Initializes the singleton and performs double-checks.
    /// </summary>
    public void Initialize()
    {
        // The Instance getter may already have stored this very object before Awake ran. That case
        // keeps it rather than destroying it.
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }

    /// <summary>
    /// Attempts to find the singleton instance of the type in the scene.
    /// </summary>
    private static void TryInitialize()
    {
        instance = FindObjectOfType<HousePrefabHelper>();
    }
    #endregion

    [SerializeField]
    private RoomGrid gridPrefab;
    public RoomGrid GridPrefab
    {
        get
        {
            return gridPrefab;
        }
    }
    [SerializeField]
    private HouseEntrance houseEntrancePrefab;
    public HouseEntrance HouseEntrancePrefab
    {
        get
        {
            return houseEntrancePrefab;
        }
    }

    [SerializeField]
    private GameObject outerWall;
    public GameObject OuterWall
    {
        get
        {
            return outerWall;
        }
    }

    [SerializeField]
    private FireFighterAnimal[] animalPrefabs;
    /// <summary>
    /// The serialized array itself is returned, so changes to its elements affect every caller.
    /// </summary>
    public FireFighterAnimal[] AnimalPrefabs
    {
        get
        {
            return animalPrefabs;
        }
    }

    [SerializeField]
    private RoomBlock[] blockPrefabs;
    public RoomBlock[] BlockPrefabs
    {
        get
        {
            return blockPrefabs;
        }
    }

    [SerializeField]
    private RoomObstacle[] obstaclePrefabs;
    public RoomObstacle[] ObstaclePrefabs
    {
        get
        {
            return obstaclePrefabs;
        }
    }

    [SerializeField]
    private RoomEntrance[] entrancePrefabs;
    public RoomEntrance[] EntrancePrefabs
    {
        get
        {
            return entrancePrefabs;
        }
    }

    [SerializeField]
    private RoomExit[] exitPrefabs;
    public RoomExit[] ExitPrefabs
    {
        get
        {
            return exitPrefabs;
        }
    }

    [SerializeField]
    private RoomObstacle ladderObstalce;
    public RoomObstacle LadderObstalce
    {
        get
        {
            return ladderObstalce;
        }
    }

    [SerializeField]
    private WallGrid[] wallGridPrefabs;
    public WallGrid[] WallGridPrefabs
    {
        get
        {
            return wallGridPrefabs;
        }
    }

    [SerializeField]
    private RoomFloorObject[] floorObjectPrefabs;
    public RoomFloorObject[] FloorObjectPrefabs
    {
        get
        {
            return floorObjectPrefabs;
        }
    }

}
