using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fills every ElementHolder below this object with a copy of a prefab chosen from the enabled
/// ones.
/// </summary>
public class ElementsSetter : MonoBehaviour
{

    /* How to use:
	 * 
	 * Add this Script to a object and add child objects with an ElementHolder component in it
	 * Add all possible elements to the elementsList
	 * 
	 * When Awake is called, the objects will be instantiated to a random position in the element list.
	 * Every time a element in the elementsList is used, it moves to the end of the list and all elements move one step ahead. 
	 * 
	 * This way it is guaranteed that each element in the list will be used
	 * but the order of the objects will be random.
	 * 
	 * */

    [System.Serializable]
    public class ElementTuple
    {
        public GameObject elementPrefab;
        public bool enabled = false;
    }

    public List<ElementTuple> elementsList; // A list of all elements
    private List<GameObject> selectedElements;

    // Use this for initialization
    void Awake()
    {
        selectedElements = new List<GameObject>();

        foreach (ElementTuple tuple in elementsList)
        {
            // Only enabled entries with a prefab count.
            if (tuple.enabled && tuple.elementPrefab != null)
            {
                selectedElements.Add(tuple.elementPrefab);
            }
        }

        // With one or no candidates, nothing is placed.
        if (selectedElements.Count > 1)
            SetElementInChildren(transform);

    }

    // Search the children for game objects ElementHolder and instantiates a object from the elementsList at its position and rotation.
    void SetElementInChildren(Transform node)
    {
        // The search stops at a holder, so holders nested inside another holder are not filled.
        foreach (Transform child in node)
        {
            if (child.GetComponent<ElementHolder>() != null)
            {
                int index = Random.Range(0, (selectedElements.Count) - 1);
                GameObject element = Instantiate(selectedElements[index]);
                element.transform.position = child.transform.position;
                element.transform.rotation = child.transform.rotation;
                element.transform.localScale = child.transform.localScale;
                // Pose and scale are copied first; setting the parent keeps those world values.
                element.transform.parent = child.transform;
                GameObject usedPrefab = selectedElements[index];
                selectedElements.RemoveAt(index);
                // The used prefab moves to the back of the list; the others shift forward by one.
                selectedElements.Add(usedPrefab);
            }
            else
            {
                SetElementInChildren(child);
            }
        }
    }
}
