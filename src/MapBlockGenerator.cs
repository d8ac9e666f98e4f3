/*
 * Fills its spot with a random block prefab, or uses an existing child block when the table is
 * empty, then wires its triggers so the first hit disables them all and runs the block's Interact.
 */
using UnityEngine;

public class MapBlockGenerator : MonoBehaviour
{

    [SerializeField]
    private MapTrigger[] triggers;
    [SerializeField]
    private MapBlock[] blockPrefabTable;

    private MapBlock block;

    // generate a map block from prefabs
    public void TryGenerateMapBlock()
    {
        if (blockPrefabTable.Length > 0)
        {
            MapBlock blockPrefab = blockPrefabTable[Random.Range(0, blockPrefabTable.Length)];
            block = Instantiate(blockPrefab);
            // The block is parented and zeroed locally so it sits exactly at the generator's
            // position and rotation.
            block.transform.parent = transform;
            block.transform.localPosition = Vector3.zero;
            block.transform.localRotation = Quaternion.identity;

            block.Initialize();
        }
        else
        {
            // May find nothing, which is why Interact checks for null.
            block = GetComponentInChildren<MapBlock>();
        }

        ListenToTriggers();
    }

    private void ListenToTriggers()
    {
        foreach (MapTrigger trigger in triggers)
        {
            // Each call adds another subscription, so calling TryGenerateMapBlock twice would run
            // Interact twice per trigger hit.
            trigger.OnTriggered += Interact;
        }
    }

    private void DisableTriggers()
    {
        foreach (MapTrigger trigger in triggers)
        {
            trigger.gameObject.SetActive(false);
        }
    }

    // call by OnTriggerEnter Delegate
    private void Interact()
    {
        // Turning the triggers off first makes the interaction happen only once.
        DisableTriggers();

        if (block != null)
        {
            block.Interact();
        }
    }
}
