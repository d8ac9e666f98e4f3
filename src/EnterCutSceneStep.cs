/*
 * Runs the opening cut scene of a house level as a timed chain. The fire truck drives in while a
 * firefighter walks along a path and the camera follows. The camera then visits the top room,
 * where an animal asks for help, and returns to the entrance. There two firefighters wait for an
 * axe, and once one is inside, the other runs in and the step ends. Steps are linked by completion
 * callbacks, a camera-finish event and Invoke timers named by string, so renaming any of those
 * methods silently breaks the chain.
 */
using UnityEngine;
using System;

public class EnterCutSceneStep : HouseLevelStep 
{
	[SerializeField]
	private Camera startCamera = null;

	[SerializeField]
	private Camera carStopCamera = null;

	[SerializeField]
	private Camera entranceCamera = null;

	[SerializeField]
	private Camera finalRoomCamera = null;

	[SerializeField]
	private float startToCarStop = 3.6f;

	[SerializeField]
	private float carStopToFinakRoom = 2f;

	[SerializeField]
	private float finalRoomToEntrance = 2f;

	[SerializeField]
	private FireTruckInHouse fireTruck = null;

	[SerializeField]
	private Transform platformHidePosition = null;

	[SerializeField]
	private Transform platformShowPosition = null;

	[SerializeField]
	private Transform fireFighterPosition1 = null;

	[SerializeField]
	private Transform fireFighterPosition2 = null;

	[SerializeField]
	private FireFighter fireFighter1 = null;

	[SerializeField]
	private FireFighter fireFighter2 = null;

	[SerializeField]
	private Transform entrancePosition = null;

	[SerializeField]
	private MassesManager massesManager = null;

	public Action OnStartMovingCameraToTopRoom;

	public Action OnStartMovingCameraToEntrance;

	HouseEntrance entrance = null;

	[SerializeField]
	private LeanTweenPath pandaWalkInPath = null;

	protected override void StartStep ()
	{
		// 0 Masses random generate
		massesManager.RandomGenerateMasses();

		// A duration of 0 snaps the main camera to the start view before the truck moves.
		CameraHelper.MoveCamera(Camera.main, startCamera, 0f, false, false);

		platform.ToolHelper.HideTools();
		platform.ToolHelper.DisableAllTools();

		InitializeEntrance();

		FireTruckEnter();
	}

	void OnDestroy()
	{
		// Removes the handler from the static camera event in case this step is destroyed before
		// the first camera move finishes; otherwise the static event would keep a delegate
		// pointing at a destroyed step.
		CameraHelper.OnCameraMoveFinish -= OnCameraReachEntrance;
	}

	void InitializeEntrance()
	{
		HouseEntrance prefab = HousePrefabHelper.Instance.HouseEntrancePrefab;
		// A new entrance is made from the shared prefab, then parented and zeroed so it sits
		// exactly at entrancePosition; the firefighters later break this instance's door.
		entrance = Instantiate(prefab);
		entrance.transform.parent = entrancePosition;
		entrance.transform.localPosition = Vector3.zero;
		entrance.transform.localRotation = Quaternion.identity;
	}

	// 1 car incomes, move camera
	private void FireTruckEnter()
	{
		// PandaWalkIn runs when the truck finishes driving in, in parallel with the camera move
		// started next.
		fireTruck.DriveIn(PandaWalkIn);
		CameraHelper.MoveCamera(Camera.main, carStopCamera, startToCarStop, false, false);
		// The handler is added after the move starts; the first camera-finish event from here on,
		// normally this move after startToCarStop seconds, triggers OnCameraReachEntrance.
		CameraHelper.OnCameraMoveFinish += OnCameraReachEntrance;
	}

	// 2 panda walk in
	private void PandaWalkIn()
	{
		fireFighter1.ToolHelper = platform.ToolHelper;
		fireFighter1.InitializeFireFighter();

		fireFighter1.Model.transform.localRotation = Quaternion.identity;
		fireFighter1.AnimationHelper.Play("Run", 0.3f, true);

		LeanTweenParams ltParams = new LeanTweenParams();
		ltParams.orientToPath = true;

		LeanTween.move(fireFighter1.gameObject, pandaWalkInPath.vec3, 2.5f, ltParams.ToHash());
	}

	void OnCameraReachEntrance(Camera movingCamera)
	{
		// Unsubscribing at once keeps later camera moves in this step from re-entering this
		// handler.
		CameraHelper.OnCameraMoveFinish -= OnCameraReachEntrance;

		// With default values the top-room move starts 3.6 + 1 = 4.6 seconds after the truck
		// starts.
		Invoke("MoveCameraToFinalRoom", 1f);
	}

