/*
 * Spawns random obstacle prefabs from HousePrefabHelper under this object and forwards interaction
 * to every RoomObstacle among its children. TryGenerateObstacleAt returns null when the chance
 * roll fails, so callers must handle a missing obstacle.
 */
using UnityEngine;

public class ObstacleGenerator : MonoBehaviour {
    
    public RoomObstacle TryGenerateObstacleAt(Vector3 position, float chance = 0.8f) {
            RoomObstacle obstacle = null;
            if (Random.Range(0,1.0f) < chance) {
            obstacle = Instantiate(GetPrefab());
                obstacle.transform.parent = transform;
                obstacle.transform.position = position;
            }
            return obstacle;
    }

    public void Interact() {
        foreach (var child in GetComponentsInChildren<RoomObstacle>()) {
            child.Intaract();
        }
    }

    private RoomObstacle GetPrefab() {
            var obstaclePrefabs = HousePrefabHelper.Instance.ObstaclePrefabs;
        return obstaclePrefabs[Random.Range(0, obstaclePrefabs.Length)];
    }
}
