/*
 * Looks up the tool type for an obstacle type in a list edited in the inspector. The first
 * matching entry wins, and ToolType.None is returned when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleTypeDictionaryHelper : MonoBehaviour {

	[SerializeField]
	private List<ObstacleTypeDictionary> dictionary = new List<ObstacleTypeDictionary>();

    public ToolType GetToolTypeByObstacleType(ObstacleType obstacleType) {
		ToolType returnType = ToolType.None;
		foreach (var child in dictionary) {
			if(child.obstacleType == obstacleType)
			{
				returnType = child.toolType;
				break;
			}
		}

		return returnType;
	}

}
