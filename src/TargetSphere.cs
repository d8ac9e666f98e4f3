using UnityEngine;

/// <summary>
/// Empty component; it carries no state or behaviour of its own.
/// </summary>
public class TargetSphere : MonoBehaviour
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
