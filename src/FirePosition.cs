/*
 * Marks a rectangular fire spot: x and z scale give its footprint, y scale is reset to 1 at start,
 * and the editor outlines the rectangle in cyan.
 */
using UnityEngine;

/// <summary>
/// 添加该脚本的物体用作火焰的生成位置
/// </summary>
public class FirePosition : MonoBehaviour 
{
	
	[SerializeField]
	private bool showGizmos = true;

	public FirePosition(){
		
	}

    void Start()
    {
        Vector3 localScale = transform.localScale;
        localScale.y = 1;
        transform.localScale = localScale;
    }

    void OnDrawGizmos()
    {
        if (!showGizmos)
            return;
        Vector3 localScale = transform.localScale;
        Vector3 center = transform.position;
        // Half extents use local scale along the world right and forward axes, so the outline
        // matches the true footprint only when parents are unscaled.
        Vector3 offset1 = transform.right * localScale.x / 2;
        Vector3 offset2 = transform.forward * localScale.z / 2;
        Vector3 position1 = center - offset1 + offset2;
        Vector3 position2 = center + offset1 + offset2;
        Vector3 position3 = center + offset1 - offset2;
        Vector3 position4 = center - offset1 - offset2;
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(position1, position2);
        Gizmos.DrawLine(position2, position3);
        Gizmos.DrawLine(position3, position4);
        Gizmos.DrawLine(position4, position1);
    }
}
