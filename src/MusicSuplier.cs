using UnityEngine;

public class MusicSuplier
{

	/// <summary>
	/// The chosen clip name is computed but the scene name itself is returned.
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
	    return sceneType;
	}
}
