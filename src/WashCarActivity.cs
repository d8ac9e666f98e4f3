/*
 * Runs the panda's car-washing activity in the same pattern as skip rope. StartActivity places the
 * panda and starts its WashCarState and a random-idle loop. Taps play a pipe reaction. The
 * animation events StartSpurt and EndSpurt switch the water particles and the hose sound.
 * GetUpFromIdle stops the loop and the sound, plays the get-up clips and disables the component.
 */
using System;
using UnityEngine;

public class WashCarActivity : RoomActivity, AnimatorEventReceiver
{
    [SerializeField]
    private LeanTweenPath goToDressingRoomPath;

    private AnimalInFireStation animal;

    [SerializeField]
    private Transform activityParent;

    [SerializeField]
    private GameObject waterPipe;

    private Animator waterPipeAnimator;

    [SerializeField]
    private GameObject particleGO;

    private ParticleSystem particle;

    private AudioSource hoseWaterSound;

    public override void StartActivity()
    {
        base.StartActivity();
        Init();
        StartWashCar();
        StartRandomAnimation();
    }

    public override void CloseActivity()
    {
        // Removes the tap handler Init added on each start, so starts and closes must pair up.
        animal.OnTapAction -= OnTap;
        EndRandomAnimation();
    }

    private void Init()
    {
        animal = AnimalsController.Instance.GetPanda();
        animal.transform.parent = activityParent;
        animal.transform.localPosition = Vector3.zero;
        animal.transform.localEulerAngles = Vector3.zero;
        animal.GoToDressingPath = goToDressingRoomPath;
        animal.OnTapAction += OnTap;
        waterPipe.SetActive(true);
        waterPipeAnimator = waterPipe.GetComponent<Animator>();
        waterPipeAnimator.Play("IdleAnimation");
        animal.GetUpFromIdleAction = GetUpFromIdle;
        particle = particleGO.GetComponent<ParticleSystem>();
    }

    private void StartWashCar()
    {
        var washCarState = new WashCarState();
        animal.stateMachine.StartState(washCarState);
        washCarState.WashCar(this);
    }

    private void OnTap()
    {
        waterPipeAnimator.Play("TapReaction");
        // Cancelling and then rescheduling pushes the next random idle to 5 s after the latest
        // tap: a tap 3 s after start moves it from 5 s to 8 s.
        EndRandomAnimation();
        StartRandomAnimation();
    }

    private void StartRandomAnimation()
    {
        Invoke("PlayRandomAnimation", 5f);
    }

    private void PlayRandomAnimation()
    {
        // A random idle cuts off the hose sound that a spurt started.
        SoundManager.Stop("DPFF_SFX_HoseWaterSpray", animal.GetSoundsCollection());
        animal.animator.Play("RandomIdle2");
        waterPipeAnimator.Play("RandomIdle");
        Invoke("PlayRandomAnimation", UnityEngine.Random.Range(10f, 15f));
    }

    private void EndRandomAnimation()
    {
        CancelInvoke("PlayRandomAnimation");
    }

    private float GetUpFromIdle()
    {
        CancelInvoke("PlayRandomAnimation");
        SoundManager.Stop("DPFF_SFX_HoseWaterSpray", animal.GetSoundsCollection());
        waterPipeAnimator.Play("GetUpFromIdle");
        animal.animator.Play("GetUpFromIdle2");
        waterPipeAnimator.Play("GetUpFromIdle");
        // Disabling runs OnDisable, which cancels every pending Invoke on this component.
        enabled = false;
        return 1f;
    }

    public void OnAnimationEvent(string eventName)
    {
        if (eventName == "StartSpurt")
        {
            particle.Play();
            // A new hose sound starts only when none exists or the last one has finished, so
            // repeated StartSpurt events don't stack sounds.
            if (hoseWaterSound == null || (hoseWaterSound != null && !hoseWaterSound.isPlaying))
            {
                hoseWaterSound = SoundManager.Play("DPFF_SFX_HoseWaterSpray", animal.GetSoundsCollection());
            }
        }
        if (eventName == "EndSpurt")
        {
            particle.Stop();
        }
    }

    private void OnDisable()
    {
        CancelInvoke();
    }
}
