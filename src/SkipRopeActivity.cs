/*
 * Runs the elephant's skip-rope activity. StartActivity moves the elephant onto the rope spot and
 * starts its SkipRopeState and a random-idle loop. Taps speed up the elephant and the rope
 * together in a three-tap cycle, blocking further taps until each speed-up ends, and the cycle
 * ends with a tired clip. GetUpFromIdle, reached through the animal, stops the loop, plays the
 * get-up clips and disables the component, whose OnDisable cancels pending Invokes.
 */
using UnityEngine;

/// <summary>
/// 跳绳动画控制
/// </summary>
public class SkipRopeActivity : RoomActivity, AnimatorEventReceiver
{       
    //进入试衣间路径
    [SerializeField]
    LeanTweenPath goToDressingRoomPath;

    //活动动物
    AnimalInFireStation animal;

    //场景细节父物体
    [SerializeField]
    Transform activityParent;

    //跳绳控制端
    [SerializeField]
    GameObject ropeskipping;
    Animator ropeskippingAnimator;

    //特效父物体
    [SerializeField]
    GameObject particleGO;

    //特效
    ParticleSystem particle;

    //记录快速点击次数
    int quicklyJumpTimes = 0;

    //是否禁止点击
    bool isProhibitTap = false;

    public override void StartActivity()
    {
        //开启
        base.StartActivity();
        //初始化
        Init();
        //初始化状态机并开始动画
        StartSkipRope();
        //随机动画
        StartRandomAnimation();
    }

    public override void CloseActivity()
    {
        // Stops the random loop and removes the tap handler Init added; Init adds OnTap again on
        // each start, so every start needs a matching close.
        EndRandomAnimation();
        //取消点击的方法
        animal.OnTapAction -= OnTap;         
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        animal = AnimalsController.Instance.GetElephant();
        // Parented under activityParent with zero local position and rotation, the elephant stands
        // exactly at the activity spot.
        animal.transform.parent = activityParent;
        animal.transform.localPosition = Vector3.zero;
        animal.transform.localEulerAngles = Vector3.zero;
        animal.GoToDressingPath = goToDressingRoomPath;
        animal.OnTapAction += OnTap;

        //跳绳
        ropeskipping.SetActive(true);
        ropeskippingAnimator = ropeskipping.GetComponent<Animator>();
        ropeskippingAnimator.Play("IdleAnimation");

        // The animal holds this callback, and GetUpFromIdle below ends the activity from it.
        animal.GetUpFromIdleAction = GetUpFromIdle;

        //特效
        particle = particleGO.GetComponent<ParticleSystem>();

        //播放 跳绳 的背景声音
        SoundManager.Play("DPFF_SFX_GarageSkippingRope", animal.GetSoundsCollection());
    }

    /// <summary>
    /// 开启跳绳的状态
    /// </summary>
    void StartSkipRope()
    {
        var skipState = new SkipRopeState();
        animal.stateMachine.StartState(skipState);
        skipState.skipRope(this);
    }

    /// <summary>
    /// 点击
    /// </summary>
    void OnTap()
    {
        // Taps are ignored while a speed-up or tired clip is still running; SetTapEnable lifts the
        // block.
        if (isProhibitTap)
        {
            return;
        }
        isProhibitTap = true;
        // The cycle follows accepted taps: count 0 sets speed 1.5 and unblocks after 0.6 s; count
        // 1 sets speed 2 and unblocks after 0.36 s; count 2 sets speed 2 and calls Tired after 2
        // s, which blocks for another 2.067 s. The count grows however slow the taps are, so every
        // third accepted tap leads to Tired.
        switch (quicklyJumpTimes)
        {
            case 0:
                animal.animator.speed = 1.5f;
                ropeskippingAnimator.speed = 1.5f;
                Invoke("SetTapEnable", 0.6f);
                break;
            case 1:
                animal.animator.speed = 2;
                ropeskippingAnimator.speed = 2;
                Invoke("SetTapEnable", 0.36f);
                break;
            case 2:
                animal.animator.speed = 2;
                ropeskippingAnimator.speed = 2;
                Invoke("Tired", 2);
                break;
        }
        quicklyJumpTimes++;
        if (quicklyJumpTimes == 3)
        {
            quicklyJumpTimes = 0;
        }
        // Random idles pause during the reaction, and SetTapEnable restarts the 5-second
        // countdown.
        EndRandomAnimation();

    }

    /// <summary>
    /// 设置为接受玩家点击
    /// </summary>
    void SetTapEnable()
    {
        animal.animator.speed = 1;
        ropeskippingAnimator.speed = 1;
        animal.animator.Play("IdleAnimation2");
        ropeskippingAnimator.Play("IdleAnimation");
        isProhibitTap = false;

        StartRandomAnimation();
    }



    /// <summary>
    /// 播放累了的动画
    /// </summary>
    void Tired()
    {
        SoundManager.Play("OnTap", animal.GetSoundsCollection());

        animal.animator.speed = 1;
        ropeskippingAnimator.speed = 1;
        animal.animator.Play("Tired");
        ropeskippingAnimator.Play("Tired");
        Invoke("SetTapEnable", 2.067f);
    }

    /// <summary>
    /// 开始随机动画
    /// </summary>
    void StartRandomAnimation()
    {
        // The first random idle comes 5 s after this call, and PlayRandomAnimation then
        // reschedules itself every 10 to 15 s.
        Invoke("PlayRandomAnimation", 5);
    }

    void PlayRandomAnimation()
    {
        animal.animator.Play("RandomIdle2");
        ropeskippingAnimator.Play("RandomIdle");

        Invoke("PlayRandomAnimation", Random.Range(10f, 15f));
    }

    void EndRandomAnimation()
    {
        CancelInvoke("PlayRandomAnimation");
    }



    /// <summary>
    /// 从待机状态起身
    /// </summary>
    float GetUpFromIdle()
    {
        EndRandomAnimation();
        OnAnimationEvent("EndSpurt");
        // A sprint or tired clip cut short here gets no SetTapEnable, so its speeds and tap block
        // end now.
        animal.animator.speed = 1;
        ropeskippingAnimator.speed = 1;
        isProhibitTap = false;
        animal.animator.Play("GetUpFromIdle2");
        ropeskippingAnimator.Play("GetUpFromIdle");
        // Disabling runs OnDisable, which cancels any pending SetTapEnable, Tired or random-idle
        // Invoke.
        this.enabled = false;
        return 1.5f;
    }

    /// <summary>
    /// 动画事件
    /// </summary>
    /// <param name="eventName">Event name.</param>
    public void OnAnimationEvent(string eventName)
    {
        
    }

    void OnDisable()
    {
        CancelInvoke();
    }
}
