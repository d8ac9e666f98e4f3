/*
 * Keeps a set of transforms rigidly on the head while the character looks at something. On look
 * start they are reparented under the head bone and their local pose is recorded; LateUpdate
 * reapplies it each frame after animation, and on look stop they return to the first transform's
 * parent. Nothing is hooked up unless a head and at least one transform are assigned.
 */
using UnityEngine;

public class HeadMoveHelper : MonoBehaviour {

	[SerializeField] private RoomCharacterHead head;
	[SerializeField] private Transform[] transformsToMove;
	
	private bool freeze = false;
	private Vector3[] positions;
	private Quaternion[] rotations;
	private Transform originalParent;
	
	#region MonoBehaviour functions
	private void Start () 
	{
		if(head != null && transformsToMove.Length > 0)
		{
			head.OnStartLookAt += HandleOnStartLookAt;
			head.OnStopLookAt += HandleOnStopLookAt;
			
			originalParent = transformsToMove[0].parent;
			positions = new Vector3[transformsToMove.Length];
			rotations = new Quaternion[transformsToMove.Length];
		}
	}
	#endregion
	
	/// <summary>
	/// The freeze check means a repeated start keeps the pose recorded first.
	/// </summary>
	void HandleOnStartLookAt ()
	{
		if(freeze)
		{
			return;
		}
		freeze = true;
		
		for(int i = 0; i < transformsToMove.Length; i++)
		{
			transformsToMove[i].parent = head.HeadBoneTransform;
			positions[i] = transformsToMove[i].localPosition;
			rotations[i] = transformsToMove[i].localRotation;
		}
	}
	
	void HandleOnStopLookAt ()
	{
		freeze = false;
		for(int i = 0; i < transformsToMove.Length; i++)
		{
			transformsToMove[i].parent = originalParent;
		}
	}
	
	private void LateUpdate()
	{
		if(freeze)
		{
			for(int i = 0; i < transformsToMove.Length; i++)
			{
				transformsToMove[i].localPosition = positions[i];
				transformsToMove[i].localRotation = rotations[i];
			}
		}
	}
}
