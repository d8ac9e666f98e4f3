/*
 * Runs the fire station as an ordered list of steps. StartScene starts the first step, and each
 * step receives TryGoToNextStep as its completion callback. After the last step the road scene
 * loads. OnUIButton handles the bell and home buttons.
 */
using UnityEngine;

/// <summary>
/// 消防站场景
/// </summary>
public class FireStationScene : GameScene
{
    /// <summary>
    /// 舞台中的活动步骤
    /// </summary>
    [SerializeField]
    FireStationSceneStep[] steps;

    //活动步骤的索引
    int stepIndex;

    bool  isFirstTimeClickBell = true;

    void Start()
    {
        BackgroundMusicManager.Instance.PlayBackgroundMusic(BackgroundMusicManager.MusicType.FireStationScene);
    }

    protected override void StartScene()
    {
        stepIndex = 0;
        TryGoToNextStep();
        ListenToFFUI();

        FireFighterUI.Instance.ShowButton(UIButtonType.Bell);
        FireFighterUI.Instance.ShowButton(UIButtonType.Home);

        SoundManager.Play("DPFF_AMB_FS_Walking_passengers", "Sounds_GarageAmbCollection");
        SoundManager.Play("DPFF_AMB_FS_Traffic", "Sounds_GarageAmbCollection");
    }

    protected override void OnUIButton(UIButtonType type)
    {
  
        // Only the first bell press reaches the first step, which must be a GarageRoom because the
        // as-cast yields null otherwise.
        if (type == UIButtonType.Bell && isFirstTimeClickBell)
        {
            isFirstTimeClickBell = false;
            (steps[0] as GarageRoom).HandleOnTouch();

        }
        if (type == UIButtonType.Home)
        {
            FireFighterLoader.LoadScene(SceneType.Intro);
        }
    }

    /// <summary>
    /// 尝试进入下一步骤
    /// </summary>
    void TryGoToNextStep()
    {
        //如果步骤索引小于步骤的总数量
        if (stepIndex < steps.Length)
        {
            // The index advances only after StartStep returns, so a step that completed inside
            // StartStep would make this call start the same step again.
            steps[stepIndex].StartStep(TryGoToNextStep);
            stepIndex++;
        }
        else
        {
            SceneEnd();
        }
    }
    /// <summary>
    /// 场景结束
    /// </summary>
    void SceneEnd()
    {
        FireFighterLoader.LoadScene(SceneType.Road);
    }
}
