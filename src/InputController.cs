/*
 * Connects the on-screen controls to the current gun, the HUD and the player view. Fire, Aim and
 * ZoomChange pass UI events on to GunController.Gun, and Aim also switches between the scope panel
 * and the crosshair. Update copies the joystick position into MoveController every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputController : MonoBehaviour
{
    private static InputController _inputController;

    public Slider zoomSlider;

    private int _zoomValue;
    private bool _isAim;

    public void Fire()
    {
        GunController.Gun.Shoot();
    }

    public void Aim()
    {
        _isAim = !_isAim;
        // Resetting the slider to its minimum, and recording that value, lines the slider up with
        // the gun, which starts again at zoom step 1 whenever it aims.
        zoomSlider.value = zoomSlider.minValue;
        _zoomValue = (int)zoomSlider.value;
        GunController.Gun.Aim();

        if (_isAim) {
            GunController.HideGun();
            HUDController.HideCrosshair();
            HUDController.AddPanel("Scope-Panel");
        } else {
            HUDController.SubPanel("Scope-Panel");
            HUDController.ShowCrosshair();
            GunController.ShowGun();
        }
    }

    public void ZoomChange()
    {
        // Any change moves the zoom by only one step. A jump from 1 to 3 still calls ZoomIn only
        // once.
        if (_zoomValue < (int)zoomSlider.value) {
            GunController.Gun.ZoomIn();
        } else if (_zoomValue > (int)zoomSlider.value) {
            GunController.Gun.ZoomOut();
        }
        _zoomValue = (int)zoomSlider.value;
    }

    void Awake()
    {
        _inputController = this;
    }

    void OnDestroy()
    {
        if (_inputController != null) {
            _inputController = null;
        }
    }

    void Update()
    {
        MoveController.PlayerSight = Joystick.GetPosition;
    }

}
