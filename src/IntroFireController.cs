/*
 * Starts every child fire, then each frame raises a shared 0-to-1 value over fireGrowTime seconds
 * and feeds it to the fires and to the house materials' _Blend parameter.
 */
using UnityEngine;

public class IntroFireController : MonoBehaviour {
	
	[SerializeField] private float fireGrowTime;
	[SerializeField] private GameObject houseModel;

	private FFFire[] fires;
	private float fireValue;
	private Renderer[] houseRenderers;
	
	void Start () {
		fires = this.GetComponentsInChildren<FFFire>();
		foreach (FFFire fire in fires) {
			fire.StartFire();
		}
		houseRenderers = houseModel.GetComponentsInChildren<Renderer>();
	}
	
	void Update () {
		if (fireValue < 1f) {
			fireValue += Time.deltaTime / fireGrowTime;
			foreach (FFFire fire in fires) {
				fire.FireValue = fireValue;
			}
			foreach (Renderer renderer in houseRenderers) {
				renderer.material.SetFloat("_Blend", fireValue);
			}
		}
	}
}
