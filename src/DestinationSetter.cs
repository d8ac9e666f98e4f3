/*
 * On start, publishes this scene's house type as the static current house type.
 */
using UnityEngine;

public class DestinationSetter : MonoBehaviour {
    [SerializeField] private HouseType houseType;

    void Start()
    {
        HouseLevel.CurrentHouseType = houseType;
    }
}
