// Stand-in for 2D Toolkit: the camera that shows a native resolution on any screen.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    // 2D Toolkit's default: 100 pixels of the native resolution to a world unit.
    const float PixelsPerMeter = 100f;

    public int nativeResolutionWidth = 960;
    public int nativeResolutionHeight = 640;

    /// <summary>Fits the native height to the Unity camera on this object.</summary>
    public void UpdateCameraMatrix()
    {
        Camera cam = GetComponent<Camera>();
        if (cam != null) cam.orthographicSize = nativeResolutionHeight / 2f / PixelsPerMeter;
    }
}
