using UnityEngine;

public class MusicSuplier
{

	/// <summary>
	/// Returns the music clip name for the scene, or an empty string for a scene without music.
	/// </summary>
	public static string SupplyMusicClipForScene (string sceneType)
	{
	    string musicClipName = string.Empty;
	    if (sceneType == "introscene")
		musicClipName = "start";
	    else if (sceneType == "icecreamscene")
		musicClipName = "icecreamlevel";
	    else if (sceneType == "kitchenscene")
		musicClipName = "kitchenlevel";
	    return musicClipName;
	}
}
