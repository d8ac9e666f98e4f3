/*
 * Base obstacle whose model is removed in stages. Start points currentIndex at the last model
 * group. Each TryHideModel lowers it and shows only the groups up to that index, and reaching -1
 * fires the destroy callback that owners set through SetDestroyDelegate. Subclasses override
 * Intaract and TryHideModel.
 */
using UnityEngine;

public class RoomObstacle : MonoBehaviour {
      [SerializeField]
      private ObstacleType type;
      public ObstacleType Type
      {
        get
        {
            return type;
        }
      }

    /// <summary>
    /// Defaults to a no-op so it can be invoked without a null check.
    /// </summary>
    private System.Action DestroyDelegate = () => { };

    [SerializeField]
    protected ObstacleModelGroup[] obstacleGroups;
    protected int currentIndex = -1;


    protected virtual void Start()
    {
        currentIndex = obstacleGroups.Length - 1;
    }

    public void SetDestroyDelegate(System.Action completeDelegate) {
        DestroyDelegate = completeDelegate;
    }

    public virtual void Intaract()
    {
    }

    public virtual void TryHideModel() {
        // With 3 groups the sequence is 1 then 0 then -1, which hides the last group and fires the
        // callback; any later call fires it again.
        currentIndex -= 1;
        if (currentIndex >= -1) {
            ShowModel(currentIndex);
            if (currentIndex == -1)
            {
                OnDestroyAnimationFinish();
            }
        }
        else {
            OnDestroyAnimationFinish();
       }
    
    }

    /// <summary>
    /// Resets to a no-op after running, so each registered callback runs once and later calls do
    /// nothing until a new one is set.
    /// </summary>
    protected void OnDestroyAnimationFinish()
    {
        DestroyDelegate();
        DestroyDelegate = () => { };
    }

    /// <summary>
    /// Groups at or below index are shown and the rest hidden, so -1 hides them all.
    /// </summary>
    protected void ShowModel(int index) {
        for (int i = 0; i < obstacleGroups.Length; i++) {
            if (i <= index) {
                obstacleGroups[i].ShowModel();
            }
            else {
                obstacleGroups[i].HideModel();

            }
        }
        
            
    }
}
