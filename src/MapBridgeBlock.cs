/*
 * A map block whose interaction plays the assigned bridge animation; it needs no setup.
 */
using UnityEngine;

public class MapBridgeBlock : MapBlock {

    [SerializeField]
    private Animation bridge;

    public override void Initialize()
    {
    }

    public override void Interact()
    {
        bridge.Play();
    }
}
