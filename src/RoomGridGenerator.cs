/*
 * Holds the grid cell prefab and the grid manager set in the inspector, exposing both read-only,
 * plus two hidden room ids.
 */
using UnityEngine;

public class RoomGridGenerator : MonoBehaviour
{
    [SerializeField]
    private RoomGrid gridPrefab;
    [SerializeField]
    private RoomGridManager gridManager;
	[HideInInspector]
    public int roomIdToCreate;
    [HideInInspector]
    public int roomIdToLoad;
	
	public RoomGridGenerator(){
		
	}

    public RoomGrid GridPrefab
    {
        get { return gridPrefab; }
    }

    public RoomGridManager GridManager
    {
        get { return gridManager; }
    }
}
