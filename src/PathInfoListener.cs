/*
 * Raises an event with the PathInfo of any collider carrying one that enters this object's
 * trigger.
 */
using UnityEngine;

public class PathInfoListener : MonoBehaviour{

    public delegate void OnPathInfoTriggerEnter(PathInfo pathInfo); 
    public event OnPathInfoTriggerEnter OnPathInfoTriggerEnterEvent;

    private void OnTriggerEnter(Collider collider)
    {
        PathInfo pathInfo = collider.GetComponent<PathInfo>();
        // Colliders without a PathInfo are ignored, and the event is raised only when someone has
        // subscribed.
        if (pathInfo != null && OnPathInfoTriggerEnterEvent != null)
        {
            OnPathInfoTriggerEnterEvent(pathInfo);  
        }
    }
}
