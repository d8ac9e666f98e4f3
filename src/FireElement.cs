/*
 * Base for fire effects, holding a clamped 0–1 fire value and a started flag; subclasses react
 * through the overridable hooks.
 */
using UnityEngine;

public class FireElement : MonoBehaviour 
{
    private float fireValue;
    protected bool started;
    protected float fireSize = 1;

	public FireElement(){
		
	}

    public float FireValue
    {
        get
        {
            return fireValue;
        }
        set
        {
            // Compares the unclamped input, so setting 1.5 while at 1 still stores 1 and calls the
            // hook.
            if (fireValue != value)
            {
                fireValue = Mathf.Clamp01(value);
                OnFireValueChange();
            }
        }
    }

    public virtual float StartFire()
    {
        started = true;
        OnFireValueChange();

        return fireSize;
    }

    public virtual void Pause()
    {

    }

    public virtual void Resume()
    {

    }

    protected virtual void OnFireValueChange()
    {

    }
	
	
}
