/*
 * Runs a firefighter's moves and tool interactions inside a room. Timed and tweened steps name a
 * public method of this class and send it to the firefighter object as an OnBehaviorEvent message.
 * WalkTo inspects the next grid and either walks on, saves an animal, fights fire, or stops and
 * asks the player for a tool. Asking sets waitForTool, which gates TryGiveTool, head tracking of
 * dragged tools and cancelling; an accepted tool then runs the stored completion, usually removing
 * the obstacle and resuming the walk. A separate flow breaks the entrance door with an axe and
 * walks into the house.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireFighterRoomBehavior
{
	/// <summary>
	/// Tool accepted by TryGiveTool; it stays set through RemoveObstacle and is cleared by
	/// UseToolFinish.
	/// </summary>
	private RoomTool currentTool;

	/// <summary>
	/// Kept from WalkTo because the later steps run from tween callbacks that take no arguments.
	/// </summary>
	private Vector3 walkPosition;
	private Vector3? finishRotation;
	
	private ToolType requiredToolType = ToolType.None;
	/// <summary>
	/// True from AskForHelp until OnAnimalGetTool, CancalAskForHelp or UseToolFinish clears it.
	/// </summary>
	private bool waitForTool = false;

	private FireFighter fireFighter;
	private GameObject fireFighterModel;
	private RoomGridManager gridManager;
	private AnimalMoveType moveType;
	
	private HouseEntrance houseEntrance;
	private Vector3 rotateBackDir;
	
	private System.Action WalkToFinishDelegate = delegate{};
	private System.Action UseToolDelegate = delegate{};
	private System.Action GetToolFinishDelegate = delegate{};
	private System.Action EnterBuildingDelegate = delegate{};

	public FireFighterRoomBehavior(FireFighter fireFighter)
	{
		this.fireFighter = fireFighter;
		this.fireFighterModel = fireFighter.Model;
		ListenToRoomTools();
	}
	
	/// <summary>
	/// Subscribes once, at construction, to every draggable room tool so the head can follow a
	/// dragged tool while one is requested.
	/// </summary>
	private void ListenToRoomTools()
	{
		List<RoomTool> roomTools = fireFighter.ToolHelper.GetDraggableRoomTools();
		foreach (RoomTool tool in roomTools) 
		{
			tool.OnRoomToolDragStart += HandleOnRoomToolDragStart;
			tool.OnRoomToolDragStop += HandleOnRoomToolDragStop;
		}
	}
	
	void HandleOnRoomToolDragStart (RoomTool roomTool)
	{
		if(waitForTool)
		{
			fireFighter.Head.LookAt(roomTool.transform);
		}
	}
	
	/// <summary>
	/// Dropping a tool while waiting turns the head back to the camera; otherwise any look-at
	/// stops.
	/// </summary>
	void HandleOnRoomToolDragStop (RoomTool roomTool)
	{
		if(waitForTool)
		{
			fireFighter.Head.LookAt(Camera.main.transform);
		}
		else
		{
			fireFighter.Head.StopLookingAt();
		}

	}

	public void SetRoomGridManager(RoomGridManager gridManager)
	{
		this.gridManager = gridManager;
	}

	#region other methodss
	/// <summary>
	/// Type.GetMethod(string) finds only public members, so a name must belong to a public
	/// parameterless method; an empty name does nothing, and an unknown one makes GetMethod return
	/// null and the Invoke call throw.
	/// </summary>
	public void CallFunction(string functionName = "")
	{
		if(functionName == string.Empty)
		{
			return;
		}
		
		System.Type type = typeof(FireFighterRoomBehavior);
		type.GetMethod(functionName).Invoke(this, null);
	}
	
	/// <summary>
	/// Position goes on the root and rotation on the model, the same split the walk code uses.
	/// </summary>
	public void PutTo(Transform targetPoint)
	{
		fireFighter.transform.position = targetPoint.position;
		fireFighterModel.transform.rotation = targetPoint.rotation;
	}
	#endregion
	
	#region WalkWork
	/// <summary>
	/// Cancelling tweens on the root keeps an earlier move from completing in the middle of this
	/// one.
	/// </summary>
	public void WalkTo(Vector3 targetPosition, Vector3? finishRotation, System.Action completeDelegate = null, AnimalMoveType moveType = AnimalMoveType.Walk)
	{
		this.fireFighter.AnimationHelper.PlayMoveAnimation(moveType);
		this.WalkToFinishDelegate = completeDelegate;
		this.walkPosition = targetPosition;
		this.finishRotation = finishRotation;
		this.moveType = moveType;
		
		LeanTween.cancel(fireFighter.gameObject);
		OnRotateFinish();
	}
	
	/// <summary>
	/// The turn toward finishRotation happens only when the next grid is an exit; otherwise the
	/// completion runs at once.
	/// </summary>
	public void OnWalkToFinish()
	{
		ResetOrientation();
		if(finishRotation != null && fireFighter.nextGrid != null && fireFighter.nextGrid.IsExit)
		{
			RotateTowards(finishRotation.Value, "OnWalkToFinishAfterRotating", 0f);
		}
		else
		{
			OnWalkToFinishAfterRotating();
		}
	}
	
	public void OnWalkToFinishAfterRotating()
	{
		if(WalkToFinishDelegate != null)
		{
			WalkToFinishDelegate.Invoke();
		}
	}
	
	/// <summary>
	/// Uses the flattened direction from the root to the target. Under 5 degrees off, or with the
	/// target under 0.1 units away, the completion message is sent at once. Otherwise the model
	/// briefly faces dir so the target yaw can be read, is restored, and tweens to that yaw over
	/// angle / RotateSpeed seconds; 90 degrees at 180 per second takes 0.5 s.
	/// </summary>
	private void RotateTowards(Vector3 target, string completeFunction = "", float delay = 0)
	{
		Vector3 dir = target - fireFighter.transform.position;
		dir.y = 0;
		
		float angle = Vector3.Angle(dir, fireFighterModel.transform.forward);
		if(angle < 5 || dir.magnitude < 0.1f)
		{
			fireFighter.gameObject.SendMessage("OnBehaviorEvent", completeFunction);
			return;
		}
		
		Quaternion oldRotation = fireFighterModel.transform.rotation;
		fireFighterModel.transform.forward = dir;
		float finalAngleY = fireFighterModel.transform.eulerAngles.y;
		fireFighterModel.transform.rotation = oldRotation;
		
		float duration = angle / fireFighter.RotateSpeed;
		
		LeanTweenParams rotateParams = new LeanTweenParams();
		rotateParams.onComplete = "OnBehaviorEvent";
		rotateParams.onCompleteTarget = fireFighter.gameObject;
		rotateParams.onCompleteParams = completeFunction;
		rotateParams.delay = delay;
		
		LeanTween.rotateY(fireFighterModel, finalAngleY, duration, rotateParams.ToHash());
	}
	
	/// <summary>
	/// Called directly from WalkTo. An animal cell leads to SaveAnimal, a fire cell to
	/// TryToExtinguishFire, any other obstacle to asking for help after turning toward it, and a
	/// free cell to walking to walkPosition.
	/// </summary>
	public void OnRotateFinish()
	{
		RoomGrid nextGrid = fireFighter.nextGrid;
		if(nextGrid != null && nextGrid.type == GridType.Animal)
		{
			RotateTowards(nextGrid.transform.position, "SaveAnimal");
		}
		else if(nextGrid != null && nextGrid.type == GridType.Obstacle)
		{
			ObstacleType obstacleType = nextGrid.GetObstacleType();
			if(obstacleType == ObstacleType.Fire)
			{
				RotateTowards(nextGrid.transform.position, "TryToExtinguishFire");
			}
			else
			{
 				string wrongToolMethod = "AskForHelp";
				// A table or stone that has not appeared yet is shown now with a debris sound, and
				// BeSurprised asks for help 2.9 s later.
				if(obstacleType == ObstacleType.Table || obstacleType == ObstacleType.Stone)
				{
					RoomCeilingObstacle ceilingObstacle = (RoomCeilingObstacle)nextGrid.Obstacle;
					if(ceilingObstacle.HasAppeared == false)
					{
						ceilingObstacle.Appear();
						wrongToolMethod = "BeSurprised";

						SoundManager.Play("FallingDebris", fireFighter.GetSoundsDictionaryID());
					}
				}
				
				RotateTowards(nextGrid.transform.position, wrongToolMethod);
			}
		}
		else
		{
			Walk(walkPosition);
		}
	}
	
	/// <summary>
	/// Within 0.1 units the walk finishes at once. Otherwise the move takes distance / WalkSpeed,
	/// so 3 units at 1.5 per second take 2 s, and the model turns toward the walk direction in half
	/// that time with an overshooting ease.
	/// </summary>
	private void Walk(Vector3 position)
	{
		if(Vector3.Distance(fireFighterModel.transform.position, position) < 0.1f)
		{
			fireFighter.SendMessage("OnBehaviorEvent", "OnWalkFinish");
			return;
		}
		
		
		float time = Vector3.Distance(fireFighter.transform.position, position) / fireFighter.WalkSpeed;
		
		LeanTweenParams moveParams = new LeanTweenParams();
		moveParams.onComplete = "OnBehaviorEvent";
		moveParams.onCompleteParams = "OnWalkFinish";
		
		LeanTween.move(fireFighter.gameObject, position, time, moveParams.ToHash());
		
		Vector3 dir = position - fireFighter.transform.position;
		dir.y = 0;
		
		Quaternion oldRotation = fireFighterModel.transform.rotation;
		fireFighterModel.transform.forward = dir;
		float finalAngleY = fireFighterModel.transform.eulerAngles.y;
		fireFighterModel.transform.rotation = oldRotation;
		
		LeanTweenParams rotateParams = new LeanTweenParams();
		rotateParams.easeType = LeanTweenType.easeOutBack;
		
		LeanTween.rotateY(fireFighterModel, finalAngleY, time / 2, rotateParams.ToHash());
	}
	
	public void OnWalkFinish()
	{
		fireFighter.gameObject.SendMessage("OnBehaviorEvent", "OnWalkToFinish");
	}
	
	/// <summary>
	/// Zeroes the root's rotation while the model keeps its world rotation, because the model's
	/// rotation is saved first and restored after.
	/// </summary>
	private void ResetOrientation()
	{
		Quaternion oldRotation = fireFighterModel.transform.rotation;
		fireFighter.transform.rotation = Quaternion.identity;
		fireFighterModel.transform.rotation = oldRotation;
	}
	
	/// <summary>
	/// Paths of more than 4 points are tweened over time seconds with the root turned along the
	/// path; shorter ones finish at once. The model's local rotation is zeroed first so it faces
	/// along the root.
	/// </summary>
	private void WalkAlongPath(LeanTweenPath path, float time, System.Action completeDelegate)
	{
		WalkToFinishDelegate = completeDelegate;

		fireFighter.AnimationHelper.PlayMoveAnimation(AnimalMoveType.Walk);
		
		fireFighterModel.transform.localRotation = Quaternion.identity;
		
		if(path.vec3.Length > 4)
		{
			LeanTweenParams moveParams = new LeanTweenParams();
			moveParams.orientToPath = true;
			moveParams.onComplete = "OnWalkToFinish";
			
			LeanTween.move(fireFighter.gameObject, path.vec3, time, moveParams.ToHash());
		}
		else
		{
			OnWalkToFinish();
		}
	}
	#endregion
	#region work with tools
	/// <summary>
	/// The window grid is updated before the animal is handed to the firefighter.
	/// </summary>
	public void SaveAnimal()
	{
		fireFighter.AnimationHelper.PlayIdleAnimation();
		
		FireFighterAnimal animal = gridManager.GetAnimalToSave();
		gridManager.TryChangeWindowGrid();

		fireFighter.SaveAnimal(animal);
	}
	#region OutsideFlow
	/// <summary>
	/// After 2.7 s the window walk starts; this string and the WalkToWidnow method name must stay
	/// spelled alike, since the name is resolved at run time.
	/// </summary>
	public void OnHugReceived()
	{
		LeanTweenParams delayParams = new LeanTweenParams();
		delayParams.onComplete = "OnBehaviorEvent";
		delayParams.onCompleteTarget = fireFighter.gameObject;
		delayParams.onCompleteParams = "WalkToWidnow";
		LeanTween.delayedCall(2.7f, "OnBehaviorEvent", delayParams.ToHash());
	}
	
	public void WalkToWidnow()
	{
		fireFighter.AnimationHelper.PlayMoveAnimation(AnimalMoveType.Walk);
		fireFighter.WalkToWindow(OnWindowReached);
	}
	
	public void OnWindowReached()
	{
		fireFighter.AnimationHelper.Play("Idle");
		RotateToScreen();
	}
	#endregion
	public void BeSurprised()
	{
		fireFighter.AnimationHelper.Play("Surprised");
		LeanTweenParams delayParams = new LeanTweenParams();
		delayParams.onComplete = "OnBehaviorEvent";
		delayParams.onCompleteTarget = fireFighter.gameObject;
		delayParams.onCompleteParams = "AskForHelp";
		LeanTween.delayedCall(2.9f, "OnBehaviorEvent", delayParams.ToHash());
	}
	
	/// <summary>
	/// Public, parameterless overload that a sent name or BeSurprised can reach; it asks for the
	/// tool matching the next grid's obstacle and removes the obstacle once the tool is given.
	/// </summary>
	public void AskForHelp()
	{
		RoomGrid nextGrid = fireFighter.nextGrid;
		ObstacleType type = nextGrid.GetObstacleType();

		AskForHelp(type, RemoveObstacle);
	}
	
	/// <summary>
	/// Maps the obstacle to the required tool, requests it and shows it in the bubble;
	/// completeDelegate runs from OnAnimalGetTool once a tool is accepted.
	/// </summary>
	private void AskForHelp(ObstacleType type, System.Action completeDelegate = null)
	{
		fireFighter.AnimationHelper.Play("AskForTool");
		RotateToScreen();
			
		requiredToolType = fireFighter.ToolHelper.GetToolTypeByObstacleType(type);
		fireFighter.ToolHelper.AskForTool(requiredToolType);
			
		fireFighter.ThinkingBubble.ShowBubble(requiredToolType);
		
		GetToolFinishDelegate = completeDelegate;
		waitForTool = true;
	}
	
	/// <summary>
	/// Remembers a point one unit ahead of the current facing so RotateBack can turn back to it;
	/// the head keeps looking at the camera until then.
	/// </summary>
	public void RotateToScreen(float delay = 0)
	{
		rotateBackDir = fireFighter.transform.position + fireFighter.Model.transform.forward;
		RotateTowards(Camera.main.transform.position, string.Empty, delay);

		fireFighter.Head.LookAt(Camera.main.transform);
	}
	
	private void RotateBack()
	{
		fireFighter.Head.StopLookingAt();
		RotateTowards(rotateBackDir);
	}
	
	public void CancalAskForHelp()
	{
		if(waitForTool)
		{
			waitForTool = false;
			
			fireFighter.ThinkingBubble.ShowBubble(BubbleType.None);
			fireFighter.AnimationHelper.Play("Idle");
			RotateBack();
		}
	}
	
	/// <summary>
	/// Accepted only while waiting. A matching type stores the tool and delegate and resets
	/// requiredToolType to None, while waitForTool stays true until OnAnimalGetTool; a wrong type
	/// shows the Wrong bubble and returns false.
	/// </summary>
	public bool TryGiveTool(RoomTool tool, System.Action useToolDelegate = null)
	{
		bool success = false;
		if(waitForTool)
		{
			if(tool.Type == requiredToolType)
			{
				currentTool = tool;
				UseToolDelegate = useToolDelegate;
				
				success = true;
				requiredToolType = ToolType.None;
				
				fireFighter.ThinkingBubble.ShowBubble(BubbleType.None);
			}
			else
			{
				fireFighter.ThinkingBubble.ShowBubble(BubbleType.Wrong);
			}
		}
		return success;
	}
	
	/// <summary>
	/// The stored completion runs only when a tool was accepted, and before waitForTool is cleared,
	/// so OnGetWater still finds the wait active.
	/// </summary>
	public void OnAnimalGetTool()
	{
		fireFighter.AnimationHelper.Play("Idle");
		RotateBack();

		if(currentTool != null && GetToolFinishDelegate != null)
		{
			GetToolFinishDelegate.Invoke();
		}
		waitForTool = false;
	}
	
	private void AttachToolToHand()
	{
		currentTool.Model.parent = fireFighter.HandPosition;
		currentTool.Model.localPosition = Vector3.zero;
		currentTool.Model.localRotation = Quaternion.identity;
		currentTool.Model.localScale = Vector3.one;
	}
	
	/// <summary>
	/// By default the obstacle's removal resumes walking through OnRemoveObstacleFinish. With a
	/// tool, it goes to the hand and its Get clip plays, for example GetAxe; a Hoover plays only
	/// that clip's sound. For Shovel and Axe null is passed, so the removal does not resume the
	/// walk.
	/// </summary>
	private void RemoveObstacle()
	{
		System.Action startMoveDelegate = OnRemoveObstacleFinish;
		if(currentTool != null)
		{
			AttachToolToHand();
			
			string animationName = "Get" + currentTool.Type;
			SoundManager.Play("Tool", fireFighter.GetSoundsDictionaryID());
			if(currentTool.Type != ToolType.Hoover)
			{
				fireFighter.AnimationHelper.Play(animationName);
			}
			else
			{
				fireFighter.AnimationHelper.PlayAnimationSound(animationName);
			}
			if(currentTool.Type == ToolType.Shovel || currentTool.Type == ToolType.Axe)
			{
				startMoveDelegate = null;
			}
			
		}
		fireFighter.nextGrid.RemoveObstacle(startMoveDelegate);
	}
	
	public void PutLadder()
	{
		fireFighter.nextGrid.Obstacle.TryHideModel();
		LadderExit ladder = gridManager.Exit as LadderExit;
		ladder.ShowLadder(0);
		
	}
	
	public void OnRemoveObstacleFinish()
	{
		UseToolFinish();
		fireFighter.WalkToNextGrid();
	}
	
	/// <summary>
	/// Axe and Shovel play their Finish clip, such as AxeFinish. UseToolDelegate is then swapped
	/// for an empty delegate so it fires only once.
	/// </summary>
	public void UseToolFinish()
	{
		if(currentTool != null)
		{
			if(currentTool.Type == ToolType.Axe || currentTool.Type == ToolType.Shovel)
			{
				fireFighter.AnimationHelper.Play(currentTool.Type.ToString()+"Finish");
			}
		}
		fireFighter.Head.StopLookingAt();
		currentTool = null;

		waitForTool = false;
		if(UseToolDelegate != null)
		{
			UseToolDelegate.Invoke();
		}
		UseToolDelegate = delegate {  };
	}
	
	public RoomTool GetCurrentTool()
	{
		return currentTool;
	}
	
	/// <summary>
	/// Running out of water leads to OnExtinguisherDepleted, and a fire put out leads to
	/// OnExtinguishFireFinish.
	/// </summary>
	public void TryToExtinguishFire()
	{
		FireObstacle fireObstacle = fireFighter.nextGrid.Obstacle as FireObstacle;		
		
		fireObstacle.SetExtinguishDelegate(OnExtinguishFireFinish);
		fireFighter.Extinguisher.StartExtinguish(fireObstacle, fireFighter, OnExtinguisherDepleted);
		fireFighter.AnimationHelper.Play("Extinguish");
	}

	/// <summary>
	/// Asks for the tool mapped from Fire and resumes spraying through OnGetWater once it is given.
	/// </summary>
	private void OnExtinguisherDepleted()
	{
		fireFighter.AnimationHelper.Play("Idle");
		AskForHelp(ObstacleType.Fire, OnGetWater);
	}
	
	private void OnGetWater()
	{
		if(waitForTool)
		{
			fireFighter.AnimationHelper.Play("Extinguish");
			fireFighter.Extinguisher.ReloadWater();
			
			if(currentTool != null)
			{
				currentTool.HideTool();
			}
		}
	}
	
	private void OnExtinguishFireFinish()
	{
		fireFighter.ToolHelper.StopToolHint(ToolType.Water);
		RemoveObstacle();
		fireFighter.Extinguisher.StopExtinguish();
		fireFighter.ToolHelper.HideTool(ToolType.Water);
	}
	#endregion
	
	#region at entrance flow
	/// <summary>
	/// Requests the tool mapped from ObstacleType.Table for the door and runs BreakDoorAndEnterRoom
	/// once it is given.
	/// </summary>
	public void AskForAxeToBreakDoor(HouseEntrance entrance, System.Action completeDelegate)
	{
		houseEntrance = entrance;
		EnterBuildingDelegate = completeDelegate;
		AskForHelp(ObstacleType.Table, BreakDoorAndEnterRoom);
	}
	
	/// <summary>
	/// EnterBuildingDelegate runs at once while the door animation plays; RunIntoHouse follows when
	/// that animation ends.
	/// </summary>
	private void BreakDoorAndEnterRoom()
	{
		RotateBack();
		AttachToolToHand();
		
		houseEntrance.PlayBreakDoorAnimation(RunIntoHouse);
		EnterBuildingDelegate.Invoke();
		fireFighter.AnimationHelper.Play("GetAxeAtEntrance");
	}
	
	/// <summary>
	/// Clears the tool state first, then walks this firefighter's entry path over 3 s and idles on
	/// arrival.
	/// </summary>
	public void RunIntoHouse()
	{
		UseToolFinish();

		WalkAlongPath(houseEntrance.GetEnterPath(fireFighter.Id), 3, OnEnterRoomFinish);
	}
	
	private void OnEnterRoomFinish()
	{
		fireFighter.AnimationHelper.Play("Idle");
	}
	#endregion
}
