/*
 * GetToolByObstacleType returns an empty string for every obstacle type.
 */
using UnityEngine;

public class ObstacleToolHelper : MonoBehaviour
{
	public static string GetToolByObstacleType(ObstacleType type)
	{
		return string.Empty;
	}
}
