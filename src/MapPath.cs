using UnityEngine;
using UnityStandardAssets.Utility;

public class MapPath : MonoBehaviour
{
    [SerializeField]
    private WaypointCircuit waypointCircuit;
    [SerializeField]
    private MapBlockGenerator[] generators; // clone map block on these generators' location

    // call by WaypointProgressTracker
    public void EnablePath()
    {
        // Each generator creates its block and starts listening to its triggers.
        foreach (MapBlockGenerator generator in generators)
        {
            generator.TryGenerateMapBlock();
        }
    }

    // get each path waypoints
    public WaypointCircuit GetWaypointCircuit()
    {
        return waypointCircuit;
    }
}
