/*
 * Base class for room activities that RoomActivityController starts and closes. It tracks whether
 * the activity is running and carries a StepEnd callback assigned by the owning step, plus a
 * nextActivity link. Subclasses override StartActivity and CloseActivity.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 应该需要关闭的活动类
/// </summary>
public class RoomActivity : MonoBehaviour
{
    /// <summary>
    /// 当前活动是否在运行
    /// </summary>
    private bool isRunning;   

    /// <summary>
    /// 活动开启的时候
    /// </summary>
    public event RoomActivityHandler OnActivityStarted;

    /// <summary>
    /// 活动关闭的时候
    /// </summary>
    public event RoomActivityHandler OnActivityClosed;

    /// <summary>
    /// 活动结束的回调方法
    /// </summary>
    public System.Action StepEnd;

    /// <summary>
    /// 开始活动
    /// </summary>
    public virtual void StartActivity()
    {
        // Overrides call base so that IsRunning reports true while the activity runs.
        SetIsRunning(true);
    }

    /// <summary>
    /// 关闭活动
    /// </summary>
    public virtual void CloseActivity()
    {
        // Setting the flag back to false is all the base close does; subclasses add their own
        // cleanup around it.
        SetIsRunning(false);
    }

    public delegate void RoomActivityHandler(RoomActivity roomActivity);

    public bool IsRunning()
    {
        return isRunning;
    }

    /// <summary>
    /// Protected so subclasses can set the running flag directly without going through
    /// StartActivity or CloseActivity.
    /// </summary>
    protected void SetIsRunning(bool isRunning)
    {
        this.isRunning = isRunning;
    }

    /// <summary>
    /// 判断是否满足判断条件
    /// </summary>
    public virtual bool AssertMeetsRequirments()
    {
        //先满足是第一次进入
        var firstEnter = true;

       

        int scenario = 5;  //当前情景
        List<int> shownScenarios = new List<int>();                      //出现过的情景
        //遍历情景数组
        foreach (var shownScenario in shownScenarios)
        {
            if (scenario == shownScenario)
            {
                firstEnter = false;
                break;
            }
        }
        return firstEnter;
    }
    //结束该活动
    public virtual void ActivityFinish()
    { }
    //下一个活动
    public RoomActivity nextActivity;
}
