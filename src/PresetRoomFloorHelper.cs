/*
 * Returns the material of the first Renderer found on this object or its children.
 */
using UnityEngine;

public class PresetRoomFloorHelper : MonoBehaviour {

	public Material GetFloorMaterial()
	{
		return GetComponentInChildren<Renderer>().material;
	}

}
