/// <summary>
/// One serializable pairing of an obstacle type with its tool type.
/// </summary>
[System.Serializable]
public class ObstacleTypeDictionary {
	public ObstacleType obstacleType;
	public ToolType toolType;

}
