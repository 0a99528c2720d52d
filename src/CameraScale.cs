/*
 * Fits the camera's viewport to a 16:9 area in Awake, adding black bars on the sides or top and
 * bottom. For the main camera, it also creates a black background camera that fills those bars.
 */
using UnityEngine;

public class CameraScale : MonoBehaviour
{
    GameObject backCamera;
    private float newAspectRatio = 16f / 9f;

    // Start is called before the first frame update
    void Awake()
    {
        float scale = newAspectRatio / this.GetComponent<Camera>().aspect;
        // Below 1 means the screen is wider than 16:9; an aspect of about 2.33 gives scale ≈ 0.76,
        // so the viewport is centred at x ≈ 0.12.
        if (scale < 1f)
        {
            this.GetComponent<Camera>().rect = new Rect(((1f - scale) / 2f), 0, scale, 1f);
        }
        else
        {
            // For a 4:3 screen, scale ≈ 1.33, so the height is 0.75 and the viewport starts at y =
            // 0.125.
            float inverseScale = 1f / scale;
            this.GetComponent<Camera>().rect = new Rect(0, (1f - inverseScale) / 2f, 1f, inverseScale);
        }
        if (Camera.main == this.GetComponent<Camera>())
        {
            this.backCamera = new GameObject();
            this.backCamera.AddComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
            this.backCamera.GetComponent<Camera>().backgroundColor = Color.black;
            this.backCamera.GetComponent<Camera>().nearClipPlane = 0.01f;
            // The tiny clip range draws almost nothing but clears to black, and the lower depth
            // makes it render beneath the main camera.
            this.backCamera.GetComponent<Camera>().farClipPlane = 0.02f;
            this.backCamera.GetComponent<Camera>().depth = Camera.main.depth - 100f;
        }
    }
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
