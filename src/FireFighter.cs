/*
 * Makes the rescue character act in the room. It creates a FireFighterRoomBehavior and a
 * FireFighterPathHelper in InitializeFireFighter and passes most actions on to them, so that
 * method must run before any of them. Animator events reach public no-argument methods here by
 * name through reflection, and each one plays a sound from the character's sound dictionary or
 * acts on the obstacle in nextGrid. The static FireFighterInRoom is set when the character is
 * chosen, and rescued animals read it to know which way to turn.
 */
using System;
using System.Reflection;
using UnityEngine;

public class FireFighter : RoomCharacter, AnimatorEventReceiver, WaterInteractive
{
	private FFThinkingBubble thinkingBubble;
	private FFExtinguisher extinguisher;
	
	public int Id;
	
	[HideInInspector]
	public RoomToolHelper ToolHelper;
	
	[SerializeField]
	private Transform handPosition;

	[HideInInspector]
	public RoomGrid nextGrid;
	
	private RoomGridManager gridManager;
	private FireFighterPathHelper pathHelper;
	private FireFighterRoomBehavior roomBehavior;
	private SoundDictionaryContainer dictionaryContainer;
	
	private System.Action EnterBuildingDelegate = () => {};
	
	[SerializeField]
	private FireFighterAnimationEventsReceiver fireFighterAnimationEventsReceiver;
	
	void WaterInteractive.OnWaterInteractiveCollisionStart()
	{
		AnimationHelper.PlayWaterAnimation();
	}
	
	void WaterInteractive.OnWaterInteractiveCollisionEnd()
	{
		AnimationHelper.PlayIdleAnimation();
	}
	
	void AnimatorEventReceiver.OnAnimationEvent (string eventName)
	{
		// GetMethod with only a name finds public methods only, so private handlers such as
		// OnWalkFinish can't be reached this way. Invoke passes no arguments, so the matching
		// method must take none.
		var method = GetType().GetMethod(eventName);
		if( method != null)
		{
			method.Invoke(this, null);
		}
	}
	
	/// <summary>
	/// Set only in FireFighterChosen. FireFighterAnimal.GetUp turns the animal toward this
	/// character's position.
	/// </summary>
	public static FireFighter FireFighterInRoom { get; private set; }
	
	/// <summary>
	/// Looks up the bubble on first use and keeps it. While none is found, each access searches
	/// again, logs an error and returns null.
	/// </summary>
	public FFThinkingBubble ThinkingBubble
	{
		get
		{
			if(thinkingBubble == null)
			{
				thinkingBubble = GetComponentInChildren<FFThinkingBubble>();
				if(thinkingBubble == null)
				{
					Debug.LogError("FireFighter: no thinking bubble found!");
				}
			}
			return thinkingBubble;
		}
	}
	
	public FFExtinguisher Extinguisher
	{
		get
		{
			if(extinguisher == null)
			{
				extinguisher = GetComponentInChildren<FFExtinguisher>();
				if(extinguisher == null)
				{
					Debug.LogError("FireFighter: no extinguisher found!");
				}
			}
			return extinguisher;
		}
	}
	
	public FireFighterAnimationHelper AnimationHelper
	{
		get;
		private set;
	}

	public Transform HandPosition
	{
		get
		{
			return handPosition;
		}
	}
	
	/// <summary>
	/// Start sets dictionaryContainer, so calls made before Start, or on a character with no
	/// container, get an empty string.
	/// </summary>
	public string GetSoundsDictionaryID()
	{
		if(dictionaryContainer == null)
		{
			return string.Empty;
		}
		
		return dictionaryContainer.GetDictionaryID();
	}
	
	private void Awake()
	{
		// Set here rather than in Start so that water callbacks and BeHug can use it right away.
		AnimationHelper = GetComponentInChildren<FireFighterAnimationHelper>();
		head.Initialize();
	}

	private void Start()
	{
		dictionaryContainer = GetComponentInChildren<SoundDictionaryContainer>();
	}
	
	/// <summary>
	/// Stores the callback that FireFighterChosen runs later. FireFighterChosen is what
	/// AskForAxeToBreakDoor passes to the room behavior.
	/// </summary>
	public void InitializeAtHouseEntrance(System.Action completeDelegate)
	{
		EnterBuildingDelegate = completeDelegate;
		InitializeFireFighter();
	}
	
	public void AskForAxeToBreakDoor(HouseEntrance entrance)
	{
		roomBehavior.AskForAxeToBreakDoor(entrance, FireFighterChosen);
	}
	
	public void RunIntoHouse()
	{
		roomBehavior.RunIntoHouse();
	}
	
	public void CancalAskForTool()
	{
		roomBehavior.CancalAskForHelp();
	}

	public void InitializeFireFighter()
	{
		roomBehavior = new FireFighterRoomBehavior(this);
		pathHelper = new FireFighterPathHelper(this);
	}
	
