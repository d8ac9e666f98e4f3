/*
 * Opens and closes scene props on touch while ignoring swipes. Start subscribes all nine touch
 * detectors to OnTouch, which records where the latest touch began. A per-prop handler then
 * compares the release point with that position. If the finger stayed within
 * TOUCH_TYPE_DECIDE_VALUE, the handler plays the prop's Open or Close clip and flips its flag.
 */
using UnityEngine;

public class EnvironmentAnimationController : MonoBehaviour
{
    //移动触发类型的判定值
    static float TOUCH_TYPE_DECIDE_VALUE = 25;

    //灭火管道的触碰器
    [SerializeField]
    UnityInputDetectorBehaviour fireannihilatorpipe1;
    [SerializeField]
    UnityInputDetectorBehaviour fireannihilatorpipe2;

    //抽屉触碰器
    [SerializeField]
    UnityInputDetectorBehaviour drawer1;
    [SerializeField]
    UnityInputDetectorBehaviour drawer2;
    [SerializeField]
    UnityInputDetectorBehaviour drawer3;

    //电箱触碰器
    [SerializeField]
    UnityInputDetectorBehaviour electricBox1;
    [SerializeField]
    UnityInputDetectorBehaviour electricBox2;

    //油桶触碰器
    [SerializeField]
    UnityInputDetectorBehaviour oilcan;

    //储水池触碰器
    [SerializeField]
    UnityInputDetectorBehaviour waterChannel;

    //触摸位置
    Vector2 touchPosition;

    //是否打开灭火喷头1
    bool isFireannihilatorpipe1Open = false;
    //是否打开灭火喷头2
    bool isFireannihilatorpipe2Open = false;
    //抽屉1是否打开
    bool isDrawer1Open = false;
    //抽屉2是否打开
    bool isDrawer2Open = false;
    //抽屉3是否打开
    bool isDrawer3Open = false;
    //电箱1是否打开
    bool isElectricBox1Open = false;
    //电箱2是否打开
    bool isElectricBox2Open = false;
    //油桶是否打开
    bool isOilcanOpen = false;
    //储水池是否打开
    bool isWaterChannelOpen = false;


    void Start()
    {
        //储水池
        waterChannel.OnTouch += OnTouch;
        //灭火喷头1
        fireannihilatorpipe1.OnTouch += OnTouch;
        //灭火喷头2
        fireannihilatorpipe2.OnTouch += OnTouch;
        //抽屉1
        drawer1.OnTouch += OnTouch;
        //抽屉2
        drawer2.OnTouch += OnTouch;
        //抽屉3
        drawer3.OnTouch += OnTouch;
        //电箱1
        electricBox1.OnTouch += OnTouch;
        //电箱2
        electricBox2.OnTouch += OnTouch;
        //油桶
        oilcan.OnTouch += OnTouch;
    }

    /// <summary>
    /// 触摸传入的回调方法
    /// </summary>
    /// <param name="touch">Touch.</param>
    private void OnTouch(UnityInputDetectorTouch touch)
    {        
        // There is one shared position for every detector, so the reference is whichever detector
        // reported a touch last.
        touchPosition = touch.position;
    }

    //触碰到灭火喷头1
    private void OnTouchFireannihilatorpipe1(UnityInputDetectorTouch touch)
    {
        //如果是滑动的方式结束了点击
        if (Vector2.Distance(touchPosition,touch.position) > TOUCH_TYPE_DECIDE_VALUE)
        {
            // For example, a start at (100,100) and a release at (110,120) are about 22.4 apart,
            // within 25, so the toggle runs; a release at (130,100) is 30 away and returns here as
            // a swipe.
            return;
        }


        // The flag is read before it flips, so from the initial false the first tap plays Open and
        // the next plays Close.
        if (isFireannihilatorpipe1Open)
        {
            fireannihilatorpipe1.GetComponent<Animator>().Play("Close");
        }
        else
        {
            fireannihilatorpipe1.GetComponent<Animator>().Play("Open");
        }



        isFireannihilatorpipe1Open = !isFireannihilatorpipe1Open;

    }

    //触碰到储水池
    private void OnTouchWaterChannel(UnityInputDetectorTouch touch)
    {
        //如果是滑动的方式结束了点击
        if (Vector2.Distance(touchPosition, touch.position) > TOUCH_TYPE_DECIDE_VALUE)
        {
            // The same swipe rule as the pipe applies: a move of more than 25 between start and
            // release leaves the channel unchanged.
            return;
        }

        if (isWaterChannelOpen)
        {
            waterChannel.GetComponent<Animator>().Play("Close");
        }
        else
        {
            waterChannel.GetComponent<Animator>().Play("Open");
        }



        isWaterChannelOpen = !isWaterChannelOpen;
    }
}
