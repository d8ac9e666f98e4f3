/*
 * Plays the closing cut scene after the last rescue. The firefighter in the room celebrates, while
 * a crowd of happy animals and the second firefighter are placed outside. The platform then
 * carries the camera down room by room to the start position, where it shakes and hides and the
 * camera cuts to the final view. The saved animal, the rescuing firefighter and the elephant walk
 * out, the saved animal thanks the firefighter, everyone waves, and the camera pulls away as
 * StepEnd fires. Steps are chained by Invoke timers and by LeanTween onComplete messages named by
 * string, all sent to this GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FinishCutSceneStep : HouseLevelStep 
{
	[SerializeField]
	private Camera finalCamera = null;

	[SerializeField]
	private Camera WaveCamera = null;

	/// <summary>
	/// This list must hold the firefighter that ended up in the room plus at least one other;
	/// FireFiterStand removes the first and sends the next one outside.
	/// </summary>
	[SerializeField]
	private List<GameObject> fireFighters = new List<GameObject>();

	/// <summary>
	/// This is the pool of crowd animals; GenerateMasses drops the last saved animal's species from
	/// it by object name before picking.
	/// </summary>
	[SerializeField]
	private List<GameObject> animals= new List<GameObject>();

	[SerializeField]
	private Transform FireFighterOutPosition = null;

	[SerializeField]
	private Transform fireTruckPosition = null;

    [SerializeField]
    private Transform[] animalStandPsotions = null;

	[SerializeField]
	private LeanTweenPath fireFighterPath = null;

	[SerializeField]
	private LeanTweenPath elephantPath = null;

	[SerializeField]
	private LeanTweenPath lastSaveAnimalPath = null;

	[SerializeField]
	private GameObject lastSaveAnimal = null;

	[SerializeField]
	private GameObject fireFighterOut = null;

	[SerializeField]
	private GameObject fireFighterIn = null;

	[SerializeField]
	private GameObject elephant = null;

	/// <summary>
	/// Holds the crowd animals placed by GenerateMasses so they can all wave together at the end.
	/// </summary>
	List<GameObject> masses = new List<GameObject>();

	[SerializeField]
	private Camera startCamera = null;

	[SerializeField]
	private ParticleSystem confetti = null;

	[SerializeField]
	private FireTruckInHouse truck = null;

	protected override void StartStep ()
	{
		platform.ToolHelper.DisableAllTools();
		// Random.Range with int arguments excludes the upper bound, so this plays "GoodJob1" or
		// "GoodJob2".
		FireFighter.FireFighterInRoom.AnimationHelper.Play ("GoodJob" + UnityEngine.Random.Range(1, 3), 0.3f, true);
		SoundManager.Play("BeHug", FireFighter.FireFighterInRoom.GetSoundsDictionaryID(), -1f, -1f, -1f, 0f, null);

        //2. Generate masses
        GenerateMasses();
		FireFiterStand();

		truck.transform.position = fireTruckPosition.position;
		truck.transform.rotation = fireTruckPosition.rotation;

		Invoke ("MoveCameraBack", 1.6f);
	}

	void MoveCameraBack()
	{
        platform.ZoomOutCamera();

		// The elephant carries a FireFighterInPlatform; its hints and touch are turned off so it
		// stays passive for the ride down.
		FireFighterInPlatform firefighter = elephant.GetComponent<FireFighterInPlatform>();
		firefighter.CancelHintInvoke();
		firefighter.PlayStandAnimation();
		firefighter.DisableTouch();

		TryMoveCameraToPreviousPosition();

        SoundManager.Play("DPFF_SFX_BasketMoveLoop", "Sounds_PlaformCollection", -1f, -1f, -1f, 0f, null);
	}

	void TryMoveCameraToPreviousPosition()
	{
        // This removes entries from the same list object the level passed to StartStep, so the
        // caller's roomList ends empty. Each call drops the current top room and moves the
        // platform to the new top room, calling itself again on arrival. With three rooms: drop 3
        // and move to 2, drop 2 and move to 1, drop 1 and, with none left, go to the start
        // position.
        roomList.RemoveAt(roomList.Count - 1);
        if (roomList.Count > 0)
        {
             platform.MoveTo(roomList[roomList.Count - 1].PlatformPosition, TryMoveCameraToPreviousPosition, LeanTweenType.linear);
        }
        else
        {
             MoveBackFinish();
        }
	}

    void MoveBackFinish()
    {
		MoveCameraToStartPosition();
    }

    void MoveCameraToStartPosition()
    {
        // The basket loop sound started in MoveCameraBack keeps playing during this move until
        // ShakePlatform stops it.
        platform.MoveTo(startCamera.transform.position, ShakePlatform, LeanTweenType.linear);
    }
	
    void ShakePlatform()
    {
        SoundManager.Stop("DPFF_SFX_BasketMoveLoop", "Sounds_PlaformCollection", -1f);
        SoundManager.Play("DPFF_SFX_BasketMoveEnd", "Sounds_PlaformCollection", -1f, -1f, -1f, 0f, null);

		platform.Shake();

        Invoke("FocusCamera", 1f);
    }

    void FocusCamera()
    {
        // The main camera is detached first so that hiding the platform, 5 units back along z,
        // does not drag the camera with it.
        platform.DettachMainCamera();
        platform.HidePlatform(platform.transform.position + new Vector3(0, 0, -5.0f));
		CameraHelper.MoveCamera(Camera.main, finalCamera, 1.5f, true, false);

		ShowEndingAnimation();
    }

	void ShowEndingAnimation()
	{
		// The firefighter starts walking at once; the saved animal and the elephant follow half a
		// second later.
		Invoke ("LastSavingMassComeOut", 0.5f);
		FireFightComeOut();
		Invoke ("ElephantComeOut", 0.5f);
	}

    void GenerateMasses()
    {
        // The platform's last saved animal is used as a FireFighterAnimal, and its own GameObject
        // replaces the serialized lastSaveAnimal reference.
        AnimalInPlatform lastSaveAnimalInPlatform = platform.GetLastSaveAnimal();
        FireFighterAnimal lastSaveAnimalInHouse = lastSaveAnimalInPlatform as FireFighterAnimal;
        lastSaveAnimal = lastSaveAnimalInHouse.gameObject;

        RemoveLastSaveAnimal(lastSaveAnimalInHouse);

        RandomList<GameObject> animalList = new RandomList<GameObject>(animals);
        GameObject animal;
        // One animal is placed per stand position, parented and zeroed at its anchor and set to
        // Happy.
        foreach (Transform animalStandPosition in animalStandPsotions)
        {
            animal = animalList.GetAny();
            animal.SetActive(true);
            animal.transform.parent = animalStandPosition;
            animal.transform.localEulerAngles = Vector3.zero;
            animal.transform.localPosition = Vector3.zero;
            animal.GetComponent<Animator>().Play("Happy");
            masses.Add(animal);
        }
    }

    void RemoveLastSaveAnimal(FireFighterAnimal firefighterAnimal)
	{
		string animalName = string.Empty;
		// Types not listed leave animalName empty, so the filter below then removes only animals
		// whose name is empty.
		switch(firefighterAnimal.Type)
		{
		case AnimalType.Cat:
			animalName = "Cat";
			break;
		case AnimalType.Dog:
			animalName = "Dog";
			break;
		case AnimalType.Pig:
			animalName = "Pig";
			break;
		case AnimalType.Cow:
			animalName = "Cow";
			break;
		case AnimalType.Raccoon:
			animalName = "Raccoon";
			break;
		}

		List<GameObject> animalChoice = new List<GameObject>();

		foreach(GameObject animal in animals)
		{
			if(animal.name != animalName)
			{
				animalChoice.Add(animal);
			}
		}
		// The old list is emptied, and from here on the field points at the filtered list.
		animals.Clear();
		animals = animalChoice;
	}
	private void LastSavingMassComeOut()
	{
        lastSaveAnimal.transform.parent = null;
        // After unparenting, a local scale of 1 is also its world scale.
        lastSaveAnimal.transform.localScale = Vector3.one;
        lastSaveAnimal.SetActive(true);
		lastSaveAnimal.GetComponentInChildren<Animator>().Play("Walking");
		LeanTweenParams ltParams = new LeanTweenParams();
		// LeanTween sends this message name to this GameObject when the 3.5 second walk along the
		// path ends, so renaming the method breaks the chain.
		ltParams.onComplete = "OnMassArrivedFireFighterPosition";
		ltParams.onCompleteTarget = gameObject;
		LeanTween.move(lastSaveAnimal, lastSaveAnimalPath.vec3, 3.5f, ltParams.ToHash());
	}

	void OnMassArrivedFireFighterPosition()
	{
		//3 Saver arrives 
		lastSaveAnimal.GetComponentInChildren<Animator>().Play("Happy");

		SoundManager.Play("Happy", lastSaveAnimal.GetComponentInChildren<SoundDictionaryContainer>().GetDictionaryID(), -1f, -1f, -1f, 0f, null);

        int index = UnityEngine.Random.Range(0, 1);
        if (index == 0)
        {
            SaverKissFireFighter();
        }
        else
        {
            SaverHugFireFighter();
        }

		confetti.Play();
		SoundManager.Play("DPFF_SFX_Confetti", "Sounds_FFAmb", -1f, -1f, -1f, 0f, null);
	}

	private void SaverKissFireFighter()
	{
     // The saved animal moves in 0.3 seconds to the kiss anchor held by the firefighter's
     // animation helper, so the two animations line up.
     LeanTween.move(lastSaveAnimal, fireFighterIn.GetComponent<FireFighter>().AnimationHelper.KissPosition.position, 0.3f);
        LeanTween.rotate(lastSaveAnimal, fireFighterIn.GetComponent<FireFighter>().AnimationHelper.KissPosition.eulerAngles, 0.3f);

        lastSaveAnimal.GetComponentInChildren<Animator>().Play("Kiss");
        fireFighterIn.GetComponent<FireFighter>().AnimationHelper.PlayKissAnimation();

		// Goodbye follows 2 seconds after the kiss or hug starts.
		Invoke ("MassesAndFireFightersSayGoodBye", 2.0f); 
	}

	private void SaverHugFireFighter()
	{
       LeanTween.move(lastSaveAnimal, fireFighterIn.GetComponent<FireFighter>().AnimationHelper.HugPosition.position, 0.3f);
        LeanTween.rotate(lastSaveAnimal, fireFighterIn.GetComponent<FireFighter>().AnimationHelper.HugPosition.eulerAngles, 0.3f);

        lastSaveAnimal.GetComponentInChildren<Animator>().Play("Hug");
        fireFighterIn.GetComponent<FireFighter>().AnimationHelper.Play("Hug", 0.3f, true);

        SoundManager.Play("FlyToHug", lastSaveAnimal.GetComponentInChildren<SoundDictionaryContainer>().GetDictionaryID(), -1f, -1f, -1f, 0f, null);

		Invoke ("MassesAndFireFightersSayGoodBye", 2.0f);
	}

	private void FireFightComeOut()
	{
		fireFighterIn.GetComponentInChildren<Animator>().transform.localEulerAngles = Vector3.zero;
		fireFighterIn.SetActive(true);
		fireFighterIn.GetComponent<FireFighter>().AnimationHelper.Play("Walking", 0.3f, true);
		LeanTweenParams ltParams = new LeanTweenParams();
		ltParams.onComplete = "OnFireFighterOut";
		ltParams.onCompleteTarget = gameObject;
		LeanTween.move(fireFighterIn, fireFighterPath.vec3, 3.5f, ltParams.ToHash());

		// The outside firefighter watches the walking one's head until 1 second after the walk
		// ends.
		FirefighterOutLookAtAnother();
	}

    void OnFireFighterOut()
    {
        fireFighterIn.GetComponent<FireFighter>().AnimationHelper.Play("StandIdle", 0.3f, true);
		Invoke ("FirefighterOutStopLookAtAnother", 1f);
    }

    void ElephantComeOut()
    {
        elephant.transform.parent = null;
        elephant.transform.localScale = Vector3.one;
		elephant.GetComponentInChildren<Animator>().Play("Walking");
		LeanTweenParams ltParams = new LeanTweenParams();
		ltParams.onComplete = "OnElephantOut";
		ltParams.onCompleteTarget = gameObject;
		LeanTween.move(elephant, elephantPath.vec3, 2.0f, ltParams.ToHash());
	}

	void OnElephantOut()
	{
		elephant.GetComponentInChildren<Animator>().Play("Happy");
		SoundManager.Play("DPFF_VO_EX_OllieGoodJob", elephant.GetComponentInChildren<SoundDictionaryContainer>().GetDictionaryID(), -1f, -1f, -1f, 0f, null);
	}

    void FireFiterStand()
    {
        // FireFighter.FireFighterInRoom is the firefighter who reached the room; the first
        // remaining entry in fireFighters waits outside.
        fireFighterIn = FireFighter.FireFighterInRoom.gameObject;
        fireFighters.Remove(fireFighterIn);
        fireFighterOut = fireFighters[0];
        fireFighterOut.transform.parent = FireFighterOutPosition;
        fireFighterOut.SetActive(true);
        fireFighterOut.transform.localPosition = Vector3.zero;
        fireFighterOut.transform.localEulerAngles = Vector3.zero;
        fireFighterOut.GetComponent<FireFighter>().AnimationHelper.Play("StandIdle", 0.3f, true);
    }

	void FirefighterOutLookAtAnother()
	{
		fireFighterOut.GetComponent<RoomCharacterHead>().LookAt(fireFighterIn.GetComponent<RoomCharacterHead>().HeadBoneTransform);
	}

	void FirefighterOutStopLookAtAnother()
	{
		fireFighterOut.GetComponent<RoomCharacterHead>().StopLookingAt();
	}

	void MassesAndFireFightersSayGoodBye()
	{
		foreach(GameObject massesGo in masses)
		{
			massesGo.GetComponent<Animator>().CrossFade("Wave", 0.3f);
		}
		// The saved animal and the rescuing firefighter both turn to 180 degrees on y before
		// waving; the animal turns in local space and the firefighter in world space.
		LeanTween.rotateLocal(lastSaveAnimal, new Vector3(0f, 180f, 0f), 0.5f, new Hashtable());

		LeanTween.rotate(fireFighterIn, new Vector3(0f,180f,0f), 0.5f);

		lastSaveAnimal.GetComponentInChildren<Animator>().CrossFade("Wave", 0.3f);
		elephant.GetComponentInChildren<Animator>().CrossFade("Wave", 0.3f);
		fireFighterIn.GetComponent<FireFighter>().AnimationHelper.Play("Wave", 0.3f, true);
		fireFighterOut.GetComponent<FireFighter>().AnimationHelper.Play("Wave", 0.3f, true);

		SoundManager.Play("BeHug", fireFighterOut.GetComponent<FireFighter>().GetSoundsDictionaryID(), -1f, -1f, -1f, 0f, null);
		SoundManager.Play("BeHug", fireFighterIn.GetComponent<FireFighter>().GetSoundsDictionaryID(), -1f, -1f, -1f, 0f, null);

		SoundManager.Play("DPFF_VO_EX_OllieGoodJob", elephant.GetComponentInChildren<SoundDictionaryContainer>().GetDictionaryID(), -1f, -1f, -1f, 0f, null);
		SoundManager.Play("Happy", lastSaveAnimal.GetComponentInChildren<SoundDictionaryContainer>().GetDictionaryID(), -1f, -1f, -1f, 0f, null);
		Invoke("CameraOut", 1.5f);
	}

	void CameraOut()
	{
		platform.gameObject.SetActive(false);

		// The same random duration, between 2.5 and 3.5 seconds, drives both the camera move and
		// the StepEnd timer, so the step ends as the camera reaches the wave view.
		float sec = UnityEngine.Random.Range(2.5f, 3.5f);

		CameraHelper.MoveCamera(Camera.main, WaveCamera, sec, true, false);
		Invoke ("StepEnd", sec);
	}
}