	/// <summary>
	/// EnterBuildingDelegate is called with no null check, so a null passed to
	/// InitializeAtHouseEntrance makes this throw.
	/// </summary>
	private void FireFighterChosen()
	{
		FireFighterInRoom = this;
		EnterBuildingDelegate();
	}
	
	public void StartPathFinding(RoomGridManager gridManager, bool lastRoom, System.Action completeDelegate)
	{
		// Kept so that SaveAnimal can give the same grid manager to the animal.
		this.gridManager = gridManager;
		roomBehavior.SetRoomGridManager(gridManager);
		pathHelper.StartPathFinding(gridManager, lastRoom, completeDelegate);
	}
	
	public void WalkToNextGrid()
	{
		pathHelper.WalkToNextGrid();
	}
	
	public void WalkToWindow(System.Action completeDelegate)
	{
		pathHelper.WalkToWindow(completeDelegate);
	}
	
	public void PutTo(Transform targetPoint)
	{
		roomBehavior.PutTo(targetPoint);
	}

	public void WalkTo(Vector3 targetPosition, Vector3? finishRotation, System.Action completeDelegate = null, AnimalMoveType type = AnimalMoveType.Walk)
	{
		roomBehavior.WalkTo(targetPosition, finishRotation, completeDelegate, type);
	}
	
	private void OnBehaviorEvent(string eventName)
	{
		roomBehavior.CallFunction(eventName);
	}
	
	private void OnWalkFinish()
	{
		roomBehavior.OnWalkFinish();
	}
	
	private void OnRotateFinish()
	{
		roomBehavior.OnRotateFinish();
	}
	
	private void OnWalkToFinish()
	{
		roomBehavior.OnWalkToFinish();
	}
	
	public bool TryGiveTool(RoomTool tool, System.Action useToolDelegate = null)
	{
		return roomBehavior.TryGiveTool(tool, useToolDelegate);
	}
	
	private void OnAnimalGetTool()
	{
		roomBehavior.OnAnimalGetTool();
	}
	
	public void SaveAnimal(FireFighterAnimal animal)
	{
		// The animal calls FindPathToNextRoom after it is dropped on the truck platform, moves to
		// BeHugPosition, and calls BeHug when its hug starts.
		animal.SavedByFireFighter(gridManager, pathHelper.FindPathToNextRoom, AnimationHelper.BeHugPosition, BeHug);
	}
	
	private void BeHug()
	{
		// Zero cross-fade with forcePlay, so the hug pose starts at once even if BeHug is already
		// playing.
		AnimationHelper.Play("BeHug", 0, true);
		roomBehavior.OnHugReceived();
	}
	
	public void OnSweepingAxe()
	{
		// Hides the obstacle in nextGrid and plays the axe sound, then plays the tool's particles
		// at that same grid.
		OnUsingAxeWithDelay();
		PlayParticle();
	}
	
	private void OnUsingAxeWithDelay()
	{
		if(nextGrid != null)
		{
			// Expects every nextGrid that is set to have an Obstacle.
			nextGrid.Obstacle.TryHideModel();
		}
		
		SoundManager.PlayOneShot("GetAxe", GetSoundsDictionaryID());
	}
	
	public void OnSweepingAxeAtEntrance()
	{
		SoundManager.PlayOneShot("GetShovel", GetSoundsDictionaryID());
	}
		
	public void OnStepping()
	{
		SoundManager.PlayOneShot("Run", GetSoundsDictionaryID());
	}
	
	public void OnWalking()
	{
		SoundManager.PlayOneShot("Run", GetSoundsDictionaryID());
	}
	
	public void OnClimbingLadder()
	{
		SoundManager.PlayOneShot("ClimbLadder", GetSoundsDictionaryID());
	}
	
	public void OnClimbingStairs()
	{
		SoundManager.PlayOneShot("ClimbStair", GetSoundsDictionaryID());
	}
	
	public void OnSweepingShovel()
	{
		OnUsingShovelWithDelay();
	}

	private void OnUsingShovelWithDelay()
	{
		if(nextGrid != null)
		{
			nextGrid.Obstacle.TryHideModel();
		}
		
		SoundManager.PlayOneShot("GetShovel", GetSoundsDictionaryID());
	}
	
	public void OnPutLadder()
	{
		roomBehavior.PutLadder();
	}
	
	public void PlayParticle()
	{
		var tool = roomBehavior.GetCurrentTool();
		
		// Plays only when a tool is held and there is a target grid.
		if(tool != null && nextGrid != null)
		{
			tool.PlayUsingToolParticles(nextGrid.transform);
		}
	}
	
	public void PlayAskForToolSound()
	{
		// Plays the request sound about 40% of the time.
		if(UnityEngine.Random.Range(0f,1f) < 0.4f)
		{
			SoundManager.Play("AskForTool", GetSoundsDictionaryID());
		}
	}
	
	public void OnRemoveObstacleFinish()
	{
		roomBehavior.OnRemoveObstacleFinish();
	}
}
