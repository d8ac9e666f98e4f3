using UnityEngine;

/// <summary>
/// Owns one room: loads its grid, guarantees a fire, and drives the firefighter from entrance to
/// exit.
/// </summary>
public class RoomScene : MonoBehaviour 
{
    /// 
    /// Exit type, usually set by RoomGridManager from "LoadRoomData" or something else
    /// 
    /// The type of the exit.
    public ExitType RoomExitType
    {
        get { return exitType; }
    }
    private ExitType exitType;

    /// 
    /// The platform should stand on
    /// 
    /// The platform position.
    public Vector3 PlatformPosition
    {
        get { return platformPosition.position; }
    }

    [SerializeField]
    private Transform platformPosition;

    [SerializeField]
    private TextMesh debugText;

    private bool lastRoom;

    private RoomGridManager gridManager;
    /// 
    /// return current grid manager
    /// 
    /// The grid manager.
    public RoomGridManager GridManager
    {
        get { return gridManager; }
    }

    private RoomGeneralEffectController effectController;


    /// 
    /// Initialize the specified with roomId and last room indicator, the default value is false, 
    /// while reserving such properties to help set up animal as final room.
    /// 
    /// Room identifier.
    /// If set to true last room.
    public void Initialize(int roomId, bool lastRoom = false)
    {
        this.lastRoom = lastRoom;

        effectController = GetComponentInChildren<RoomGeneralEffectController>();

        gridManager = GetComponentInChildren<RoomGridManager>();

        exitType = gridManager.LoadRoomData(roomId, lastRoom);
        // Runs after the room loads so fire generators from the model exist. Fire strength 1.0 on
        // one random generator ensures at least one fire when any generator exists.
        MakeSureThereIsFire();
        IitializeRoomNameLabel(roomId);
    }

    private void IitializeRoomNameLabel(int roomId)
    {
        if (debugText != null)
        {
            // The name label is kept only in test mode.
            if (!GameScene.IsTestMode)
                Destroy(debugText.gameObject);
            else
                debugText.text = RoomHelper.GetNameById(roomId);
        }
    }

    private void MakeSureThereIsFire()
    {
        RoomFireGenerator[] fires = GetComponentsInChildren<RoomFireGenerator>();
        if(fires.Length > 0 )
            fires[Random.Range(0, fires.Length)].TryGenerateFire(1.0f);
    }

    /// <summary>
    /// Default no-op so SceneEnd can call it before StartRoomScene sets a handler; passing null
    /// replaces it.
    /// </summary>
    private System.Action RoomSceneDelegate = delegate {
        //NOTHING
    };

    #region RoomScene progress control

    private void SceneEnd()
    {
        FireFighter.FireFighterInRoom.AnimationHelper.PlayIdleAnimation();
        if (RoomSceneDelegate != null)
            RoomSceneDelegate();
    }

    /// 
    /// This is used when game fail notification arrives
    /// 
    public void RemoveAllFires()
    {
        var fires = GetComponentsInChildren<RoomFire>();
        foreach (var fire in fires)
            Destroy(fire.gameObject);
        //stop particles
        Destroy(effectController.gameObject);
    }

    /// 
    /// Prepares the room scene, all room setup is done here, including: start effect, and resume fire effect
    /// 
    public void PrepareRoomScene()
    {
        StartRoomEffect();
        ResumeFire();
    }

    /// 
    /// Starts the room scene, firefighter start to move, fire start to spread.
    /// 
    /// Complete delegate, will be called when the room scene ended, 
    /// you can pass your own handler to get notified when room scene end
    public void StartRoomScene(System.Action completeDelegate = null)
    {
        // Replaces any earlier handler; only the latest caller is notified.
        RoomSceneDelegate = completeDelegate;

        // Pathfinding starts only once the entrance animation has finished, through its callback.
        FireFighterEnter();
        EnableFireSpread();
        ObstacleInteract();
    }
    
    private void FireFighterEnter()
    {
        gridManager.Entrance.FireFighterEnter(StartFindPath);
    }

    private void EnableFireSpread()
    {
        //enable all fire sources spread
        var combustibles = GetComponentsInChildren<CombustibleObject>();
        foreach (var combustible in combustibles)
        {
            combustible.allowSpread = true;
            // Only combustibles that are RoomFire are registered with the effect controller.
            RoomFire fire = combustible as RoomFire;
            if (fire != null)
                this.effectController.AddFire(fire);
        }
        //enable all object change their textures
        var changeTextures = GetComponentsInChildren<ChangeTextureObject>();
        foreach (var changeTexture in changeTextures)
        {
            changeTexture.allowSpread = true;
        }
    }

    private void StartRoomEffect()
    {
        Material wallSharedMat = gridManager.GetWallSharedMaterial();
        Material floorSharedMat = gridManager.GetFloorSharedMaterial();

        effectController.Initialize(wallSharedMat, floorSharedMat);
    }

    private void ObstacleInteract()
    {
        gridManager.ObstacleInteract();
    }

    private void StartFindPath()
    {
		FireFighter.FireFighterInRoom.StartPathFinding(gridManager, lastRoom, OnFightersReachExit );
    }

    /// 
    /// called when firefighter reach exit
    /// 
    private void OnFightersReachExit()
    {
        // The last room has no exit animation, so the scene ends as soon as the exit is reached.
        if(lastRoom)
            SceneEnd();
        else
            gridManager.Exit.FireFighterExit(SceneEnd);
    }
    #endregion

    public void PauseFire()
    {
        var fires = GetComponentsInChildren<RoomFire>();
        foreach (var fire in fires)
        {
            fire.PauseFire();
        }
    }
    public void ResumeFire()
    {
        var fires = GetComponentsInChildren<RoomFire>();
        foreach (var fire in fires)
        {
            fire.ResumeFire();
        }
    }
}
