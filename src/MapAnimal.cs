/*
 * Places an animal, stores where it should walk, then tweens it there with a Walk animation that
 * switches to Idle when the tween completes.
 */
using UnityEngine;

public class MapAnimal : MonoBehaviour
{

    [SerializeField]
    private float walkSpeed;

    private Vector3 walkTarget;

    public void PutTo(Vector3 position, Vector3 eulerAngle)
    {
        transform.position = position;
        transform.eulerAngles = eulerAngle;
    }

    public void SetWalkTarget(Vector3 position)
    {
        walkTarget = position;
    }

    public void Walk()
    {
        GetComponentInChildren<Animator>().Play("Walk");
        // Travel time is distance over walkSpeed with ±20% jitter, e.g. 10 / 2 = 5 s becomes 4–6
        // s.
        float duration = Vector3.Distance(transform.position, walkTarget) / walkSpeed * Random.Range(0.8f, 1.2f);

        LeanTweenParams tweenParams = new LeanTweenParams();
        // LeanTween finds the callback by this name, so renaming OnWalkFinish breaks the switch
        // back to Idle.
        tweenParams.onComplete = "OnWalkFinish";
        tweenParams.orientToPath = true;

        LeanTween.move(gameObject, walkTarget, duration, tweenParams.ToHash());
    }

    void OnWalkFinish()
    {
        GetComponentInChildren<Animator>().Play("Idle");
    }
}
