/*
 * Builds and owns the cell grid of one room. LoadRoomData reads a RoomInfo by id and creates an m
 * by n table of RoomGrid cells linked to their side neighbours. It copies each cell's type from
 * the flat type table, then asks child generators for blocks, walls with entrance and exit, an
 * animal, obstacles and floor decorations. Later steps read and rewrite cell types set by earlier
 * ones, so that order matters. Other code queries cells through GetGrid and the entrance, exit,
 * animal and window accessors, and ClearRoomData destroys what was generated.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomGridManager : MonoBehaviour {
    private BlockGenerator blockGenerator;
    private ObstacleGenerator obstacleGenerator;
    private RoomEntranceManager entranceManager;
    protected RoomExitManager exitManger;
    private RoomAnimalManger animalManager;
    protected RoomWallHelper wallHelper;
    protected GridIndex firefighterWindowGrid;
    protected GridIndex animalWindowGrid;

    /// <summary>
    /// Indexed [row, column] and filled by InitializeGrids; most accessors assume LoadRoomData has
    /// already run.
    /// </summary>
    protected RoomGrid[,] gridTable;
    private GridIndex gridSize; // m is row, n is col, i.e. m * n

    /// <summary>
    /// Animal spawned by GenerateAnimal, or null when the roll failed or the room has no Animal
    /// cell; handed out by GetAnimalToSave.
    /// </summary>
    private FireFighterAnimal animal;

    public RoomEntrance Entrance
    {
            get;
            protected set;
    }

    public RoomExit Exit
    {
            get;
            protected set;
    }

    private Vector3 gridScale;
    /// <summary>
    /// Instantiates one cell per slot of a fresh table and links neighbours only after all cells
    /// exist, since linking looks up adjacent slots.
    /// </summary>
    private void InitializeGrids(GridIndex size) {
        gridSize = size;
        gridTable = new RoomGrid[size.m, size.n];
        InitializeGridScale();
        for (int i=0; i<size.m; ++i) {
            for (int j=0; j<size.n; ++j) {
                gridTable[i, j] = InstantiateNewGrid(new GridIndex(i, j));
            }
        }
        SetNeighbors();
    }

    private void InitializeGridScale()
    {
        var grid = Instantiate(HousePrefabHelper.Instance.GridPrefab);
        // Cell spacing is the fixed 2 units set here, not read from the prefab instance, which is
        // destroyed right away.
        gridScale = new Vector3(2, 2, 2);
        DestroyImmediate(grid.gameObject);
    }

    private RoomGrid InstantiateNewGrid(GridIndex index) {
        var grid = Instantiate(HousePrefabHelper.Instance.GridPrefab);
        
        // Column maps to +x and row to -z, each multiplied by the 2-unit spacing; cell (1, 2)
        // lands at local (4, 0, -2).
        Vector3 position = new Vector3(index.n, 0, -index.m);
        position.x *= gridScale.x;
        position.z *= gridScale.z;

        grid.Index = index;
        grid.transform.parent = this.transform;
        grid.transform.localPosition = position;
        grid.transform.localScale = Vector3.one;

        // Read after parenting, so GridPosition holds the cell's world position.
        grid.GridPosition = grid.transform.position;
        return grid;
    }

    private void SetNeighbors() {
        int length_i = gridTable.GetLength(0);
        int length_j = gridTable.GetLength(1);

        for (int i = 0; i < length_i; i++) {
            for (int j = 0; j < length_j; j++) {
                SetNeighborsForGird(gridTable[i, j]);
            }
        }
    }

    /// <summary>
    /// Links up to four side neighbours; out-of-range indices come back null from GetGrid and are
    /// dropped, so a corner cell gets two neighbours and an edge cell three.
    /// </summary>
    private void SetNeighborsForGird(RoomGrid grid) {
        GridIndex index = grid.Index;
        var neighbors = new List<RoomGrid>();
        var neighborsIndex = new List<GridIndex>();
        neighborsIndex.Add(new GridIndex(index.m - 1, index.n));
        neighborsIndex.Add(new GridIndex(index.m + 1, index.n));
        neighborsIndex.Add(new GridIndex(index.m, index.n - 1));
        neighborsIndex.Add(new GridIndex(index.m, index.n + 1));
        
        foreach (var neighborIndex in neighborsIndex)
        {
            var neighbor = GetGrid(neighborIndex);
            if(neighbor != null) {
                neighbors.Add(neighbor);
            }
        }
            
        grid.Neighbors = neighbors.ToArray();
    }

    /// <summary>
    /// Returns null for any index outside the table, which lets callers probe neighbours without
    /// their own bounds checks.
    /// </summary>
    public RoomGrid GetGrid(GridIndex index) {
        RoomGrid grid = null;
        if (index.m >= 0 && index.m < gridSize.m && index.n >= 0 && index.n < gridSize.n)
            grid = gridTable[index.m, index.n];

        return grid;
    }

    public virtual ExitType LoadRoomData(int id, bool lastRoom = false) {
        RoomInfoReader reader = new RoomInfoReader();
        RoomInfo info = reader.ReadRoom(id);
        InitializeGenerators();
        InitializeGrids(info.size);
        for (int i = 0; i < info.gridTypeTable.Length;i++ ) {
            // The flat type table is row-major: with 4 columns, entry 9 goes to row 2, column 1.
            GridIndex index = new GridIndex(i / info.size.n, i % info.size.n);
            RoomGrid child = GetGrid(index);
            child.type = info.gridTypeTable[i];
        }

        firefighterWindowGrid = info.firefighterWindowGrid;
        animalWindowGrid = info.animalWindowGrid;
        // GenerateAnimal turns spare Animal cells into Obstacle cells before GenerateObstacles
        // looks for them, and floor objects come last so cells reverted to Path also get
        // decorations.
        GenerateBlocks();
        GenerateWall(info);
        GenerateAnimal(lastRoom);
        GenerateObstacles();
        GenerateFloorObjects();
        return info.exitType;
    }

    private void InitializeGenerators() {
        blockGenerator = GetComponentInChildren<BlockGenerator>();
        obstacleGenerator = GetComponentInChildren<ObstacleGenerator>();
        entranceManager = GetComponentInChildren<RoomEntranceManager>();
        exitManger = GetComponentInChildren<RoomExitManager>();
        animalManager = GetComponentInChildren<RoomAnimalManger>();
        wallHelper = GetComponentInChildren<RoomWallHelper>();
    }

    /// <summary>
    /// Destroys generated objects immediately by component type, with the grid cells last.
    /// </summary>
    public void ClearRoomData() {
        foreach (var child in GetComponentsInChildren<RoomBlock>()) {
            DestroyImmediate(child.gameObject);
        }
        foreach (var child in GetComponentsInChildren<RoomObstacle>()) {
            DestroyImmediate(child.gameObject);
        }
        foreach (var child in GetComponentsInChildren<RoomEntrance>()) {
            DestroyImmediate(child.gameObject);
        }
        foreach (var child in GetComponentsInChildren<RoomExit>()) {
            DestroyImmediate(child.gameObject);
        }
        foreach (var child in GetComponentsInChildren<FireFighterAnimal>()) {
            DestroyImmediate(child.gameObject);
        }
        foreach (var child in GetComponentsInChildren<RoomGrid>()) {
            DestroyImmediate(child.gameObject);
        }
    }

    protected virtual void GenerateWall(RoomInfo info)
    {
        GenerateEntrance(info.entranceType);
        GenerateExit(info.exitType);
        var roomConfigName = new List<string>();
        roomConfigName.Add(info.entranceType.ToString());
        roomConfigName.Add(info.exitType.ToString());
        wallHelper.GenerateWall(roomConfigName.ToArray());
    }

    private void GenerateEntrance(EntranceType type) {
        Entrance = entranceManager.GenerateEntranceAt(GetEntranceGrid(), type);
    }

    /// <summary>
    /// Scans every cell without stopping, so with several Entrance cells the last one in row-major
    /// order is returned; null when there is none.
    /// </summary>
    public RoomGrid GetEntranceGrid() {
        RoomGrid grid = null;
        foreach (var child in gridTable) {
            if (child.type == GridType.Entrance) {
                grid = child;
            }
        }
        return grid;
    }

    private void GenerateExit(ExitType type) {
        // No exit object is made for ExitType.None, and Exit keeps whatever value it had.
        if (type != ExitType.None)
        {
            var exitGrid = GetExitGrid();
            Exit = exitManger.GenerateExitAt(exitGrid, type);
            Exit.Index = exitGrid.Index;
        }
    }

    /// <summary>
    /// Unlike GetEntranceGrid, this stops at the first Exit cell in row-major order.
    /// </summary>
    protected RoomGrid GetExitGrid()
    {
        RoomGrid grid = null;
        foreach (var child in gridTable)
        {
            if (child.type == GridType.Exit)
            {
                grid = child;
                break;
            }
        }
        return grid;
    }

    public virtual Material GetWallSharedMaterial()
    {
        return wallHelper.GetSharedMaterial();
    }

    /// <summary>
    /// Takes the shared material of the first cell with a renderer and sets its _Blend to 0, which
    /// changes it for every renderer sharing it; returns null if no cell has a renderer.
    /// </summary>
    public virtual Material GetFloorSharedMaterial() {
        Material material = null;
        Renderer renderer;
        foreach (var child in gridTable) {
            renderer = child.GetComponentInChildren<Renderer>();
            if(renderer != null) {
                material = renderer.sharedMaterial;
                material.SetFloat("_Blend", 0);
                break;
            }
        }
        return material;

    }

    public void ObstacleInteract() {
        obstacleGenerator.Interact();
    }

    protected virtual void GenerateBlocks() {
        var blockGrids = new List<RoomGrid>();
        for (int i = 0; i < gridSize.m; i++) {
            for (int j = 0; j < gridSize.n; j++) {
                // Maybe and Block cells both go to the block generator, together with the full
                // grid size.
                if(gridTable[i, j].type == GridType.Maybe || gridTable[i, j].type == GridType.Block) {
                    blockGrids.Add(gridTable[i, j]);
                }
            }
        }
        blockGenerator.GenerateBlocks(gridSize, blockGrids);
    }

    private void GenerateObstacles() {
        var obstacleGrids = new List<RoomGrid>();
        RoomGrid grid;
        int length_i = gridTable.GetLength(0);
        int length_j = gridTable.GetLength(1);
        for (int i = 0; i < length_i; i++) {
            for (int j = 0; j < length_j; j++) {
                grid = gridTable[i, j];
                if (grid.type == GridType.Obstacle && grid.Obstacle == null)
                {
                    obstacleGrids.Add(grid);
                }
            }
        }

        // One random candidate is tried at chance 1.0 and every other at 0.7, and a candidate left
        // without an obstacle becomes Path. With 4 candidates, one is placed and each of the other
        // 3 stays about 70% of the time.
        if (obstacleGrids.Count > 0) {
            int index = Random.Range(0, obstacleGrids.Count);
            for (int i = 0; i < obstacleGrids.Count; i ++ ) {
                if(i == index) {
                    obstacleGrids[i].Obstacle = obstacleGenerator.TryGenerateObstacleAt(obstacleGrids[i].GridPosition, 1.0f);
                }
                else
                {
                    obstacleGrids[i].Obstacle = obstacleGenerator.TryGenerateObstacleAt(obstacleGrids[i].GridPosition, 0.7f);
                    
                    if (obstacleGrids[i].GetObstacleType() == ObstacleType.None)
                    {
                        obstacleGrids[i].type = GridType.Path;
                    }
                }
            }
        }
    }

    protected virtual void GenerateFloorObjects()
    {
        var floorObjectPrefabs = HousePrefabHelper.Instance.FloorObjectPrefabs;
        RoomGrid grid;
        int length_i = gridTable.GetLength(0);
        int length_j = gridTable.GetLength(1);
        for (int i = 0; i < length_i; i++)
        {
            for (int j = 0; j < length_j; j++)
            {
                grid = gridTable[i, j];
                // Path cells get a random decoration 80% of the time.
                if (grid.type == GridType.Path && Random.Range(0.0f, 1.0f) < 0.8f)
                {
                    RoomFloorObject roomFloorObject = Instantiate<RoomFloorObject>(floorObjectPrefabs[Random.Range(0, floorObjectPrefabs.Length)]);
                    roomFloorObject.transform.parent = grid.transform;
                    roomFloorObject.transform.localPosition = Vector3.zero;
                    roomFloorObject.transform.localRotation = Quaternion.identity;
                }
            }
        }
    }

    public void TryChangeWindowGrid() {
        
        // (-1, -1) marks a room without that window. Otherwise the window cell becomes walkable
        // Path and its GridPosition is raised by 0.4 on every call.
        if(firefighterWindowGrid != new GridIndex(-1, -1)) {
             GetGrid(firefighterWindowGrid).type = GridType.Path;
            GetGrid(firefighterWindowGrid).GridPosition += new Vector3(0.0f, 0.4f, 0.0f);
        }
        
        if (animalWindowGrid != new GridIndex(-1, -1))
        {
            GetGrid(animalWindowGrid).type = GridType.Path;
        GetGrid(animalWindowGrid).GridPosition += new Vector3(0.0f, 0.4f, 0.0f);
          
        }  
    }

    private void GenerateAnimal(bool lastRoom) {
        var grid = GetAnimalGrid();
        if (grid != null) {
            // The last room always rolls at 1.0 and other rooms at 0.5; a failed roll frees the
            // cell as Path.
            animal = animalManager.TryGenerateAnimalAt(grid.GridPosition, lastRoom?1.0f:0.5f);
            if (animal == null) {
                grid.type = GridType.Path;
            }
        }

    }

    /// <summary>
    /// Returns (-1, -1) when the room has no firefighter window.
    /// </summary>
    public GridIndex GetWindowsGridForFirefigther() {
        return firefighterWindowGrid;
    }

    public GridIndex GetWindowsGridForAnimal() {
        return animalWindowGrid;
    }

    /// <summary>
    /// Picks one Animal cell at random and rewrites every other Animal cell, 60% to Obstacle and
    /// 40% to Path. Because this changes the grid, a second call finds at most the one cell kept
    /// before.
    /// </summary>
    public RoomGrid GetAnimalGrid() {
        var animalGirds = new List<RoomGrid>();
        RoomGrid grid;
        int length_i = gridTable.GetLength(0);
        int length_j = gridTable.GetLength(1);
        for (int i = 0; i < length_i; i++) {
            for (int j = 0; j < length_j; j++) {
                grid = gridTable[i, j];
                if (grid.type == GridType.Animal) {
                    animalGirds.Add(grid);
                }
            }
        }
        
        RoomGrid animalGrid = null;
        if (animalGirds.Count > 0) {

            int index = Random.Range(0, animalGirds.Count);
            animalGrid = animalGirds[index];
            for (int i = 0; i < animalGirds.Count; i++) {
                if(i != index) {
                    if (Random.Range(0, 1.0f) < 0.6f) {
                        animalGirds[i].type = GridType.Obstacle;
		            }
		            else {
                        animalGirds[i].type = GridType.Path;
		            }

                }
            }
        }
        return animalGrid;
    }

    public FireFighterAnimal GetAnimalToSave()
    {
            return animal;
    }

    /// <summary>
    /// After loading, at most one Animal cell remains because of GetAnimalGrid's rewrite, so this
    /// call returns that cell and turns it into Path.
    /// </summary>
    public void RemoveAnimalGrid()
    {
            var grid = GetAnimalGrid();
            if (grid != null)
            {
                    grid.type = GridType.Path;
            }
    }

}
