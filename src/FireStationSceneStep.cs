using UnityEngine;

/// <summary>
/// 舞台中的活动步骤
/// </summary>
public class FireStationSceneStep : MonoBehaviour
{
    //该步骤下使用的摄影机
    [SerializeField]
    Camera stepCamera;

    //结束当前阶段的回调方法
    protected System.Action StepCompleteDelegate = ()=> { };

    /// <summary>
    /// 开始进入该活动步骤
    /// </summary>
    /// <param name="completeDelegate">Complete delegate.</param>
    public virtual void StartStep(System.Action completeDelegate)
    {
        // The default is an empty action, so StepEnd is safe before any StartStep; a null argument
        // here makes StepEnd throw.
        StepCompleteDelegate = completeDelegate;
        //移动摄影机
        CameraHelper.MoveCamera(Camera.main, stepCamera);
    }

    /// <summary>
    /// 活动步骤结束的方法
    /// </summary>
    protected void StepEnd()
    {
        // Calls the scene's TryGoToNextStep, which starts the next step synchronously.
        StepCompleteDelegate();
    }
}
