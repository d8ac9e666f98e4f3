/*
 * Reads paths as ordered child transforms, draws them as red iTween curves in the editor, and
 * holds helpers for sampling points along a path and finding the two waypoints nearest a point.
 * Start builds one waypoint array per path, one dummy transform per path and finds the marker
 * cubes that GetLengthBetweenTwo moves.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MyBus: MonoBehaviour
{
    public float speed = 0.04f; //The speed Should be mapped to meter/second
    public float percentsPerSecond = 0.02f;
    public float rotateFactor;
    Quaternion startRotation;
    float degree;

    public List<GameObject> paths;  //各種路線
    List<Transform[]> pathwayPoints;
    Transform[] dummies;

    List<Transform[]> pathwayPointsFixed;

    float currentPathPercent;
    float currentPathPercent2;
    public float smooth;
    int currentPathIdx;

    public float myfactor;
    float positionFactor = 0.5f;

    GameObject cube1;
    GameObject cube2;

    FPSComponent m_fps;

    Vector3[] pathPositions;

    // Use this for initialization
    void Start ()
    {
        pathwayPoints = new List<Transform[]>();
        // Each path's waypoints are its direct children in hierarchy order.
        foreach (var path in paths)
        {
            var ts = path.transform;
            Transform[] t = new Transform[ts.childCount];
            for(int i=0; i<ts.childCount; i++)
            {
                t[i] = ts.GetChild(i);
            }
            pathwayPoints.Add(t);
        }

        dummies = new Transform[paths.Count];

        for (int i = 0; i < paths.Count;i++)
        {
            dummies[i] = new GameObject("Dummy" + i).transform;
        }

        cube1 = GameObject.Find("Cube1");
        cube2 = GameObject.Find("Cube2");
        m_fps = this.transform.GetComponent<FPSComponent>();

    }
	
	// Update is called once per frame
	void Update ()
    {
    
    }

    void OnDrawGizmos()
    {

        // Rebuilt on every gizmo draw because in the editor this runs without Start having filled
        // the list.
        pathwayPoints = new List<Transform[]>();
        foreach (var path in paths)
        {
            var ts = path.transform;
            Transform[] t = new Transform[ts.childCount];
            for (int i = 0; i < ts.childCount; i++)
            {
                t[i] = ts.GetChild(i);
            }
            pathwayPoints.Add(t);
        }

        if (pathwayPoints != null)
            foreach (Transform[] array in pathwayPoints)
                iTween.DrawPath(array, Color.red);
    }

    Vector3[] GetTransformsPositions(Transform[] array)
    {
        Vector3[] vs = new Vector3[array.Length];
        for(int i=0; i<array.Length; i++)
        {
            vs[i] = array[i].transform.position;
        }

        return vs;
    }


    /// <summary>
    /// Builds new transforms at even fractions of the curve, e.g. 4 points give 0, 0.25, 0.5 and
    /// 0.75, so the last sample never reaches the end; each call creates new GameObjects.
    /// </summary>
    Transform[] AdjustTransformsPositions(Transform[] array)
    {
        Transform[] trans = new Transform[array.Length];

        for(int i=0; i<array.Length; i++)
        {
            trans[i] = new GameObject().transform;
            float percent = (float)i / array.Length;
            Debug.Log(percent);
            trans[i].transform.position = iTween.PointOnPath(array, percent);
        }
        return trans;
    }

    /// <summary>
    /// Logs the distance between each pair of neighboring waypoints, useful for spotting uneven
    /// spacing.
    /// </summary>
    void CheckPath(Transform[] list)
    {
        for (int i = 0; i < list.Length - 1; i++)
            Debug.Log(i + " " + Vector3.Distance(list[i].transform.position, list[i + 1].transform.position)
            );
    }


    void MoveOnPath()
    {
        var point = iTween.PointOnPath(pathwayPoints[0], currentPathPercent2);
        var length = GetLengthBetweenTwo(pathPositions, point);

        // With speed 0.04 the divisor is 0.00004, so a segment of length 2 takes 50000 s.
        var duration = length / (speed / 1000);


        var percent = Time.deltaTime / duration;

        currentPathPercent2 += Time.deltaTime * percent;
        currentPathPercent2 = Mathf.Clamp01(currentPathPercent2);
    }
    
    /// <summary>
    /// Also moves Cube1 and Cube2 onto the two nearest waypoints as a visual marker.
    /// </summary>
    float GetLengthBetweenTwo(Vector3[] path, Vector3 pointonpath)
    {
        Vector3[] ps = GetTwoNearestWaypoints(path, pointonpath);

        cube1.transform.position = ps[0];
        cube2.transform.position = ps[1];

        return Vector3.Distance(ps[0], ps[1]);
    }
    /// <summary>
    /// Sorts all waypoints by distance to the point and returns the closest two; it needs at least
    /// two waypoints, and an empty array is returned as is.
    /// </summary>
    Vector3[] GetTwoNearestWaypoints(Vector3[] path, Vector3 pointonpath)
    {
        
        List<KeyValuePair<float, int>> list = new List<KeyValuePair<float, int>>();

        List<Vector3> output = new List<Vector3>();


        int i = 0 ;
        if(path.Length != 0)
        {
            foreach (var point in path)
            {
                list.Add(new KeyValuePair<float, int>(Vector3.Distance(point, pointonpath), i));
                i++;
            }

            list.Sort(Compare_SortKey);

            output.Add(path[list[0].Value]);
            output.Add(path[list[1].Value]);

            return output.ToArray();
        }

        return path;
    }

    /// <summary>
    /// Orders by distance ascending so index 0 is the closest.
    /// </summary>
    static int Compare_SortKey(KeyValuePair<float,int> a, KeyValuePair<float,int> b)
    {
        return a.Key.CompareTo(b.Key);
    }
}
