/*
 * Scales a child particle system's lifetime, size and emission with a 0–1 fire value that eases
 * toward its target each frame. The particle system is found lazily, and its authored lifetime and
 * size are kept as bases. StartFire derives the base emission from the object's horizontal
 * footprint, applies the current value at once and restarts the system. Pause and Resume act only
 * after the fire has started.
 */
using UnityEngine;

public class FFFire : FireElement 
{
    [HideInInspector]
    public Vector2 LifeTime;
    [HideInInspector]
    public Vector2 FireSize;
    [HideInInspector]
    public Vector2 EmissionRate;

    [SerializeField]
    private float basicEmissionRate;
    private float lifeTime;
    private float startSize;
    private float emissionRate;
    private ParticleSystem fire;
    private float currentFireValue;

	public FFFire(){
		
	}

    public ParticleSystem Fire
    {
        get
        {
            // First access caches the system and records its authored lifetime and size as the
            // bases that later scaling multiplies.
            if (fire == null)
            {
                fire = GetComponentInChildren<ParticleSystem>();
                if (fire != null)
                {
                    lifeTime = fire.startLifetime;
                    startSize = fire.startSize;
                }
            }
            return fire;
        }

    }

    private void Update()
    {
        if (started && currentFireValue != FireValue)
        {
            // Steps 0.1 per frame, not per second, so a jump from 0 to 1 takes ten frames.
            currentFireValue = Mathf.MoveTowards(currentFireValue, FireValue, 0.1f);
            UpdateCurrentFireValue(currentFireValue);
        }
    }

    private void UpdateCurrentFireValue(float value)
    {
        value = Mathf.Clamp01(value);
        // Up to 0.1 the multipliers rise from 0 to their x ends; above it they run from x to y.
        // E.g. 0.55 maps to 0.5, halfway between x and y, while 0.05 gives half of x.
        if (value > 0.1f)
        {
            value = (value - 0.1f)/0.9f;
            Fire.startLifetime = lifeTime * Mathf.Lerp(LifeTime.x, LifeTime.y, value);
            Fire.startSize = startSize * Mathf.Lerp(FireSize.x, FireSize.y, value);
            Fire.emissionRate = emissionRate * Mathf.Lerp(EmissionRate.x, EmissionRate.y, value);
            
        }
        else
        {
            value = value / 0.1f;
            Fire.startLifetime = lifeTime * Mathf.Lerp(0, LifeTime.x, value);
            Fire.startSize = startSize * Mathf.Lerp(0, FireSize.x, value);
            Fire.emissionRate = emissionRate * Mathf.Lerp(0, EmissionRate.x, value);
        }
    }

    public override float StartFire()
    {
        base.StartFire();
		
		// The footprint sets the base emission before the fire value scales it.
		UpdateFireTransform();
		currentFireValue = FireValue;
		UpdateCurrentFireValue(currentFireValue);
		Fire.Clear();
        Fire.Play();
        return fireSize;
    }

    public void UpdateFireTransform()
    {
        // Example: a lossy scale of x 2 and z 3 gives fireSize 6 and an emission of 6 ×
        // basicEmissionRate.
        fireSize = transform.lossyScale.x * transform.lossyScale.z;
        emissionRate = fireSize * basicEmissionRate;
        Fire.emissionRate = emissionRate;
    }

    public override void Pause()
    {
        if (started)
        {
            Fire.Pause();
        }
    }

    public override void Resume()
    {
        if (started)
        {
            Fire.Play();
        }
    }

}
