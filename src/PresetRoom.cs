/*
 * Collects every PresetRoomObjectGenerator on this room or beneath it and tells each one to
 * generate its room object.
 */
using UnityEngine;

public class PresetRoom : MonoBehaviour {
	private PresetRoomObjectGenerator[] prefabGenerators;

	public void InstantiateRoomPrefabs() {
		prefabGenerators = GetComponentsInChildren<PresetRoomObjectGenerator>();
		foreach (var prefabGenerator in prefabGenerators) {
			prefabGenerator.GenerateRoomObject();
		}
	}
}
