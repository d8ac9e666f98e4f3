/*
 * Feeds the fire value into the renderer material's strength, scaled down tenfold so it spans 0 to
 * 0.1.
 */
using UnityEngine;

public class HeatDistortion : FireElement 
{
    [SerializeField]
    private bool debug;

	public HeatDistortion(){
		
	}

	protected override void OnFireValueChange()
    {
        if (debug)
        {
            Debug.Log("HeatDistortion: set distortion strength to " + FireValue);
        }
        renderer.material.SetFloat("strength", FireValue / 10);
    }
}
