/*
 * Walks the platform through roomList in order. For each room it lets the player crank the
 * platform there, clears the previous room's fires, starts the room scene and zooms in with the
 * cannon. After the last room finishes, it stops the fire ambience and ends the step.
 */
using UnityEngine;

public class SaveAnimalStep : HouseLevelStep {
	
	private int roomCount = 0;
	public System.Action OnSaveAnimalStepStart;
	
	protected override void StartStep () {
		platform.AttachMainCamera();
		StartNewRoomScene();
		if (OnSaveAnimalStepStart != null)
			OnSaveAnimalStepStart();
	}
	
	private void StartNewRoomScene() {
		platform.MoveToPositionByHandle(roomList[roomCount].PlatformPosition, OnMoveToFinish);
		platform.ZoomOutCamera();
		platform.ToolHelper.DisableAllTools();
		roomList[roomCount].PrepareRoomScene();
	}
	
	private void OnMoveToFinish() {
		if (roomCount - 1 >= 0) {
			roomList[roomCount - 1].RemoveAllFires();
		}
		roomList[roomCount].StartRoomScene(RoomSceneFinish);
		platform.ZoomInCamera();
		platform.ToolHelper.EnableTool(ToolType.Cannon);
	}
	
	private void RoomSceneFinish() {
		roomCount++;
		if (roomCount >= roomList.Count) {
			LastAnimalResuced();
			SoundManager.Stop("DPFF_AMB_FireFire");
		}
		else {
			StartNewRoomScene();
		}
	}
	
	private void LastAnimalResuced() {
		StepEnd();
	}
	
}
