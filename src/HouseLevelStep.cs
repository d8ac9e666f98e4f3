/*
 * Base class for the scripted steps of a house level: the public StartStep stores the room list,
 * platform and completion callback before calling the subclass's StartStep, and StepEnd reports
 * completion.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class HouseLevelStep : MonoBehaviour 
{
	protected List<RoomScene> roomList;
	protected FireTruckPlatform platform;
	protected Action StepCompleteDelegate = delegate{};

	public void StartStep(List<RoomScene> roomList, FireTruckPlatform platform, Action completeDelegate)
	{
		this.StepCompleteDelegate = completeDelegate;
		this.roomList = roomList;
		this.platform = platform;

		StartStep();
	}

	protected abstract void StartStep();

	protected virtual void StepEnd()
	{
		StepCompleteDelegate.Invoke();
	}
}
