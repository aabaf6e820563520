/*
 * Moves the preview camera to a given x and y and keeps the camera's own depth.
 */
using UnityEngine;

public class PreviewController : MonoBehaviour
{
    private static PreviewController _previewController;

    public Camera previewCamera;

    public static void SetPreview(Vector3 position)
    {
        position.z = _previewController.previewCamera.transform.position.z;
        _previewController.previewCamera.transform.position = position;
    }

    void Awake()
    {
        _previewController = this;
    }

    void OnDestroy()
    {
        if (_previewController != null) {
            _previewController = null;
        }
    }
}
