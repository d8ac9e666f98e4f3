/*
 * Renders a camera into an off-screen texture sized from the screen, held by one scene-wide
 * instance, and keeps that camera on only while readers are registered. Calls to RegisterReader
 * and RemoveReader are meant to pair up.
 */
using UnityEngine;

public class RTTCreator : MonoBehaviour {
    private int readerCount = 0;

    [SerializeField]
    private int resolutionLimit = 1024; // Limit for the texture width; height follows the screen aspect ratio

    public static RTTCreator Instance { get; private set; }

    void Awake() {
        if (Instance == null) {
            Instance = this;
            InitializeRenderCamera();
        } else {
            // A later copy removes its whole GameObject, so only the first instance owns the
            // camera and texture.
            Destroy(gameObject);
        }
    }

    void OnDestroy() {
        if (Instance == this) {
            Instance = null; // Clear the instance when it's destroyed
            // The texture is created in code, so its owner releases it here.
            Destroy(GetComponent<Camera>().targetTexture);
        }
    }

    private void InitializeRenderCamera() {
        int requiredWidth;
        int requiredHeight;

        if (Screen.width > resolutionLimit) {
            float aspectRatio = (float)Screen.width / Screen.height;
            requiredWidth = resolutionLimit;
            // For example, a 1920x1080 screen with a limit of 1024 gives 1024 / 1.777…, which is
            // truncated to 576.
            requiredHeight = (int)(requiredWidth / aspectRatio);
        } else {
            requiredWidth = Screen.width;
            requiredHeight = Screen.height;
        }

        RenderTexture rttTexture = new RenderTexture(requiredWidth, requiredHeight, 16, RenderTextureFormat.ARGB32);
        rttTexture.isPowerOfTwo = false;

        if (GetComponent<Camera>() == null) {
            gameObject.AddComponent<Camera>();
        }

        GetComponent<Camera>().targetTexture = rttTexture;
    }

    public void RegisterReader() {
        // Only the first reader turns the camera on; later readers just raise the count.
        if (readerCount == 0) {
            EnableCameraRendering();
        }
        readerCount++;
    }

    public void RemoveReader() {
        readerCount--;
        // Rendering stops when the last registered reader leaves.
        if (readerCount == 0) {
            DisableCameraRendering();
        }
    }

    private void EnableCameraRendering() {
        GetComponent<Camera>().enabled = true;
    }

    private void DisableCameraRendering() {
        GetComponent<Camera>().enabled = false;
    }
}
