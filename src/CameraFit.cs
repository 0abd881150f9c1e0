using UnityEngine;

public class CameraFit : MonoBehaviour {
    private float devWidth = 7.2f;

    /// <summary>
    /// Runs in Awake so GameManager holds the camera size before any Start reads it. Width stays
    /// devWidth; aspect 0.5625 gives size 6.4, height 12.8.
    /// </summary>
    void Awake ()
    {
        Camera cam = GetComponent<Camera>();
        float width = Screen.width;
        float height = Screen.height;
        Debug.Log(string.Format("screen({0}, {1}) ratio {2}", width, height, cam.aspect));
        // camera orthographicSize is half of the actual height
        float camSize = devWidth / (2 * cam.aspect);

        // set size
        cam.orthographicSize = camSize;

        // set game camera size in GameManager
        GameManager.instance.SetCameraSize(devWidth, 2 * camSize);
    }
}
