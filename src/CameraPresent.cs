/*
 * Switches the view to this object's camera so it follows a bullet, then gives the view back.
 * ActiveCamera places the camera just behind and above Bullet, turns off the main camera and every
 * other enabled camera, and turns its own camera on. While IsPresent holds, Update keeps it
 * trailing the bullet. DeactivateCamera undoes the switch and clears Bullet. Bullet must be set
 * before ActiveCamera is called, and Awake must have taken the main camera before either switch.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraPresent : MonoBehaviour
{
    public Transform Bullet { get; set; }

    public bool IsPresent
    {
        get { return _present; }
        private set { _present = value; }
    }

    private List<Camera> _otherCameras;
    private bool _present;
    private Camera _currentCamera;
    private Camera _mainCamera;

    public void ActiveCamera()
    {
        // A second call while already presenting does nothing, so the saved camera list is not
        // overwritten.
        if (IsPresent) return;

        _currentCamera = GetComponent<Camera>();

        // The camera sits 0.02 units behind and 0.04 above the bullet, along the bullet's own
        // axes.
        transform.position = Bullet.position + (-Bullet.forward * 0.02f) + Bullet.up * 0.04f;
        _otherCameras = new List<Camera>(FindObjectsOfType(typeof (Camera)) as Camera[]);
        // Only the cameras that are on now are listed, so DeactivateCamera turns on none that was
        // off before.
        _otherCameras.RemoveAll(c => !c.enabled);
        _otherCameras.Remove(_mainCamera);

        _mainCamera.enabled = false;
        IsPresent = true;

        foreach (var c in _otherCameras)
        {
            c.enabled = false;
        }

        _currentCamera.nearClipPlane = 0.01F;
        _currentCamera.enabled = true;
        
    }

    public void DeactivateCamera()
    {
        if (!IsPresent) return;
        IsPresent = false;
        Bullet = null;
        _mainCamera.enabled = true;

        foreach (var cam in _otherCameras)
        {
            cam.enabled = true;
        }
        // This runs after the loop, because the loop re-enables this camera if it was listed.
        _currentCamera.enabled = false;
        _currentCamera = null;
        _otherCameras = null;
        
    }

    private void Awake()
    {
        _mainCamera = Camera.main;
    }

    private void Update()
    {
        if (IsPresent)
        {
            transform.position = Bullet.position + (-Bullet.forward * 0.02f) + Bullet.up * 0.04f;
            // Aims 0.2 units ahead of the bullet along its forward direction.
            transform.LookAt(Bullet.position + Bullet.forward * 0.2f);
        }
    }
}
