/*
 * Animation events call these private methods by name on the animated object, and each one
 * forwards to its matching public action only when something has subscribed, so other components
 * can react to the axe, shovel and ladder moments of a clip.
 */
using UnityEngine;

public class FireFighterAnimationEventsReceiver : MonoBehaviour 
{
	public System.Action OnUsingAxe;
	public System.Action OnUsingShovel;
	public System.Action OnPutLadderEvent;
	public System.Action OnUsingAxeAtEntrance;
	
	private void OnSweepingAxe()
	{		
		if(OnUsingAxe != null)
		{
			OnUsingAxe.Invoke();
		}
	}
	
	private void OnSweepingAxeAtEntrance()
	{		
		if(OnUsingAxeAtEntrance != null)
		{
			OnUsingAxeAtEntrance.Invoke();
		}
	}
	
	private void OnSweepingShovel()
	{		
		if(OnUsingShovel != null)
		{
			OnUsingShovel.Invoke();
		}
	}
	
	private void OnPutLadder()
	{
		if(OnPutLadderEvent != null)
		{
			OnPutLadderEvent.Invoke();
		}
	}
}
