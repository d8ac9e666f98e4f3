/*
 * Builds the title sprite at Start from image bytes stored as a TextAsset named after the current
 * language, falling back to English. The renderer stays hidden until AnimatIn plays the animation.
 * After that, a highlight sweep tweens the material's _Progress from 0 to 1 and repeats every 5 to
 * 7 seconds.
 */
using UnityEngine;

using LorleMex;

public class IntroTitle : MonoBehaviour {

	void Start () {
		ChangeTitleSprite();
		renderer.enabled = false;
	}
	
	private void ChangeTitleSprite() {
		string languageString = CsLanguageHelper.GetLanguageString().ToLower();
		// LoadImage replaces the 1x1 size with the decoded image's size.
		Texture2D titleTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		TextAsset asset = Resources.Load<TextAsset>("TitleSprite/" + languageString);
		if (asset == null) {
			asset = Resources.Load<TextAsset>("TitleSprite/english");
		}
		titleTexture.LoadImage(asset.bytes);
		Sprite titleSprite = Sprite.Create(titleTexture, new Rect(0f, 0f, titleTexture.width, titleTexture.height), new Vector2(0.5f, 0.5f));
		titleSprite.name = languageString;
		SpriteRenderer titleSpriteRenderer = this.GetComponent<SpriteRenderer>();
		if (titleSpriteRenderer == null) {
			titleSpriteRenderer = gameObject.AddComponent<SpriteRenderer>();
		}
		titleSpriteRenderer.sprite = titleSprite;
	}
	
	public void AnimatIn(float delay = 0f) {
		Invoke("PlayAnimation", delay);
	}
	
	private void PlayAnimation() {
		animation.Play();
		renderer.enabled = true;
		Invoke("ShowHighLight", 2f);
	}
	
	private void ShowHighLight () {
		LeanTween.value(gameObject, "ChangeProgress", 0f, 1f, 0.4f);
		Invoke("ShowHighLight", UnityEngine.Random.Range(5f ,7f));
	}
	
	private void ChangeProgress(float progress) {
		renderer.material.SetFloat("_Progress", progress);
	}
}
