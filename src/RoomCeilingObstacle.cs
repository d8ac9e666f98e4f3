/*
 * Ceiling obstacle that stays invisible until it appears. Its renderers are disabled on Start. An
 * interaction may schedule an appearance that shows them, plays rubble sounds, shakes the main
 * camera and plays the child animation. Animation events pause the clip partway and, after
 * TryHideModel resumes it, end the removal.
 */
using UnityEngine;
using System.Collections;

public class RoomCeilingObstacle : RoomObstacle, AnimatorEventReceiver {
    /// <summary>
    /// PauseAnimation freezes the clip at that frame until TryHideModel resumes it;
    /// RemoveObstacleFinish freezes it again and fires the destroy callback.
    /// </summary>
    void AnimatorEventReceiver.OnAnimationEvent(string eventName)
    {
        if (eventName == "PauseAnimation")
        {
            modelAnimation[modelAnimation.clip.name].speed = 0;
        }
        else if(eventName == "RemoveObstacleFinish")
        {
            modelAnimation[modelAnimation.clip.name].speed = 0;
            OnDestroyAnimationFinish();
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the maximum, so AssertAppearChance rolls 1 to 9 and succeeds
    /// on 1, 2 or 3, a one-in-three chance per interaction.
    /// </summary>
    private int chanceOfAppearing = 3;
    private Animation modelAnimation;
    private bool hasAppeared = false;

    public bool HasAppeared{
        get{
            return hasAppeared;
        }
    }

    private Renderer[] obstacleRenderers;

    /// <summary>
    /// Overrides the base Start without calling it; hiding the renderers keeps the obstacle
    /// invisible until it appears.
    /// </summary>
    protected override void Start()
    {
        obstacleRenderers = GetComponentsInChildren<Renderer>();
        ToggleRenderers(false);
    }

    private void ToggleRenderers(bool isEnabled)
    {
        foreach (var obstacleRenderer in obstacleRenderers)
        {
            obstacleRenderer.enabled = isEnabled;
        }
    }

    public override void Intaract()
    {
        // Rolled again on later calls, but an obstacle that has appeared does not appear again.
        if (AssertAppearChance() && !hasAppeared)
        {
            // Appearance waits a random 1 to 3 seconds; the flag is set at once so later
            // interactions cannot schedule a second one.
            Invoke("PlayAppearAnimation", Random.Range(1f,3f));
            hasAppeared = true;
        }

    }

    /// <summary>
    /// Shows the obstacle immediately, skipping the chance roll and the delay, unless it has
    /// already appeared.
    /// </summary>
    public void Appear()
    {
        if (!hasAppeared)
        {
            PlayAppearAnimation();
            hasAppeared = true;
        }
    }

    private bool AssertAppearChance() {
        int result = Random.Range(1, 10);
        return result <= chanceOfAppearing;
    }

    private void PlayAppearAnimation() {
        ToggleRenderers(true);
        StartCoroutine("PlayRubbleSounds");
        CameraHelper.ShakeCamera(Camera.main,0.5f,true);
        modelAnimation = GetComponentInChildren<Animation>();
        modelAnimation.Play();
    }

    /// <summary>
    /// Plays the shake sound first and the falling sound one second later, both at this object's
    /// position.
    /// </summary>
    private IEnumerator PlayRubbleSounds() {
        SoundManager.PlayOneShot("DPFF_SFX_RubbleShake", "Sounds_FF3D", -1, -1, -1, 0.0f, gameObject.transform);
        yield return new WaitForSeconds(1.0f);
        SoundManager.PlayOneShot("DPFF_SFX_RubbleFalling", "Sounds_FF3D", -1, -1, -1, 0.0f, gameObject.transform);
    }

    /// <summary>
    /// Resumes the paused clip at normal speed instead of stepping through model groups; the clip's
    /// RemoveObstacleFinish event completes the removal.
    /// </summary>
    public override void TryHideModel()
    {
        modelAnimation[modelAnimation.clip.name].speed = 1;
    }
}
