using UnityEngine;

/// <summary>
/// None means no choice has been made yet; WallGridGenerator picks a random type when it sees it.
/// </summary>
public enum WallType
{
	None,
	Wall,
	Window,
	EmptyWall
}

/*
 * Wall generated from WallGridGenerator
*/
public class WallGrid : MonoBehaviour 
{
	[SerializeField]
	private WallType type;
	
	public WallType Type
	{
		get
		{
			return type;
		}
	}
}
