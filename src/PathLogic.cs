/*
 * Picks or takes a route of four paths to the burning house, queues their points, and tweens a
 * dummy object along them one after another. Each tween's completion starts the next; the first
 * tween snaps the car onto the dummy once, the last one eases out and, if a burning house is set,
 * raycasts sideways each update until it finds a collidable object, then pauses and tells
 * FireTruckDriving it arrived. When the queue is empty the completion delegate set through
 * SetDrivingDelegate is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityStandardAssets.Utility;

public class PathLogic : MonoBehaviour {

    private Action DrivingDelegate;
    public GameObject pathsToStartAndFinish;    // 抓兩個方向的起始道路
    public GameObject[] forcedPaths = new GameObject[4];   // 強迫前往火災現場的折角路線

    [HideInInspector]
    public GameObject burningHouse;
    public bool forcedPathsEnabled;     // true if the path is forced, false for method 'FireTruckMove' in all Locations
    public bool randomBurningHouseEnabled;  // true for the scene where you can choose Burning House randomly without going through forced paths. 
    public GameObject carDummy;
    public Transform car;
    public float speed;
    private Queue<Vector3[]> pathsToFollow;

    private int tweenId;

    private static PathLogic instance;
    public static PathLogic Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // Last Awake wins; other scripts reach this through Instance.
        instance = this;
    }
    
	//取得街道路線
	void Start() 
    {
        if (!forcedPathsEnabled)
        {
            //找這兩個方向 (四個起始路線裡面，挑一條子路線)
            Transform startGroup = pathsToStartAndFinish.transform.GetChild(UnityEngine.Random.Range(0, pathsToStartAndFinish.transform.childCount));
            // A random start group, then a random path inside it.
            forcedPaths[0] = startGroup.GetChild(UnityEngine.Random.Range(0, startGroup.childCount)).gameObject;

            // 前往火災現場的隨機路徑
            forcedPaths[1] = forcedPaths[0].GetComponent<PathLinker>().GetRandomNextPath();
            forcedPaths[2] = forcedPaths[1].GetComponent<PathLinker>().GetRandomNextPath();
            // The fourth leg comes from the previous paths, and Start drives it reversed like the
            // third.
            forcedPaths[3] = forcedPaths[2].GetComponent<PathLinker>().GetRandomPreviousPath();
        }

        pathsToFollow = new Queue<Vector3[]>(4); // 路線 capatcity:初始是4 路線之後，回到重點
        pathsToFollow.Enqueue(forcedPaths[0].GetComponent<LeanTweenPath>().vec3);
        pathsToFollow.Enqueue(forcedPaths[1].GetComponent<LeanTweenPath>().vec3);
        // The last two legs run against their stored point order.
        pathsToFollow.Enqueue(ReverseVector3(forcedPaths[2].GetComponent<LeanTweenPath>().vec3));
        pathsToFollow.Enqueue(ReverseVector3(forcedPaths[3].GetComponent<LeanTweenPath>().vec3));

        // The burning house belongs to the final path.
        forcedPaths[3].GetComponent<BurningHousePointer>().ActivateBurningHouse();

        StartNextPath();
    }

    public void SetDrivingDelegate(Action completeDelegate)
    {
        DrivingDelegate = completeDelegate;
    }

    /// <summary>
    /// Empties the queue while logging it, so calling this leaves no paths to drive.
    /// </summary>
    void CheckPaths()
    {
        while (pathsToFollow.Count > 0)
            Debug.Log(pathsToFollow.Dequeue());
    }

    /// <summary>
    /// Runs once from Start and then again as each tween's onComplete, removing one path per call.
    /// </summary>
    void StartNextPath() 
    {
        
        if (pathsToFollow.Count > 0) 
        {
            LeanTweenParams myParams = new LeanTweenParams();
            myParams.onCompleteTarget = gameObject;
            myParams.onComplete = "StartNextPath";
            myParams.orientToPath = true;
            // Count is read before the dequeue, so 4 means the first path and 1 the last.
            if(pathsToFollow.Count == 4)
            {
                myParams.onUpdate = "OnFirstUpdateCar";
                myParams.onUpdateTarget = gameObject;
            }
            else if (pathsToFollow.Count == 1)
            {
                if (burningHouse != null)
                {
                    myParams.onUpdate = "OnLastUpdateCar";
                    myParams.onUpdateTarget = gameObject;
                }
                myParams.easeType = LeanTweenType.easeOutSine;
            }

            Vector3[] vector = pathsToFollow.Dequeue();
            float pathLength = new LTBezierPath(vector).length;
            // Constant speed across paths, e.g. a 200-unit path at speed 20 takes 10 s.
            float duration = pathLength / speed;

            tweenId = LeanTween.move(carDummy, vector, duration, myParams.ToHash());
        }
        else
        {
            // Must be set through SetDrivingDelegate before the last path finishes.
            DrivingDelegate();
        }

    }

    private bool firstUpdate = true;
    private void OnFirstUpdateCar()
    {
        if (firstUpdate)
        {
            // Runs only on the first update so the car starts exactly on the dummy.
            car.rotation = carDummy.transform.rotation;
            car.position = carDummy.transform.position;
            firstUpdate = false;
        }
    }

    private void OnLastUpdateCar()
    {

        // Builds a 100-unit line across the dummy, 4 units up, running from its right side to its
        // left.
        Vector3 rightPoint = carDummy.transform.position + carDummy.transform.right * 50 + carDummy.transform.up * 4;
        Vector3 leftPoint = carDummy.transform.position - carDummy.transform.right * 50 + carDummy.transform.up * 4;
        Debug.DrawLine(rightPoint, leftPoint, Color.red);

        Ray r = new Ray(rightPoint, leftPoint - rightPoint);
        // Checks only the "Collidable" layer; the length is unlimited, so anything along that line
        // past the left point counts too.
        if (Physics.Raycast(r, float.MaxValue, 1 << LayerMask.NameToLayer("Collidable")))
        {
            // Pausing stops the tween before it completes, so StartNextPath is not called again.
            LeanTween.pause(carDummy, tweenId);
            car.GetComponent<FireTruckDriving>().OnArrive();
            burningHouse = null;
        }
    }

    // 重點 → 火災地點 → 終點
    private Vector3[] ReverseVector3(Vector3[] vector)
    {
        // Example: [a, b, c] becomes [c, b, a]; the input array is left untouched.
        Vector3[] v = new Vector3[vector.Length];
        for (int i = 0; i < vector.Length; i++)
        {
            v[i] = vector[vector.Length - i - 1];
        }
        return v;
    }
}
