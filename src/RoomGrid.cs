/*
 * A grid cell with a serializable m,n index, a type, neighbours and an optional obstacle whose
 * destruction turns the cell into a path. RemoveObstacle marks the cell passable immediately, then
 * waits for the obstacle to report destruction before running the caller's completion callback
 * once.
 */
using UnityEngine;


[System.Serializable]
public class GridIndex
{
    public int m;
    public int n;

	public GridIndex(){
		
	}
	
    public GridIndex(int m, int n)
    {
        this.m = m;
        this.n = n;
    }

    /// <summary>
    /// Implements the operator ==.
    /// </summary>
    /// <param name='gi1'>
    /// Gi1.
    /// </param>
    /// <param name='gi2'>
    /// Gi2.
    /// </param>
    public static bool operator ==(GridIndex gi1, GridIndex gi2)
    {
        // Null equals only null; otherwise the index values are compared, not the references.
        if (ReferenceEquals(gi1, null) || ReferenceEquals(gi2, null))
            return ReferenceEquals(gi1, gi2);
        return gi1.m == gi2.m && gi1.n == gi2.n;
    }

    /// <summary>
    /// Implements the operator !=.
    /// </summary>
    /// <param name='gi1'>
    /// Gi1.
    /// </param>
    /// <param name='gi2'>
    /// Gi2.
    /// </param>
    public static bool operator !=(GridIndex gi1, GridIndex gi2)
    {
        if (ReferenceEquals(gi1, null) || ReferenceEquals(gi2, null))
            return !ReferenceEquals(gi1, gi2);
        return gi1.m != gi2.m || gi1.n != gi2.n;
    }
}

public class RoomGrid : MonoBehaviour 
{
    [HideInInspector]
    public bool IsExit;
    [HideInInspector]
    public RoomGrid[] Neighbors;
    [HideInInspector]
    public RoomGrid NextGrid;
    public GridIndex Index;
    public GridType type;
    private RoomObstacle obstacle;
    private System.Action RemoveObstacleFinishDelegate;
    public Vector3 GridPosition;

	public RoomGrid(){
		
	}

    public bool IsBlock
    {
        get { return type == GridType.Block; }
    }

    public RoomObstacle Obstacle
    {
        get { return obstacle; }
        set 
        {
            obstacle = value;
            if (obstacle != null)
            {
                // Registers OnObstacleDestroy so the cell becomes a path when this obstacle
                // reports destruction.
                obstacle.SetDestroyDelegate(OnObstacleDestroy); 
            }
        }
    }

    public ObstacleType GetObstacleType()
    {
        return obstacle != null ? obstacle.Type : ObstacleType.None;
    }


    public void RemoveObstacle(System.Action completeDelegate)
    {
        RemoveObstacleFinishDelegate = completeDelegate;
        if (Obstacle != null)
        {
            // The type flips to Path before the obstacle is gone; the obstacle is then given
            // OnObstacleDestroied instead.
            OnObstacleDestroy();
            Obstacle.SetDestroyDelegate(OnObstacleDestroied);
        }
        else
        {
            // Without an obstacle, the callback is stored but never run.
            Debug.LogError("RoomGrid: no obstacle but one script wants to destroy it");
        }
    }

    void OnObstacleDestroied()
    {
        if (RemoveObstacleFinishDelegate != null)
        {
            RemoveObstacleFinishDelegate();
            // Swapped for a no-op so that a repeated destroy report does not run the callback
            // again.
            RemoveObstacleFinishDelegate = () => { };
        } 
    }

    public Vector3 GetNearestPointPosition()
    {
        return transform.position; 
    }

    void OnObstacleDestroy()
    {
        type = GridType.Path;
    }
}