	//3
	void MoveCameraToFinalRoom()
	{
		// The camera rig's parent is placed at the last room's platform position so
		// finalRoomCamera frames that room; roomList must not be empty here.
		finalRoomCamera.transform.parent.position = roomList[roomList.Count - 1].PlatformPosition;

		CameraHelper.MoveCamera(Camera.main, finalRoomCamera, carStopToFinakRoom, true, false);
		roomList[roomList.Count-1].ResumeFire();
		// Both timers count from the start of the move: with carStopToFinakRoom at 2, the animal
		// asks for help as the camera arrives at 2 seconds and the camera heads back at 3 seconds.
		Invoke("ShowAnimalAskForHelp", carStopToFinakRoom);
		Invoke("MoveCameraBackToEntrance", carStopToFinakRoom + 1.0f);

		if(OnStartMovingCameraToTopRoom != null)
			OnStartMovingCameraToTopRoom();
	}

	void ShowAnimalAskForHelp()
	{
		RoomScene roomScene = roomList[roomList.Count - 1];
		FireFighterAnimal animalToSave = roomScene.GridManager.GetAnimalToSave();
		animalToSave.AskForHelp();
	}

	//4
	void MoveCameraBackToEntrance()
	{
		massesManager.HideMasses();
		CameraHelper.MoveCamera(Camera.main, entranceCamera, finalRoomToEntrance, true, false);
		// Firefighters and platform are set up while the camera travels back, so they are in place
		// when it arrives.
		InitializeFireFighters();
		ShowPlatform();
		// The last room's fire, resumed for the fly-by, is paused 2 seconds after the camera
		// leaves it.
		Invoke("PauseLastRoomFire", 2f);

		if (OnStartMovingCameraToEntrance != null)
			OnStartMovingCameraToEntrance();
	}

	//5
	void PauseLastRoomFire()
	{
		roomList [roomList.Count - 1].PauseFire ();
	}

	//6
	void InitializeFireFighters()
	{
		fireFighter1.transform.parent = null;
		fireFighter2.transform.parent = null;

		fireFighter1.transform.rotation = Quaternion.identity;
		fireFighter2.transform.rotation = Quaternion.identity;

		fireFighter1.ToolHelper = platform.ToolHelper;
		fireFighter2.ToolHelper = platform.ToolHelper;

		// Ids 0 and 1 tell the two firefighters apart; both get the same enter-room callback.
		fireFighter1.Id = 0;
		fireFighter2.Id = 1;

		fireFighter1.InitializeAtHouseEntrance(OnFireFighterEnterRoom);
		fireFighter2.InitializeAtHouseEntrance(OnFireFighterEnterRoom);

		fireFighter1.PutTo(fireFighterPosition1);
		fireFighter2.PutTo(fireFighterPosition2);
	}

	void ShowPlatform()
	{
		// The platform slides from the hide anchor to the show anchor, and FireFighterAskForAxe
		// runs when it arrives.
		platform.ShowPlatform(platformHidePosition.position, platformShowPosition.position, FireFighterAskForAxe);
		platform.ToolHelper.MakeToolPlaneShort();
	}

	//9
	void FireFighterAskForAxe()
	{
		fireFighter1.AskForAxeToBreakDoor(entrance);
		fireFighter2.AskForAxeToBreakDoor(entrance);
	}

	//10
	void OnFireFighterEnterRoom()
	{
		// Timers count from the moment a firefighter enters: the door sound plays at 1.3 seconds,
		// the other firefighter runs at 2.5 seconds, and the step ends 3.3 seconds after that, 5.8
		// seconds in all.
		Invoke("PlayMainDoorOpenSound", 1.3f);
		Invoke("AnotherFireFighterRunIntoRouse", 2.5f);
		
		fireFighter1.CancalAskForTool();
		fireFighter2.CancalAskForTool();
	}

	//11
	void PlayMainDoorOpenSound()
	{
		SoundManager.Play("DPFF_SFX_MainDoorOpen", "Sounds_FF3D", -1f, -1f, -1f, 0f, null);
	}

	//12
	private void AnotherFireFighterRunIntoRouse()
	{
		// FireFighter.FireFighterInRoom is a static shared by all firefighters; only the one not
		// already inside runs in.
		if (FireFighter.FireFighterInRoom != fireFighter1)
		{
			fireFighter1.RunIntoHouse();
		}

		if (FireFighter.FireFighterInRoom != fireFighter2)
		{
			fireFighter2.RunIntoHouse();
		}

		Invoke("HideFireFighter", 3.3f);
	}

	private void HideFireFighter()
	{
		// This uses the same test as the run-in: the firefighter who entered first stays active
		// and the other is hidden.
		if (FireFighter.FireFighterInRoom != fireFighter1)
		{
			fireFighter1.gameObject.SetActive(false);
		}

		if (FireFighter.FireFighterInRoom != fireFighter2)
		{
			fireFighter2.gameObject.SetActive(false);
		}

		StepEnd ();
	}

	protected override void StepEnd ()
	{
		// The tool plane shortened in ShowPlatform is reset before the base class invokes the
		// completion delegate.
		platform.ToolHelper.ResetToolPlane ();

		base.StepEnd ();
	}
}
