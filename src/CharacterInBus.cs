/*
 * Plays "falling" when the truck drifts either way and starts in "waiting". It listens to
 * iTweentest when an instance exists and to FireTruckDriving when one does not. Keys A, B and C
 * play the falling, waiting and waiting_custom clips by hand.
 */
using System;
using UnityEngine;

public class CharacterInBus : MonoBehaviour
{
    void Start()
    {
        // OnDestroy repeats this same check to pick which source to unsubscribe from. If the
        // result changes between Start and OnDestroy, the handlers stay attached to the first
        // source.
        if (iTweentest.Instance == null)
        {
            FireTruckDriving.Instance.OnDriftingLeft += new System.Action(OnDriftingLeft);
            FireTruckDriving.Instance.OnDriftingRight += new System.Action(OnDriftingRight);
        }
        else
        {
            iTweentest.Instance.OnDriftingLeft += new System.Action(OnDriftingLeft);
            iTweentest.Instance.OnDriftingRight += new System.Action(OnDriftingRight);
        }

        animation.Play("waiting");
    }

    void OnDriftingLeft()
    {
        animation.Play("falling");
    }

    void OnDriftingRight()
    {
        animation.Play("falling");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            animation.Play("falling");   
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            GetComponent<Animation>().Play("waiting");
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            GetComponent<Animation>().Play("waiting_custom");
        }
    }

    void OnDestroy()
    {
        if (iTweentest.Instance == null)
        {
            // A new delegate built from the same method compares equal to the one added in Start,
            // so this removal matches it.
            FireTruckDriving.Instance.OnDriftingLeft -= new System.Action(OnDriftingLeft);
            FireTruckDriving.Instance.OnDriftingRight -= new System.Action(OnDriftingRight);
        }
        else
        {
            iTweentest.Instance.OnDriftingLeft -= new System.Action(OnDriftingLeft);
            iTweentest.Instance.OnDriftingRight -= new System.Action(OnDriftingRight);
        }
    }
}
