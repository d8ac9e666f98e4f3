/*
 * Reacts to water: while a spray touches the object, it plays an optional 3D sound plus every
 * particle effect and Animation found under it at Start, and it stops and rewinds them when the
 * spray ends. The collision flag is protected so subclasses can drive their own effects from it.
 * Start must run before any collision, since the effect arrays are only filled there. If a child
 * ChangeModelObject reports the object broken, the collider is destroyed so no further water
 * collisions arrive.
 */
using UnityEngine;

public class WaterInteractObject : MonoBehaviour, WaterInteractive 
{
	protected bool waterColliding = false;
	
	WaterInteractParticle[] particles = null;
	Animation[] animations = null;
	protected ChangeTextureObject changeTextureObject = null;

	[SerializeField]
	private string soundId = null;
	AudioSource objectAudioSource = null;

	#region WaterInteractive implementation

	void WaterInteractive.OnWaterInteractiveCollisionStart ()
	{
		waterColliding = true;

		TryPlaySound();
		OnWaterInteractStart();
	}

	void WaterInteractive.OnWaterInteractiveCollisionEnd ()
	{
		waterColliding = false;
		OnWaterInteractEnd();
	}

	#endregion

	protected virtual void OnWaterInteractStart() 
	{
		TryPlaySound();
		TryPlayParticleEffect();
		TryPlayAnimation();
	}

	protected virtual void OnWaterInteractEnd() 
	{
		StopParticleEffect();
		StopAnimation();
	}

	protected virtual void Start()
	{
		changeTextureObject = GetComponentInChildren<ChangeTextureObject>();

		ChangeModelObject changeModel = changeTextureObject as ChangeModelObject;
		if(changeModel != null)
		{
			changeModel.OnObjectBroken += HandleOnObjectBroken;
		}

		particles = GetComponentsInChildren<WaterInteractParticle>();
		animations = GetComponentsInChildren<Animation>();

		// The object moves to the "Fire" layer when it starts.
		gameObject.layer = LayerMask.NameToLayer("Fire");
	}

	protected virtual void HandleOnObjectBroken()
	{
		Destroy(collider);
		waterColliding = false;
		StopParticleEffect();
	}

	void TryPlayParticleEffect()
	{
		foreach(WaterInteractParticle p in particles)
		{
			if(p != null)
			{
				p.Play();
			}
		}
	}

	void StopParticleEffect()
	{
		foreach(WaterInteractParticle p in particles)
		{
			p.Stop();
		}
	}

	void TryPlayAnimation()
	{
		foreach(Animation ani in animations)
		{
			// Only idle animations are started, so a continuing hit does not restart them.
			if(!ani.isPlaying)
			{
				ani.Play();
			}
		}
	}

	void StopAnimation()
	{
		foreach(Animation ani in animations)
		{
			// Rewinding before Stop returns each animation to its first frame.
			ani.Rewind();
			ani.Stop();
		}
	}

	void TryPlaySound()
	{
		if(soundId != null && soundId != string.Empty)
		{
			// A new sound starts only when none from this object is still playing, so repeated
			// water hits do not stack copies.
			if(objectAudioSource == null || !objectAudioSource.isPlaying)
			{
				objectAudioSource = SoundManager.Play(soundId, "Sounds_FF3D", -1f, -1f, -1f, -1f, transform);
			}
		}
	}
}
