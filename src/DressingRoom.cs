/*
 * A scene step that starts its room activity in place of every running one, gives that activity a
 * way to end the step, sets the camera clip plane and shadow depth, and turns on head following;
 * GoToNextStep hides the listed objects and finishes the step.
 */
using UnityEngine;

/// <summary>
/// 试衣间
/// </summary>
public class DressingRoom : FireStationSceneStep
{
    /// <summary>
    /// 活动管理器
    /// </summary>
    [SerializeField]
    RoomActivity roomActivity;

    /// <summary>
    /// 进入下一步需要关闭的物体
    /// </summary>
    [SerializeField]
    GameObject[] needToHideInGarageRoom;

    public override void StartStep(System.Action completeDelegate)
    {
        base.StartStep(completeDelegate);

        // The activity can now call this step's StepEnd, which runs the scene's callback and
        // starts the next step.
        roomActivity.StepEnd = StepEnd;
        //关闭舞台活跃动物的活动
        RoomActivityController.Instance.ClearActivity();
        //开启活动
        RoomActivityController.Instance.StartActivity(roomActivity);

        //设置摄像机的近裁剪面
        Camera.main.nearClipPlane = 3;
        //设置阴影的位置
        ShadeController.Instance.transform.localPosition = ShadeController.Instance.transform.localPosition.CopyChangeZ(4.6f);

        //开启头部跟随
        GetComponentInChildren<LookAtFinger>().EnableHeadFollow();
    }

    /// <summary>
    /// 直接进入下一步方法
    /// </summary>
    public void GoToNextStep()
    {
        foreach (var go in needToHideInGarageRoom)
        {
            go.SetActive(false);
        }
        GetComponentInChildren<LookAtFinger>().DisableHeadFollow();
        StepEnd();
    }
}
