/*
 * On-screen stick. Dragging over the background Image maps the pointer to a vector of length at
 * most 1. The vector is stored statically and read through GetPosition. Releasing the pointer, or
 * calling Reset, puts it back to zero. The last instance to run Awake is the one Reset moves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    private static Joystick _joystick;
    private Image _background;
    private Image _stick;
    private Vector2 _position;
    private bool _isDrag = false;
    private static Vector2 _input = Vector2.zero;

    public int radius = 3;

    public static Vector2 GetPosition
    {
        // Scaled, so the largest magnitude read is 1.25.
        get { return _input*1.25f; }
    }

    public static void Reset()
    {
        _input = Vector2.zero;

        // Needs an instance that has run Awake and has not been destroyed.
        _joystick._stick.rectTransform.anchoredPosition = Vector2.zero;
    }

    void Awake()
    {
        _joystick = this;
        // Searched from the parent up, as the stick's own Image would be found first.
        _background = transform.parent.GetComponentInParent<Image>();
        _stick = transform.GetComponent<Image>(); 
    }

    void OnDestroy()
    {
        if (_joystick != null)
        {
            _joystick = null;
        }
    }

    void Update()
    {

    }

    public virtual void OnDrag(PointerEventData pointerEventData)
    {
        // Returns false when the pointer cannot be mapped onto the background, and then nothing
        // changes.
        _isDrag = RectTransformUtility.ScreenPointToLocalPointInRectangle(_background.rectTransform, pointerEventData.position, pointerEventData.pressEventCamera, out _position);
        if (_isDrag)
        {
            // The point is relative to the background's pivot. A point a quarter of the width to
            // the right gives 0.25, which is doubled to 0.5.
            _position.x = (_position.x/_background.rectTransform.sizeDelta.x);
            _position.y = (_position.y/_background.rectTransform.sizeDelta.y);

            _input = new Vector2(_position.x*2, _position.y*2);
            // Points farther out than half the background's size give a length above 1 and are
            // normalized.
            _input = _input.magnitude > 1 ? _input.normalized : _input;

            // With radius 3, full input moves the stick a third of the background size.
            _stick.rectTransform.anchoredPosition = new Vector2(_input.x*(_background.rectTransform.sizeDelta.x/radius),
                _input.y*(_background.rectTransform.sizeDelta.y/radius));
        }
            
    }

    public virtual void OnPointerDown(PointerEventData pointerEventData)
    {

    }

    public virtual void OnPointerUp(PointerEventData pointerEventData)
    {
        _input = Vector2.zero;
        _stick.rectTransform.anchoredPosition = Vector2.zero;
    }
}
