/*
 * Letterboxes the camera to 16:10 when the screen is that shape or narrower; at 1024x768 the
 * viewport is 0.833 high, starting at 0.083.
 */
using UnityEngine;

public class AutoCameraRect : MonoBehaviour
{
    void Start()
    {
        float width16 = (Screen.width / 16f * 10) / Screen.height;

        camera.rect = (float)Screen.width / (float)Screen.height <= (1.6f)
            ? new Rect(0f, (1f - width16) / 2f, 1f, width16)
            : new Rect(0f, 0f, 1f, 1f);
    }
}
