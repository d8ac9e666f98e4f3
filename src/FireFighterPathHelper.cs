/*
 * Walks a firefighter through a room grid one cell at a time. A queue of grid indices is planned
 * to the animal's cell, or to the exit if there is no animal, or to the firefighter's window cell.
 * Each step moves the firefighter's nextGrid into currentGrid, dequeues the next index and walks
 * there with CheckExit as the completion, which either ends the route or takes the next step.
 * fireFighter.nextGrid is shared with the firefighter, which reads it to decide what to do on the
 * next cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FireFighterPathHelper
{
	private Queue<GridIndex> path;
	private RoomGrid currentGrid;
	private bool searchAnimal;
	private bool isWindowPath;
	private bool lastRoom;
	private Transform model;
	private RoomGridManager gridManager;
	private FireFighter fireFighter;

	/// <summary>
	/// Empty placeholders until StartPathFinding and WalkToWindow store the real completions.
	/// </summary>
	private System.Action FindPathDelegate = delegate { };
	private System.Action WindowPathDelegate = delegate { };
	
	public FireFighterPathHelper(FireFighter fireFighter) 
	{
		this.fireFighter = fireFighter;
		model = fireFighter.Model.transform;
	}
	
	#region work with path
	/// <summary>
	/// Starts from the entrance grid, which also becomes the firefighter's nextGrid so the first
	/// step moves it into currentGrid.
	/// </summary>
	public void StartPathFinding(RoomGridManager gridManager, bool lastRoom, System.Action completeDelegate)
	{
		FindPathDelegate = completeDelegate;
		this.lastRoom = lastRoom;
		this.gridManager = gridManager;
		
		currentGrid = gridManager.GetEntranceGrid();
		fireFighter.nextGrid = currentGrid;
		
		InitializePath();
		
		TryGoToNextGrid();
	}
	
	/// <summary>
	/// Targets the animal grid if there is one, else the exit, and records that choice for
	/// CheckExit. The first queued index is dropped before walking; Dequeue throws on an empty
	/// queue, so GetPath must return at least one entry.
	/// </summary>
	private void InitializePath()
	{
		GridIndex startIndex = currentGrid.Index;
		GridIndex target;
		
		RoomGrid animalGrid = gridManager.GetAnimalGrid();
		if(animalGrid != null)
		{
			searchAnimal = true;
			target = animalGrid.Index;
		}
		else
		{
			searchAnimal = false;
			target = gridManager.Exit.Index;
		}
		
		PathFindingHelper pathHelper = new PathFindingHelper(gridManager);
		path = pathHelper.GetPath(startIndex, target);
		path.Dequeue();
	}
	
	private void InitializePathToWindow()
	{
		GridIndex startIndex = currentGrid.Index;
		GridIndex windowIndex = gridManager.GetWindowsGridForFirefigther();

		PathFindingHelper pathHelper = new PathFindingHelper(gridManager);
		path = pathHelper.GetPath(startIndex, windowIndex);
		path.Dequeue();
	}
	
	/// <summary>
	/// currentGrid must take the old nextGrid before nextGrid is overwritten with the dequeued
	/// cell.
	/// </summary>
	private void TryGoToNextGrid()
	{
		currentGrid = fireFighter.nextGrid;

		GridIndex nextIndex = path.Dequeue();
		fireFighter.nextGrid = gridManager.GetGrid(nextIndex);

		WalkToNextGrid();
	}
	
	/// <summary>
	/// In the last room, with no window walk in progress, the route ends here; otherwise the path
	/// is planned again from currentGrid.
	/// </summary>
	public void FindPathToNextRoom()
	{
		fireFighter.Head.StopLookingAt();
		if(lastRoom && isWindowPath == false)
		{
			FindPathFinish();
		}
		else
		{
			isWindowPath = false;
			InitializePath();
			TryGoToNextGrid();
		}
	}
	#endregion
	
	#region Animate
	public void WalkToNextGrid()
	{
		fireFighter.ThinkingBubble.ShowBubble(BubbleType.None);
		fireFighter.WalkTo(fireFighter.nextGrid.GridPosition, GetFinishRotation(), CheckExit, AnimalMoveType.Walk);
	}
	
	public void WalkToWindow(System.Action completeDelegate)
	{
		isWindowPath = true;
		WindowPathDelegate = completeDelegate;

		InitializePathToWindow();
		TryGoToNextGrid();
	}
	#endregion
	/// <summary>
	/// Returns the position of the cell after the next one, from Peek without dequeuing, as the
	/// point to face on arrival, or null when the queue is empty.
	/// </summary>
	private Vector3? GetFinishRotation()
	{
		RoomGrid nextNextGrid = null;
		if(path != null && path.Count > 0)
		{
			GridIndex index = path.Peek();
			nextNextGrid = gridManager.GetGrid(index);
		}
		
		Vector3? finishRotation = null;
		if(nextNextGrid != null)
		{
			finishRotation = nextNextGrid.GridPosition;
		}
		return finishRotation;
	}
	
	/// <summary>
	/// An exit ends the route only while no animal is being searched for; reaching the window cell
	/// ends a window walk; any other cell continues with the next step.
	/// </summary>
	private void CheckExit()
	{
		if(searchAnimal == false && fireFighter.nextGrid.IsExit)
		{
			FindPathFinish();
		}
		else if(isWindowPath && fireFighter.nextGrid.Index == gridManager.GetWindowsGridForFirefigther())
		{
			WindowPathFinish();
		}
		else
		{
			TryGoToNextGrid();
		}
	}
	
	private void FindPathFinish()
	{
		FindPathDelegate.Invoke();
	}
	
	private void WindowPathFinish()
	{
		isWindowPath = false;
		WindowPathDelegate.Invoke();
	}
}
