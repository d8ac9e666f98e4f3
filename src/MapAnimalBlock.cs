/*
 * A map block that spawns a set number of random animal prefabs at one end of a crossing on
 * Initialize and makes them all walk to the opposite end on Interact.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapAnimalBlock : MapBlock
{

    [SerializeField]
    private Transform startPoint;
    [SerializeField]
    private Transform endPoint;
    [SerializeField]
    private MapAnimal[] animalPrefabs;
    [SerializeField]
    private int animalAmount;

    private List<MapAnimal> animalList = new List<MapAnimal>();

    override public void Initialize()
    {
        InstantiateAnimals();
    }

    override public void Interact()
    {
        WalkAcrossStreet();
    }

    private void InstantiateAnimals()
    {
        List<int> xOffsets = new List<int> { -2, -1, 0, 1, 2 };
        RandomList<int> randomList = new RandomList<int>(xOffsets);

        // animalAmount is consumed down to zero, so a second call spawns nothing.
        while (animalAmount > 0)
        {
            --animalAmount;

            // 左右兩側的其中一側
            Vector3 position = startPoint.position;
            Vector3 eulerAngle = startPoint.eulerAngles;
            Vector3 targetPosition = endPoint.position;

            // About half the animals start at endPoint instead, facing its way and heading for
            // startPoint.
            if (Random.Range(0f, 1f) > 0.5f)
            {
                position = endPoint.position;
                eulerAngle = endPoint.eulerAngles;
                targetPosition = startPoint.position;
            }

            int xOffset = randomList.GetAny();
            // The same x shift goes to start and goal, so each animal walks a straight lane
            // parallel to the others.
            position.x += xOffset;
            targetPosition.x += xOffset;

            MapAnimal animalPrefab = animalPrefabs[Random.Range(0, animalPrefabs.Length)];
            // Spawned unparented, so the animals are not moved or destroyed with this block.
            MapAnimal newAnimal = Instantiate(animalPrefab);
            newAnimal.PutTo(position, eulerAngle);
            newAnimal.SetWalkTarget(targetPosition);

            animalList.Add(newAnimal);
        }
    }

    private void WalkAcrossStreet()
    {
        foreach (MapAnimal animal in animalList)
        {
            animal.Walk();
        }
    }
}
