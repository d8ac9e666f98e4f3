using UnityEngine;

public class MusicSuplier
{

	/// <summary>
	/// Returns the music clip name for the scene, or an empty string for a scene without music.
	/// </summary>
	public static string SupplyMusicClipForScene (string sceneName)
	{
	    string musicClipName = string.Empty;
	    if (sceneName == "introscene")
		musicClipName = "start";
	    else if (sceneName == "icecreamscene")
		musicClipName = "icecreamlevel";
	    else if (sceneName == "kitchenscene")
		musicClipName = "kitchenlevel";
	    return musicClipName;
	}
}
