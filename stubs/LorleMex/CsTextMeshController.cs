// Stand-in for the maker's shared framework's CsTextMeshController (text layout, which is rendering; not available here): lays out nothing.
using UnityEngine;

/// <summary>
/// Lays out the TextMesh beside it. Awake is public so that it can run again after the text changes.
/// </summary>
public class CsTextMeshController : MonoBehaviour
{
	public void Awake()
	{
	}
}
