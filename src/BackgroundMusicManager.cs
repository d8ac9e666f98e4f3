/*
 * Plays one background track at a time through SoundManager, choosing the sound name from a
 * MusicType and remembering the current type and AudioSource. The Instance getter builds the
 * manager once, with the music container prefab as a child, and keeps both across scene loads.
 * Switching tracks stops the previous source before starting the new one.
 */
using UnityEngine;

public  class BackgroundMusicManager:MonoBehaviour{
public enum MusicType
{
    Splash,
    FireStationScene,
	Radio,
    DressingRoom,
    RoadScene,
    HouseScene,
    VictoryScene,
    None
};
/// <summary>
/// None is the starting value, so the first request for any other type is never skipped by the
/// same-type check.
/// </summary>
MusicType currentType = MusicType.None;
AudioSource currentAudioSrc;
string currentAudioStr;
static BackgroundMusicManager instance;

static bool initialized = false;
public static BackgroundMusicManager Instance{
    get{
	// The static flag, not a null check on instance, decides creation, so the object and its
	// container are built at most once per run.
	if(!initialized){
			GameObject music = new GameObject();
			music.name = "BackgroundMusicManager";
			instance = music.AddComponent<BackgroundMusicManager>();
		    GameObject musicContainer=Instantiate(Resources.Load("Prefab/Sounds/BackgroundMusicContainer")) as GameObject;
		    musicContainer.transform.parent = music.transform;
			DontDestroyOnLoad (music);
		    initialized = true;
		    
		}
	    return instance;
	}
}

	void Start ()
	{
	DontDestroyOnLoad(gameObject);
	}
	
	public void PlayBackgroundMusic (BackgroundMusicManager.MusicType type, float startTime = -1)
	{
		
	    // Asking for the type already recorded does nothing, and a new startTime is ignored too.
	    if (type == currentType)
			return;
	    currentAudioStr = GetSoundNameFromType(type);
	    StopBackgroundMusic ();
	    // -1 is the sentinel for no offset, and Play then starts at 0. PlayAtTime also fixes the
	    // fade-in at 0 and the pitch at 1.
	    if (startTime == -1)
	    	currentAudioSrc = SoundManager.Play(currentAudioStr,"BackgroundMusicContainer");
   		else
			currentAudioSrc = SoundManager.PlayAtTime(currentAudioStr, startTime,"BackgroundMusicContainer");
	    currentType = type;
	}

	
	string  GetSoundNameFromType (BackgroundMusicManager.MusicType musicType)
	{
	    switch (musicType) {
		    case BackgroundMusicManager.MusicType.Splash:
			return "SplashAmbient";
	
		    case BackgroundMusicManager.MusicType.FireStationScene:
			return "FireStationAmbient";
		    case  BackgroundMusicManager.MusicType.Radio:
			return "RadioAmbient";
		    case  BackgroundMusicManager.MusicType.DressingRoom:
			return "DressingRoomAmbient";
		    case BackgroundMusicManager.MusicType.RoadScene:
			return "RoadAmbient";
		    case BackgroundMusicManager.MusicType.HouseScene:
			return "HouseAmbient";
		    case BackgroundMusicManager.MusicType.VictoryScene:
			return "VictoryAmbient";
		    default:
			return "FireStationAmbient";
	    }
	}
	
	public void StopBackgroundMusic ()
	{
	    float fadeOutTime;
	    if (currentAudioSrc != null) {
		// A silent source gets 0 and so stops at once, while -1 makes StopAudioSource use the
		// holder's own fade-out time.
		fadeOutTime=currentAudioSrc.volume==0?0:-1f;
		SoundManager.StopAudioSource(currentAudioSrc,fadeOutTime);
	    }
	}


}
