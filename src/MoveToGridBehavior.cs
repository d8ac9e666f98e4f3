/*
 * Moves a character one grid cell in three chained steps: turn toward the cell, walk onto it, turn
 * toward finishDir, then fire the completion passed to MoveToGrid. Movement is delegated to a
 * CharacterMoveBehavior created per instance.
 */
using UnityEngine;

public class MoveToGridBehavior
{
	protected RoomCharacter character;
	protected CharacterMoveBehavior moveBehavior;
	protected Vector3 finishDir;
	private RoomGrid nextGrid;

	protected System.Action MoveDelegate = delegate { };

	public MoveToGridBehavior(RoomCharacter character)
	{
		this.character = character;
		moveBehavior = new CharacterMoveBehavior(character);
	}

	#region work with path
	/// <summary>
	/// Replaces any completion still pending from an earlier move.
	/// </summary>
	public virtual void MoveToGrid(RoomGrid grid, Vector3 finishDir, System.Action completeDelegate = null)
	{
		nextGrid = grid;
		this.finishDir = finishDir;
		this.MoveDelegate = completeDelegate;

		RotateToNextGrid();
	}

	private void RotateToNextGrid()
	{
		moveBehavior.RotateTo(nextGrid.GridPosition, OnRotateToNextGridFinish);

	}

	private void OnRotateToNextGridFinish()
	{
		moveBehavior.WalkTo(nextGrid.GridPosition, OnWalkToNextGridFinish);
	}

	private void OnWalkToNextGridFinish()
	{
		moveBehavior.RotateTo(finishDir, OnMoveFinish);
	}

	/// <summary>
	/// When finishDir is within 0.1 units of the character it falls back to a point two units
	/// ahead, so there is still a direction to face.
	/// </summary>
	private Vector3 GetFinishRotation()
	{
		Vector3 finishRotation = finishDir;
		if(Vector3.Distance(character.transform.position, finishDir) < 0.1f)
		{
			finishRotation = character.transform.position +  character.transform.forward * 2;
		}
		return finishRotation;
	}
	#endregion
	
	protected void OnMoveFinish()
	{
		// Resets then invokes, so each completion fires once and a move started from it keeps its own.
		System.Action moveDelegate = MoveDelegate;
		MoveDelegate = delegate { };
		if(moveDelegate != null)
			moveDelegate.Invoke();
	}
}
