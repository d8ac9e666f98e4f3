/*
 * Base for map blocks, with empty hooks: Initialize runs after a block is spawned and Interact
 * when one of its generator's triggers fires.
 */
using UnityEngine;

public class MapBlock : MonoBehaviour
{

    virtual public void Initialize()
    {
    }

    virtual public void Interact()
    {
    }
}
