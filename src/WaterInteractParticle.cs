/*
 * Starts the legacy particleSystem only when it is idle, so repeated calls do not restart it.
 */
using UnityEngine;

public class WaterInteractParticle : MonoBehaviour 
{
	public void Play()
	{
		if(!particleSystem.isPlaying)
		{
			particleSystem.Play();
		}
	}

	public void Stop()
	{
		particleSystem.Stop();
	}
}
