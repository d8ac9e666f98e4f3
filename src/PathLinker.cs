/*
 * Links a path to its possible next and previous paths and picks one of either at random.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathLinker : MonoBehaviour {

    public List<GameObject> nextPaths;  // even Positive: 0 2 4, odd Positive: 1 3
    public List<GameObject> previousPaths;   // even Negavtive: 1, odd Negative:0 2 

    /// <summary>
    /// Both pickers need a non-empty list; Random.Range with int bounds excludes the upper bound,
    /// so every index can be chosen.
    /// </summary>
    public GameObject GetRandomNextPath()
    {
        return nextPaths[Random.Range(0, nextPaths.Count)];
    }

    public GameObject GetRandomPreviousPath()
    {
        return previousPaths[Random.Range(0, previousPaths.Count)];
    }

}
