using UnityEngine;
using MileTec;

public class GoToJumpState :AnimalBaseState {

    public void GoToJump(JumpActivity parentActivity){

        // Only plays the animation here.
        animal.animator.Play("JumpOnPole");

        // The arrival callback goes to the parent activity, with the animal as its argument.
        LeanTweenParams param = new LeanTweenParams();
        param.easeType = LeanTweenType.linear;
        param.onComplete = "OnAnimalEnteringPoleSlide";
        param.onCompleteTarget = parentActivity.gameObject;
        param.onCompleteParams = animal;

    }
}
