using UnityEngine;

/// <summary>
/// Marks mountain elements for ElementHolder; the empty methods add no behaviour.
/// </summary>
public class MountainHolder : ElementHolder
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
