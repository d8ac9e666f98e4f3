/*
 * Drives the emission of every particle system under this object from one 0–1 smoke level,
 * treating each system's emission rate at initialization as its maximum.
 */
using UnityEngine;



public class CeilingSmoke : MonoBehaviour
{
    private ParticleSystem[] smoke;
    private float[] maxEmissionRate;
	
	public CeilingSmoke(){
		
	}

    public void Initialize()
    {
        smoke = GetComponentsInChildren<ParticleSystem>();
        maxEmissionRate = new float[smoke.Length];
        for(int s = 0;s<smoke.Length;s++)
        {
            maxEmissionRate[s] = smoke[s].emissionRate;
            smoke[s].emissionRate = 0;
            smoke[s].Play();
        }
    }

    public void UpdateSmoke(float smokeValue)
    {
        // Initialize must run first, since it fills smoke and the maxima; a value of 0.5 gives
        // each system half its recorded rate.
        smokeValue = Mathf.Clamp01(smokeValue);
        for (int s = 0; s < smoke.Length; s++)
        {
            smoke[s].emissionRate = Mathf.Lerp(0, maxEmissionRate[s], smokeValue);
        }

    }


}
