/*
 * Finds a route between two grid cells of a RoomGridManager by flooding breadth-first outward from
 * the target. Each round gives newly reached cells the round number as their distance in grids.
 * Once the start is reached, the path is walked back from the start through neighbours one step
 * closer, so the returned queue runs from start to target. GetPath first treats obstacle cells as
 * impassable and retries through them only when that finds nothing. An unreachable start gives an
 * empty queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PathFindingHelper
{
    /// <summary>
    /// Distance from the target for every cell reached so far; rebuilt by each PathFinding call and
    /// read afterwards by GetPathQueue.
    /// </summary>
    private Dictionary<GridIndex, int> grids;
    /// <summary>
    /// Cells first reached in the current round, merged into grids only after the round, so this
    /// round's expansion sees earlier cells alone.
    /// </summary>
    private Dictionary<GridIndex, int> tempGrids;
    /// <summary>
    /// Round number during the flood, then reused as a countdown while the path is walked back.
    /// </summary>
    private int count;

    private RoomGridManager gridManager;
    public PathFindingHelper(RoomGridManager gridManager)
    {
        this.gridManager = gridManager;
    }

    public Queue<GridIndex> GetPath(GridIndex startGridIndex, GridIndex targetGridIndex)
    {
        // The first pass treats obstacle cells as walls; a second pass through them runs only when
        // the first returns an empty queue.
        Queue<GridIndex> queue = PathFinding(startGridIndex, targetGridIndex,false);
        if (queue.Count == 0)
        {
            queue = PathFinding(startGridIndex, targetGridIndex, true);
        }
        return queue;
    }

    private Queue<GridIndex> PathFinding(GridIndex startGridIndex, GridIndex targetGridIndex ,bool includeObstacle)
    {
        Queue<GridIndex> result = new Queue<GridIndex>();

        grids = new Dictionary<GridIndex, int>();
        count = 0;
        grids.Add(targetGridIndex, count);
        bool foundStart = false;
        while (!foundStart)
        {
            count += 1;
            tempGrids = new Dictionary<GridIndex, int>();

            foreach (var index in grids.Keys)
            {
                AddNeighbors(index,includeObstacle);
            }

            foreach (var index in tempGrids.Keys)
            {
                grids.Add(index, tempGrids[index]);
            }

            foreach (var index in grids.Keys)
            {
                if (index == startGridIndex)
                {
                    // The path is read back from the start's own step count.
                    count = grids[index];
                    result = GetPathQueue(startGridIndex);
                    foundStart = true;
                    break;
                }
            }

            // A round with no new cell means the flood has filled everything reachable without
            // meeting the start, so the result stays empty.
            if (tempGrids.Count == 0)
            {
                grids.Clear();
                break;
            }
        }

        return result;
    }

    private void AddNeighbors(GridIndex index,bool includeObstacle)
    {
        bool findNewNeighbors = true;
        foreach (var neighborIndex in GetNeighbors(index, includeObstacle))
        {
            findNewNeighbors = true;
            // Every stored value is at most count, so these checks skip any neighbour already in
            // grids or tempGrids; a new cell gets the current round as its distance.
            foreach (var gridIndex in grids.Keys)
            {
                if (gridIndex == neighborIndex)
                {
                    if (grids[gridIndex] <= count)
                    {
                        findNewNeighbors = false;
                        break;
                    }
                }
            }

            foreach (var gridIndex in tempGrids.Keys)
            {
                if (gridIndex == neighborIndex)
                {
                    if (tempGrids[gridIndex] <= count)
                    {
                        findNewNeighbors = false;
                        break;
                    }
                }
            }

            if (findNewNeighbors)
            {
                tempGrids.Add(neighborIndex, count);
            }
            
        }
    }

    /// <summary>
    /// Blocked and Empty cells are always skipped, and Obstacle cells are skipped unless
    /// includeObstacle is set.
    /// </summary>
    private List<GridIndex> GetNeighbors(GridIndex index, bool includeObstacle)
    {
        List<GridIndex> neighborList = new List<GridIndex>();
        foreach (var neighbor in gridManager.GetGrid(index).Neighbors)
        {
            if ((!includeObstacle) && neighbor.type == GridType.Obstacle)
            {
                continue;
            }
            if (neighbor.IsBlock)
            {
                continue;
            }

            if (neighbor.type == GridType.Empty)
            {
                continue;
            }


            neighborList.Add(neighbor.Index);
        }
        return neighborList;
    }

    private Queue<GridIndex> GetPathQueue(GridIndex enterance)
    {
        Queue<GridIndex> queue = new Queue<GridIndex>();
        var tempGrid = enterance;
        // With the start at distance 3 this enqueues cells at 3, 2, 1 and 0, ending on the target.
        while (count >= 0)
        {
            queue.Enqueue(tempGrid);
            tempGrid = GetPreviousRoomGrid(tempGrid);
            count -= 1;
        }

        return queue;
    }

    private GridIndex GetPreviousRoomGrid(GridIndex index)
    {
        List<GridIndex> neighborList = GetNeighbors(index, true);
        foreach (var neighbor in neighborList)
        {
            foreach (var indexKey in grids.Keys)
            {
                // The first neighbour holding count - 1 wins, so ties follow GetNeighbors order;
                // null comes back when none matches.
                if (indexKey == neighbor && grids[indexKey] == count - 1)
                {
                    return neighbor;
                }
            }
        }
        return null;
    }
}
