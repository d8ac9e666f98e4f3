/*
 * Wraps a single fire. On Start it asks the attached RoomFireGenerator for fires at chance 0.4,
 * starts the first one and destroys any others. Each firefighter call lowers the fire value by
 * extinguishSpeed times the frame time. When the fire reports it is extinguished, the registered
 * callbacks and the destroy callback run, and the object is destroyed five seconds later.
 */
using System;
using UnityEngine;

public class FireObstacle : RoomObstacle {
    private System.Action ExtinguishFireDelegate;
    public RoomFire Fire
    {
        get;
        private set;
    }

    [SerializeField]
    private float extinguishSpeed;


    void Start()
    {
        RoomFire[] fires = GetComponent<RoomFireGenerator>().TryGenerateFire(0.4f);
        if(fires != null && fires.Length > 0) {
            Fire = fires[0];
            Fire.Initialize();

            Fire.StartFire(0.5f, true);
            Fire.OnExtinguished += Extinguished;
            for (int i = 1; i < fires.Length; ++i) {
                Destroy(fires[i].gameObject);
            }
        }
    }

    public void SetExtinguishDelegate(System.Action completeDelegate)
    {
        // Callbacks accumulate rather than replace, so every registered one runs on extinguish.
        ExtinguishFireDelegate += completeDelegate;
    }

    public void ExtinguishedByFireFighter() {
        Fire.fireValue -= extinguishSpeed * Time.deltaTime;
    }

    private void Extinguished()
    {
        if (ExtinguishFireDelegate != null) {
            ExtinguishFireDelegate();
        }
        OnDestroyAnimationFinish();
        Invoke("OnSmokeExtinguished", 5f);
    }

    private void OnSmokeExtinguished()
    {
        Destroy(gameObject);
    }
}
