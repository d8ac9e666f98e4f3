/*
 * Flies the bird along a LeanTweenPath in one second and keeps it hidden until the tween's first
 * update. When the tween completes, this whole object is destroyed.
 */
using UnityEngine;

public class BirdScript : MonoBehaviour {
    public GameObject bird;
    public GameObject path;

    private bool firstUpdate = true;

    void Awake()
    {
        // Hidden here so the bird is not seen before the tween starts moving it.
        bird.SetActive(false);
    }
	
    void Start ()
    {
        LeanTweenParams tweenParams = new LeanTweenParams();
        tweenParams.onCompleteTarget = this.gameObject;
        tweenParams.onComplete = "OnArrive";
        tweenParams.orientToPath = true;
        tweenParams.onUpdate = "OnFlying";
        tweenParams.onUpdateTarget = this.gameObject;

        LeanTween.move(bird, path.GetComponent<LeanTweenPath>().vec3, 1f, tweenParams.ToHash());
    }

	void OnFlying()
    {
        // Only the first update callback shows the bird; later callbacks do nothing.
        if (firstUpdate)
        {
            bird.SetActive(true);
            firstUpdate = false;
        }
    }

    void OnArrive()
    {
        Destroy(this.gameObject);
    }
}
