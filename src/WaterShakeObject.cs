/*
 * Makes an object shake while water hits it by inserting two generated parents above it and
 * playing a shared shake clip on the inner one, alongside the base class effects.
 */
using UnityEngine;

public class WaterShakeObject : WaterInteractObject 
{
	[SerializeField]
	private GameObject shakeObject = null;

	Animation shakeAnimation = null;

	protected override void Start()
	{
		base.Start();

		InitializeAnimation();
	}

	void InitializeAnimation()
	{
		if(shakeObject == null)
		{
			Debug.LogError("WaterShakeObject: there is no shakeObject attached to " + gameObject.name);
			return;
		}

		// This builds the chain parent, then shakeObj, then shakeObject. The parent sits at the
		// object's position facing back, so the clip's local motion on shakeObj moves the object
		// around its own spot.
		GameObject shakeObj = new GameObject("ShakeObject");
		GameObject shakeParent = new GameObject("ShakeObjectParent");
		shakeParent.transform.position = shakeObject.transform.position;
		shakeParent.transform.parent = transform;

		shakeParent.transform.forward = Vector3.back;

		shakeObj.transform.parent = shakeParent.transform;
		shakeObj.transform.localPosition = Vector3.zero;
		shakeObj.transform.localRotation = Quaternion.identity;

		shakeObject.transform.parent = shakeObj.transform;

		shakeAnimation = shakeObj.AddComponent<Animation>();
		AnimationClip clip = Resources.Load<AnimationClip>("Animation/mediumobjectshake");
		shakeAnimation.AddClip(clip, "mediumobjectshake");
		shakeAnimation.clip = clip;
		shakeAnimation.playAutomatically = false;
	}

	protected override void OnWaterInteractStart ()
	{
		base.OnWaterInteractStart ();
		shakeAnimation.Play();
	}

	protected override void OnWaterInteractEnd ()
	{
		base.OnWaterInteractEnd ();
		// Rewinding and then stopping leaves the object back at rest.
		shakeAnimation.Rewind();
		shakeAnimation.Stop();
	}
}
