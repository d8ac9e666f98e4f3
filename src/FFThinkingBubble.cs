/*
 * Shows a sprite bubble for a tool, or for a wrong answer, and mirrors it horizontally whenever
 * its parent has crossed the main camera's x position since the last call.
 */
using UnityEngine;

public class FFThinkingBubble : MonoBehaviour {
	
	[SerializeField]
	Sprite water,axe,ladder,shavol,wrong;
	
	SpriteRenderer spriteRenderer;

	bool initialized;
	
	bool leftSide;


	void Start () {
		TryInitialize();
	}
	
	/// <summary>
	/// The guard lets a ShowBubble call that arrives before Start still find the SpriteRenderer,
	/// and initialising clears the bubble.
	/// </summary>
	void TryInitialize(){
		if (initialized)
			return;
		initialized = true;
		spriteRenderer=GetComponent<SpriteRenderer>();
		ShowBubble(BubbleType.None);
	}
	
	/// <summary>
	/// Tool values without a case here leave the current sprite unchanged.
	/// </summary>
	public void ShowBubble(ToolType type){
		if (type == ToolType.Axe)
			ShowBubble(BubbleType.Axe);
		else if (type == ToolType.Ladder)
			ShowBubble(BubbleType.Ladder);
		else if (type == ToolType.Shovel)
			ShowBubble(BubbleType.Shavol);
		else if (type == ToolType.Water)
			ShowBubble(BubbleType.Water);
	}
	
	public void ShowBubble(BubbleType type){
		TryInitialize();
		CheckDirection();
		switch (type){
		case BubbleType.Axe:
			spriteRenderer.sprite = axe;
			break;
		case BubbleType.Ladder:
			spriteRenderer.sprite = ladder;
			break;
		case BubbleType.None:
			spriteRenderer.sprite = null;
			break;
		case BubbleType.Shavol:
			spriteRenderer.sprite = shavol;
			break;
		case BubbleType.Water:
			spriteRenderer.sprite = water;
			break;
		case BubbleType.Wrong:
			spriteRenderer.sprite = wrong;
			break;
		}
	}
	
	void CheckDirection(){
		// leftSide starts false, so the first call with the parent at or right of the camera flips
		// once: local x 0.5 and scale x 1 become -0.5 and -1. Later calls flip back only after the
		// parent moves left of the camera.
		if  ((transform.parent.position.x >= Camera.main.transform.position.x && !leftSide)||
			 (transform.parent.position.x < Camera.main.transform.position.x && leftSide)){
			leftSide = !leftSide;
			Vector3 localPosition = transform.localPosition;
			Vector3 localScale = transform.localScale;
			localPosition.x*=-1;
			localScale.x*=-1;
			transform.localPosition=localPosition;
			transform.localScale=localScale;
		}
	}
	
}
