/*
 * Places a car at the start point on Initialize and tweens it to the end point at a constant speed
 * on Interact.
 */
using UnityEngine;

public class MapMovingCarBlock : MapBlock {

    [SerializeField]
    private Transform startPoint;
    [SerializeField]
    private Transform endPoint;
    [SerializeField]
    private GameObject car;
    [SerializeField]
    private float moveSpeed;

    public override void Initialize()
    {
        car.transform.position = startPoint.position;
        car.transform.rotation = startPoint.rotation;
    }

    public override void Interact()
    {
        // Duration is distance over speed, e.g. 30 / 10 = 3 s; the tween starts from wherever the
        // car currently is.
        float duration = Vector3.Distance(startPoint.position, endPoint.position) / moveSpeed;
        LeanTween.move(car, endPoint.position, duration);
    }
}
