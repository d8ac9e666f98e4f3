using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MileTec;

/// <summary>
/// Plain class with no MonoBehaviour: completion is timed by a Task coroutine with the same
/// duration as the tween, not by tween callbacks.
/// </summary>
public class CharacterMoveBehavior
{
	private RoomCharacter character;
	private Task currentTask;
	
	private System.Action MoveDelegate = () => {};
	
	public CharacterMoveBehavior(RoomCharacter character)
	{
		this.character = character;
	}
	
	public void WalkTo(Vector3 targetPosition, System.Action completeDelegate = null)
	{
		// Each new move replaces the pending callback, and a new wait stops the earlier one.
		MoveDelegate = completeDelegate;
		
		if(Vector3.Distance(character.transform.position, targetPosition) < 0.1f)
		{
			OnMoveEnd();
		}
		else
		{
			var time = Vector3.Distance(character.transform.position, targetPosition) / character.WalkSpeed;

			LeanTween.move(character.gameObject, targetPosition, time);
			
			StartWaitingTask(time);
		}
	}
	
	public void WalkTo(LeanTweenPath path, System.Action completeDelegate = null)
	{
		MoveDelegate = completeDelegate;
		
		var time = 0f;
		var vec3Values = path.vec3;
		
		// Path data is grouped in fours; the time uses each group's start and end points. With 8
		// points, i runs 0 and 1.
		for(var i = 0; i * 4 < vec3Values.Length; ++i)
		{
			time += Vector3.Distance(vec3Values[i*4], vec3Values[i*4+3]) / character.WalkSpeed;
		}
		
		LeanTween.move(character.gameObject, path.vec3, time, new Hashtable());
		
		StartWaitingTask(time);
	}
	
	public void RotateTo(Vector3 targetPosition, System.Action completeDelegate = null)
	{
		MoveDelegate = completeDelegate;
		
		var direction = targetPosition - character.transform.position;
		direction.y = 0;
		
		var angle = Vector3.Angle(direction, character.transform.forward);
		
		if(angle < 5f || direction.magnitude < 0.1f)
		{
			OnMoveEnd();
		}
		else
		{
			var currentRotation = character.transform.rotation;
			character.transform.forward = direction;
			var targetRotationY = character.transform.eulerAngles.y;
			character.transform.rotation = currentRotation;
			
			// Duration is proportional to the angle, measured with the vertical part removed.
			var time = angle/character.RotateSpeed;
			
			LeanTween.rotateY(character.gameObject, targetRotationY, time, new Hashtable());
			
			StartWaitingTask(time);
		}
	}
	
	private void StartWaitingTask(float time)
	{
		if(currentTask != null)
		{
			currentTask.Stop();
		}
		currentTask = new Task(WaitForTime(time));
	}
	
	private IEnumerator WaitForTime(float time)
	{
		yield return new WaitForSeconds(time);
		currentTask.Stop();
		
		OnMoveEnd();
	}

	/// <summary>
	/// Resets to a no-op before calling, so a later move without a callback, or a second finish,
	/// can't call the old one again, and a move started from the callback keeps its own.
	/// </summary>
	private void OnMoveEnd()
	{
		System.Action moveDelegate = MoveDelegate;
		MoveDelegate = () => {};
		if(moveDelegate != null)
		{
			moveDelegate();
		}
	}
}
