/*
 * Holds a set of model objects and shows or hides them all together by toggling each one's active
 * state.
 */
using UnityEngine;

public class ObstacleModelGroup : MonoBehaviour {

    [SerializeField]
    private GameObject[] models;

    public void HideModel() {
        foreach (var child in models) {
            child.SetActive(false);
        }
    }

    public void ShowModel()
    {
        foreach (var child in models)
        {
            child.SetActive(true);
        }
    }
}
