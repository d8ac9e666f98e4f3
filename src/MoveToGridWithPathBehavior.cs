/*
 * Extends the one-cell move for RoomGridWithPath cells: the character walks to the cell's nearest
 * path point and then asks the cell for a path toward finishDir. Other cells use the base rotate,
 * walk and rotate sequence.
 */
using UnityEngine;

public class MoveToGridWithPathBehavior : MoveToGridBehavior
{
	
	private RoomGridWithPath nextGrid;

	public MoveToGridWithPathBehavior(RoomCharacter character) : base(character)
	{
		this.character = character;
		moveBehavior = new CharacterMoveBehavior(character);
	}


	#region work with path
	public override void MoveToGrid(RoomGrid grid, Vector3 finishDir, System.Action completeDelegate = null)
	{
		// This nextGrid is separate from the base class's private field, which only the base
		// MoveToGrid sets.
		nextGrid = grid as RoomGridWithPath;
		this.finishDir = finishDir;
		this.MoveDelegate = completeDelegate;

		if(nextGrid != null)
		{
			MoveToNextGrid();
		}
		else
		{
			base.MoveToGrid(grid, finishDir, completeDelegate);
		}
	}

	private void MoveToNextGrid()
	{
		moveBehavior.WalkTo(nextGrid.GetNearestPointPosition(), ChoosePath);
	}

	private void ChoosePath()
	{
		nextGrid.GetPath(character.transform.position, finishDir);
	}
	#endregion

}
