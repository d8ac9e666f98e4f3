/*
 * Detects neighbours through triggers: once Initialize supplies an owner object and enables the
 * collider, entering or leaving another checker's trigger raises the matching event with that
 * checker's owner.
 */
using UnityEngine;

public class FireSpreadChecker : MonoBehaviour 
{
	public delegate void FireSpreadHandler(object combustibleObject);
	public event FireSpreadHandler OnNeighborFind;
	public event FireSpreadHandler OnNeighborLeave;
	
	private object checkerListener;

    public object CObject
    {
        get { return checkerListener; }
    }

	public FireSpreadChecker(){
		
	}

    void Awake()
    {
        
        // The collider stays off until Initialize, so no neighbour events fire before an owner is
        // set.
        collider.enabled = false;
    }

    public void Initialize(object o)
    {
        checkerListener = o;
        collider.enabled = true;
    }

    void OnTriggerEnter(Collider c)
    {
        FireSpreadChecker s = c.GetComponent<FireSpreadChecker>();
        if (s != null && OnNeighborFind != null)
        {
            OnNeighborFind(s.CObject);
        }
    }

    void OnTriggerExit(Collider c)
    {
        FireSpreadChecker s = c.GetComponent<FireSpreadChecker>();
        if (s != null && OnNeighborLeave != null)
        {
            OnNeighborLeave(s.CObject);
        }
    }

    public void RemoveChecker()
    {
        // Destroys the whole GameObject, not just this component.
        Destroy(this.gameObject);
    }
}
