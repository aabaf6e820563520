/*
 * Turns joystick input into a yaw and a pitch and applies them to this transform relative to a
 * starting rotation.
 */
using UnityEngine;

public class MoveController : MonoBehaviour
{
    private static MoveController _moveController;

    private static Vector2 _sight;

    private float _sensitivity;
    private float _currentX;
    private float _currentY;
    private Quaternion _xRotation;
    private Quaternion _yRotation;
    private Quaternion _initRotation;

    public static Vector2 PlayerSight
    {
        set {
            _sight = value;
        }
    }

    public static void InitializeTransform(Vector3 initPosition, Quaternion initRotation)
    {
        _moveController.transform.position = initPosition;
        _moveController._initRotation = initRotation;
    }

    void Awake()
    {
        _moveController = this;
        _sensitivity = ApplicationController.SafeSensitivity;
    }

    void OnDestroy()
    {
        if (_moveController != null) {
            _moveController = null;
        }
    }

    void Update()
    {
        // The angles add up per frame, not per second. For example, x 0.5 with sensitivity 2 adds
        // 1 degree of yaw each frame.
        _currentX += _sight.x * _sensitivity;
        _currentY += _sight.y * _sensitivity;
        _currentY = Mathf.Clamp(_currentY, -60.0f, 60.0f);

        _xRotation = Quaternion.AngleAxis(_currentX, Vector3.up);
        _yRotation = Quaternion.AngleAxis(_currentY, Vector3.left);
        // The yaw and pitch are applied inside the frame of the starting rotation, so they are
        // measured from the orientation set by InitializeTransform.
        transform.rotation = _initRotation * (_xRotation * _yRotation);
    }

}
