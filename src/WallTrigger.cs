using UnityEngine;

/*
 * Used to trigger specific wall prefab
*/
public class WallTrigger : TriggerDetector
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
