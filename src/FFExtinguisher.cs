/*
 * Runs a fire extinguisher that drains water over time while it is spraying a fire. Each frame,
 * Update calls ExtinguishedByFireFighter on that fire, and when the water runs out it stops the
 * spray once and runs the callback given to StartExtinguish.
 */
using UnityEngine;

public class FFExtinguisher : MonoBehaviour
{
	[SerializeField]
	private float depletionSpeed;
	
	[SerializeField]
	private ParticleSystem water;
	
	private FireObstacle fire;
	/// <summary>
	/// Runs from 1 (set by ReloadWater) down to 0 or a little below. It starts at 0, so calling
	/// StartExtinguish with no earlier ReloadWater reports the water as used up on the first frame.
	/// </summary>
	private float waterPercentage;
	private bool extinguishing;
	private bool empty;
	private FireFighter fireFighter;
	
	private System.Action WaterDepletedDelegate = () => {};

	private void Update()
	{
		if(extinguishing)
		{
			if(waterPercentage > 0)
			{
				// With depletionSpeed 0.25, full water lasts 4 seconds.
				waterPercentage -= depletionSpeed * Time.deltaTime;
				fire.ExtinguishedByFireFighter();
			}
			else if(!empty)
			{
				OnWaterDepleted();
			}
		}
	}
	
	private void OnWaterDepleted()
	{
		SoundManager.Play("DPFF_SFX_FiremanNoWater", fireFighter.GetSoundsDictionaryID());
		StopWaterEffect();
		if(WaterDepletedDelegate != null)
		{
			WaterDepletedDelegate();
		}
		// Stops a second depletion report until StartExtinguish or ReloadWater clears the flag.
		empty = true;
	}
	
	public void StartExtinguish(FireObstacle fire, FireFighter fireFighter, System.Action completeDelegate = null)
	{
		this.fire = fire;
		this.fireFighter = fireFighter;
		extinguishing = true;
		empty = false;
		WaterDepletedDelegate = completeDelegate;
		
		PlayWaterEffect();
	}
	
	public void StopExtinguish()
	{
		extinguishing = false;
		StopWaterEffect();
	}
	
	public void ReloadWater()
	{
		PlayWaterEffect();
		waterPercentage = 1;
		empty = false;
	}

	private void PlayWaterEffect()
	{
		if(water != null && !water.isPlaying)
		{
			// Needs fireFighter, so StartExtinguish must run before ReloadWater whenever the
			// particles are stopped.
			SoundManager.Play("DPFF_SFX_FireManSpray", fireFighter.GetSoundsDictionaryID());
			water.Play();
		}
	}
	
	private void StopWaterEffect()
	{
		if(water != null && water.isPlaying)
		{
			water.Stop();
		}
	}
}
