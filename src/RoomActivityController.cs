/*
 * Tracks the room activities running in the fire station. Activities are started and recorded,
 * closed and removed one at a time, or all closed together. The instance is found lazily on the
 * scene object named FireStationScene and then cached.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// FireStation 房间活动
/// </summary>
public class RoomActivityController : MonoBehaviour
{
    //单例模式
    private static RoomActivityController instance = null;

    public static RoomActivityController Instance
    {
        get
        {
            if (instance == null)
            {
                var activityController = GameObject.Find("FireStationScene");
                instance = activityController.GetComponent<RoomActivityController>();
                if (instance == null)
                {
                    Debug.LogError("fatal error,can't find FireStationScene!!!");
                    return null;
                }
            }
            return instance;
        }
    }

    //已经运行的活动
    List<RoomActivity> astirActivitys = new List<RoomActivity>();


    /// <summary>
    /// 开始活动
    /// </summary>
    public void StartActivity(RoomActivity activity)
    {
        // The activity is started before it is recorded; adding the same activity twice lists it
        // twice, and ExitActivity removes only one entry.
        activity.StartActivity();
        astirActivitys.Add(activity);
    }

    /// <summary>
    /// 关闭活动
    /// </summary>
    /// <param name="activity">Activity.</param>
    public void ExitActivity(RoomActivity activity)
    {
        activity.CloseActivity();
        astirActivitys.Remove(activity);
    }

    /// <summary>
    /// 关闭所有的活动
    /// </summary>
    public void ClearActivity()
    {
        foreach (RoomActivity activity in astirActivitys)
        {
            // CloseActivity must not call ExitActivity here, because removing from the list during
            // this loop throws.
            activity.CloseActivity();
        }
        astirActivitys.Clear();
    }
}
