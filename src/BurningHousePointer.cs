/*
 * Chooses how the route ends. When random burning houses are on and candidates exist, one random
 * child of possibleBurningHousesParent is replaced by a burning house prefab; otherwise the fixed
 * end point area is shown. The new house is handed to PathLogic only if it has a box collider in
 * its children.
 */
using UnityEngine;

public class BurningHousePointer : MonoBehaviour {
    public GameObject endPointArea;
    public Transform possibleBurningHousesParent;
    
    public void ActivateBurningHouse()
    {
        if (RandomBurningHouseIsEnabled())
        {
            // The integer Random.Range excludes its upper bound, so every child can be picked:
            // with 4 children, the index runs from 0 to 3.
            GameObject goodBurningHouseTemplate = possibleBurningHousesParent.GetChild(Random.Range(0, possibleBurningHousesParent.childCount)).gameObject;
            GameObject burningHouse = Instantiate(Resources.Load("BurningHouses/BurningHouse1")) as GameObject;
            burningHouse.transform.position = goodBurningHouseTemplate.transform.position;
            burningHouse.transform.rotation = goodBurningHouseTemplate.transform.rotation;
            // The new house takes the template's position, rotation and parent before the template
            // is destroyed.
            burningHouse.transform.parent = goodBurningHouseTemplate.transform.parent;
            Destroy(goodBurningHouseTemplate);

            BoxCollider burningCollider = burningHouse.GetComponentInChildren<BoxCollider>();
            if (burningCollider != null)
            {
                burningCollider.enabled = true;
                burningCollider.gameObject.layer = LayerMask.NameToLayer("Collidable");
                PathLogic.Instance.burningHouse = burningHouse;
            }
        }
        else
        {
            endPointArea.SetActive(true);
        }
    }

    private bool RandomBurningHouseIsEnabled()
    {
        // All three conditions must hold, so an unset or empty parent falls back to the end point
        // area even when the feature is on.
        return PathLogic.Instance.randomBurningHouseEnabled && possibleBurningHousesParent != null && possibleBurningHousesParent.childCount > 0;
    }
}
