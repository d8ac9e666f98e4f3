/*
 * Component whose Start and Update are empty, so attaching it adds no behaviour.
 */
using UnityEngine;

public class SoundsSet : MonoBehaviour
{
   
    void Start()
    {

    }

    void Update()
    {

    }
}
