/*
 * Base component holding a character's head, model and walk and rotate speeds set in the
 * inspector, read-only from outside; defaults are 1 and 180.
 */
using UnityEngine;

public class RoomCharacter : MonoBehaviour 
{
	[SerializeField] protected RoomCharacterHead head;
	[SerializeField] protected GameObject model;
	[SerializeField] protected float walkSpeed = 1f;
	[SerializeField] protected float rotateSpeed = 180f;

	public RoomCharacterHead Head {
		get {
			return head;
		}
	}

	public GameObject Model {
		get {
			return model;
		}
	}

	public float WalkSpeed {
		get {
			return walkSpeed;
		}
	}

	public float RotateSpeed {
		get {
			return rotateSpeed;
		}
	}
}
