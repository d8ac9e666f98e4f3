/*
 * Creates random animal prefabs under this object, each one set up with the scene's drag plane.
 * The prefab list is static and is built on first use from HousePrefabHelper. OnDestroy clears it,
 * so the next manager builds it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomAnimalManger : MonoBehaviour
{
	private static RandomList<FireFighterAnimal> animalPrefabs;
	[SerializeField]
	private DPCommon.DPPlaneController dragPlane;
	
	private void InitializeAnimalPrefabs()
	{
		if(animalPrefabs == null)
		{
			var prefabs = HousePrefabHelper.Instance.AnimalPrefabs;
			var list = new List<FireFighterAnimal>(prefabs);
			animalPrefabs = new RandomList<FireFighterAnimal>(list);
		}
	}
	
	private void OnDestroy()
	{
		animalPrefabs = null;
	}
	
	void Start ()
	{
		dragPlane.Init();
	}

	public FireFighterAnimal TryGenerateAnimalAt(Vector3 position, float chance)
	{
		FireFighterAnimal animal = null;

		if(Random.Range(0f, 1f) < 1)
		{
			animal = Instantiate(GetPrefab());
			// Must come before the animal's Start, which only adds handlers to the drag component
			// this call sets up.
			animal.SetDragPlane(dragPlane);
			animal.transform.parent = transform;
			animal.transform.position = position;
		}
		
		return animal;
	}
	
	private FireFighterAnimal GetPrefab()
	{
		InitializeAnimalPrefabs();
		
		return animalPrefabs.GetAny();
	}
}
