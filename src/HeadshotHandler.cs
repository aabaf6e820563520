/*
 * Plays a slow-motion bullet flight toward a hit zone. ShowHeadshot places this object 0.7 units
 * above the gun and aims it 0.7 units above the target's root. It then hands the object to the
 * present camera and starts that camera. While the camera presents, LateUpdate slows time and
 * moves the object forward. Update applies the gun's damage and hides the object once it is within
 * one unit of the hit zone.
 */
using UnityEngine;

public class HeadshotHandler : MonoBehaviour
{
    public CameraPresent PresentCamera;
    public Transform GunPosition;
    public float speed = 5;

    private float _distance;
    private BulletHiter _hiter;
    private Vector3 _hiterPosition;

    public void ShowHeadshot(BulletHiter hiter)
    {
        _hiter = hiter;
        transform.position = GunPosition.position + new Vector3(0, 0.7f, 0);
        PresentCamera.Bullet = transform;
        _hiterPosition = _hiter.RootObject.position + new Vector3(0,0.7f,0);
        transform.LookAt(_hiterPosition);
        PresentCamera.ActiveCamera();
    }

    private void LateUpdate()
    {
        if(!PresentCamera.IsPresent) return;
        Time.timeScale = 0.01f;
        // fixedDeltaTime is not scaled by timeScale, so each frame still moves speed times the
        // fixed step at a scale of 0.01.
        var dist = speed * Time.fixedDeltaTime;
        transform.Translate(Vector3.forward * dist);
    }

    private void Update()
    {
        if (!PresentCamera.IsPresent) return;

        _distance = Vector3.Distance(transform.position, _hiter.transform.position);
        if (_distance <= 1)
        {
            BulletDestroy();
        }
    }

    private void BulletDestroy()
    {
        PresentCamera.DeactivateCamera();
        _hiter.SetDamage(GunController.Gun.Power);
        transform.position = Vector3.down;
        gameObject.SetActive(false);
    }

   
}
