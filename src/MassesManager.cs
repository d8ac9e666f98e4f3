/*
 * Places one randomly chosen crowd animator at each stand position, activating it and zeroing its
 * local pose. Each one plays either a Hint or a Worry state with equal chance, plus a matching
 * crying or gasping voice line after a random 1.5 to 3 second delay. HideMasses deactivates the
 * stand positions.
 */
using UnityEngine;
using System.Collections;

public class MassesManager : MonoBehaviour {
	
	[SerializeField] private Animator[] masses;
	[SerializeField] private Transform[] standPositions;
	
	public void RandomGenerateMasses() {
		RandomList<Animator> randomMasses = new RandomList<Animator>(new System.Collections.Generic.List<Animator>(this.masses));
		foreach (Transform standPosition in this.standPositions) {
			Animator mass = randomMasses.GetAny();
			mass.gameObject.SetActive(true);
			mass.transform.parent = standPosition;
			mass.transform.localEulerAngles = Vector3.zero;
			mass.transform.localPosition = Vector3.zero;
			// Range with int bounds excludes the maximum, so cry is 0 or 1.
			int cry = UnityEngine.Random.Range(0, 2);
			if (cry == 0) {
				mass.Play("Hint");
				// The coroutine receives the sound dictionary ID from the crowd member's
				// SoundDictionaryContainer.
				StartCoroutine("PlayHintSound", mass.GetComponentInChildren<SoundDictionaryContainer>().GetDictionaryID());
			}
			else {
				mass.Play("Worry");
				StartCoroutine("PlayWorrySound", mass.GetComponentInChildren<SoundDictionaryContainer>().GetDictionaryID());
			}
		}
	}
	
	private IEnumerator PlayWorrySound(string dictionaryID) {
		yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 3f));
		SoundManager.Play("DPFF_VO_EX_Gasping_big", dictionaryID);
	}
	
	private IEnumerator PlayHintSound(string dictionaryID) {
		yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 3f));
		SoundManager.Play("DPFF_VO_EX_Crying_big", dictionaryID);
	}
	
	public void HideMasses() {
		foreach (Transform standPosition in this.standPositions) {
			standPosition.gameObject.SetActive(false);
		}
		HideEnvironmet();
	}
	
	public void HideEnvironmet() {
	}
}
