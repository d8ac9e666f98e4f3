/*
 * Holds a road width for a road piece; PathInfoListener passes it on when its collider is entered.
 */
using UnityEngine;

public class PathInfo : MonoBehaviour
{
    public float width; // 城市模型路的寬度
}
