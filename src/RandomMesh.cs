/*
 * Registers with the mesh manager on Awake, in edit mode too. When asked, swaps its MeshFilter's
 * mesh for a random one from the named set, and logs a message when no set matches.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RandomMesh : MonoBehaviour {

	public string meshSet = "Unknown";

	void Awake() {
		RandomMeshManager.children.Add(this);
	}

	public void RandomizeMesh() {
		Mesh mesh = Singleton<RandomMeshManager>.Instance.GetRandomMesh(meshSet);
		if(mesh != null) {
			GetComponent<MeshFilter>().mesh = mesh;
		} else {
			Debug.Log("MeshSet not set");
		}
	}
}
