using UnityEngine;

public class WaterRotateObject : WaterInteractObject 
{
	[SerializeField]
	private Transform model = null;

	[SerializeField]
	private float maxSpeed = 20f;

	float rotateSpeed = 0f;

	Transform transformToRotate = null;

	int direction = 1;

	/// <summary>
	/// Rotation goes to the assigned model if set, otherwise to this object itself.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		transformToRotate = model != null ? model : transform;

		WaterCollisionChecker.OnWaterCollision += HandleOnWaterCollision;
	}

	/// <summary>
	/// Water hitting right of the object spins it one way, left or at centre the other; ignored
	/// while not being sprayed.
	/// </summary>
	void HandleOnWaterCollision(Vector3 position)
	{
		if(waterColliding)
		{
			if(position.x > transform.position.x)
			{
				direction = -1;
			}
			else
			{
				direction = 1;
			}
		}
	}

	void OnDestroy()
	{
		WaterCollisionChecker.OnWaterCollision -= HandleOnWaterCollision;
	}

	void Update()
	{
		if(waterColliding)
		{
			if(direction * rotateSpeed < maxSpeed)
			{
				// Speed grows by half of maxSpeed per second in the sprayed direction, so it takes
				// about 2 seconds to reach the cap (e.g. 20 at 10/s).
				rotateSpeed += direction * maxSpeed * Time.deltaTime / 2;
			}
		}
		else
		{
			if(Mathf.Abs(rotateSpeed) > 0.1f)
			{
				// Eases 5% toward zero each frame; below 0.1 it stops changing and rotation stops.
				rotateSpeed = Mathf.Lerp(rotateSpeed, 0f, 0.05f);
			}
		}

		if(Mathf.Abs(rotateSpeed) > 0.1f)
		{
			transformToRotate.Rotate(0, rotateSpeed, 0);
		}
	}
}
