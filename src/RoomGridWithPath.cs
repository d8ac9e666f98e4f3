/*
 * A grid cell that also carries tween paths and waypoint transforms for movement inside it.
 */
using UnityEngine;

public class RoomGridWithPath : RoomGrid {
    [SerializeField]
    [Tooltip("must in order of path 1 to 4")]
    private LeanTweenPath[] pathes;
    [Tooltip("must in order of point 1 to 4")]
    [SerializeField]
    private Transform[] points;

	/// <summary>
	/// Returns whichever of the cell centre and the listed points lies nearest to currentPosition,
	/// with the centre winning ties.
	/// </summary>
	public Vector3 GetPoint(Vector3 currentPosition)
	{
		Vector3 targetPoint = GridPosition;
		float minDistance = Vector3.Distance(currentPosition,targetPoint);

		foreach(var child in points)
		{
			float dist = Vector3.Distance(currentPosition,child.position);
			if(dist < minDistance)
			{
				minDistance = dist;
				targetPoint = child.position;
			}
		}
			
		return targetPoint;
	}

    /// <summary>
    /// Both positions are unused; the first path is always returned.
    /// </summary>
    public LeanTweenPath GetPath(Vector3 currentPosition, Vector3 targetPosition) {
        
        return pathes[0];
    }
}
