/*
 * Populates a room with fires: if no RoomFire exists under this object, one is instantiated at
 * each FirePosition child and lit by chance, weak and paused.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomFireGenerator : MonoBehaviour 
{
    [SerializeField]
    private RoomFire firePrefab;
	
	private FirePosition[] firePositions;

    [SerializeField]
    private bool createFireAutomaticly = true;
	
	public RoomFireGenerator(){
		
	}

    void Start()
    {
        if (createFireAutomaticly)
        {
            TryGenerateFire();
        }
    }

    public RoomFire[] TryGenerateFire(float chance = 0.4f)
    {
        // Existing fires short-circuit generation, so repeat calls return the same fires instead
        // of spawning more.
        List<RoomFire> roomFires = new List<RoomFire>(GetComponentsInChildren<RoomFire>());
        if (roomFires.Count == 0)
        {
            firePositions = GetComponentsInChildren<FirePosition>();
            if (firePositions.Length > 0 && firePrefab != null)
            {
                foreach (FirePosition position in firePositions)
                {
                    roomFires.Add(GenerateFireAt(position.transform, chance));
                }
            }
            if (roomFires.Count == 0)
            {
                Debug.LogWarning("FireOnObjectGenerator: there is no fire position attached to " + gameObject.name);
            }
        }
        return roomFires.ToArray();
    }

    RoomFire GenerateFireAt(Transform firePosition, float chance)
    {
        RoomFire fire = Instantiate(firePrefab);
        // A unit local transform makes the fire take on the position's placement and scale.
        fire.transform.parent = firePosition;
        fire.transform.localPosition = Vector3.zero;
        fire.transform.localRotation = Quaternion.identity;
        fire.transform.localScale = Vector3.one;
        fire.Initialize();
        // With the default chance of 0.4, about four in ten positions are lit; the rest are still
        // returned, unlit.
        if (Random.Range(0f, 1f) < chance)
        {
            fire.StartFire(Random.Range(0.1f, 0.2f), true);
        }
        return fire;
    }
}
