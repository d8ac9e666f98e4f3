/*
 * After other updates each frame, copies an anchor's position and rotation to the camera, dropping
 * roll.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    [SerializeField] private Transform cameraPosition;
	
	void LateUpdate ()
    {
        camera.transform.position = cameraPosition.transform.position;
        Vector3 rotation =  cameraPosition.transform.rotation.eulerAngles;
        // Zeroing the z angle keeps the horizon level while pitch and yaw follow the anchor.
        camera.transform.rotation = Quaternion.Euler(rotation.x, rotation.y, 0);
	}
}
