/*
 * Draws enemies as blips on a radar that turns with the camera. Start hides every blip and shows
 * one for each enemy active at that moment, caching each Enemy component. Each frame, Update
 * colors the blip of each active enemy and places it from the player-to-enemy offset on the ground
 * plane. That offset is clamped at RadarRange, scaled by ZoomLevel and rotated by the camera's
 * yaw.
 */
using UnityEngine;
using UnityEngine.UI;

public class Radar : MonoBehaviour
{
    public Transform Player;
    public Transform MainCamera;

    public Image[] Blips;
    public Transform[] EnemyTransforms;
    public float RadarRange = 100.0f;
    public float ZoomLevel = 2.5f;


    private float _radarSin;
    private float _radarCos;
    private float _distanceFromBlip;

    private Vector3 _directionToBlip = Vector3.zero;
    private Vector2 _currentBlipPosition = Vector2.zero;
    private Enemy[] _enemys;

    /// <summary>
    /// Blips and EnemyTransforms pair by index, so Blips needs at least as many entries. Enemies
    /// inactive at Start get a hidden blip.
    /// </summary>
    private void Initialize()
    {
        _enemys = new Enemy[EnemyTransforms.Length];

        for (int i = 0; i < Blips.Length; ++i)
        {
            Blips[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < EnemyTransforms.Length; i++)
        {
            _enemys[i] = EnemyTransforms[i].gameObject.GetComponent<Enemy>();
            if (EnemyTransforms[i].gameObject.activeInHierarchy)
            {
                Blips[i].gameObject.SetActive(true);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        Initialize();
    }

    // Update is called once per frame
    void Update()
    {
        // The sine and cosine of the camera yaw are worked out once per frame and shared by all
        // blips.
        _radarSin = Mathf.Sin(MainCamera.rotation.eulerAngles.y*Mathf.Deg2Rad);
        _radarCos = Mathf.Cos(MainCamera.rotation.eulerAngles.y*Mathf.Deg2Rad);

        for (int i = 0; i < EnemyTransforms.Length; ++i)
        {
            // Blips of inactive enemies are not moved, recolored or hidden here. Enemies that
            // become active after Start keep their hidden blip.
            if (EnemyTransforms[i].gameObject.activeInHierarchy)
            {
                if (GameController.IsAlarm)
                {
                    Blips[i].color = Color.red;
                }
                else
                {
                    Blips[i].color = Color.blue;
                }

                // Gray overrides the alarm color.
                if (!_enemys[i].enabled) Blips[i].color = Color.gray;

                _distanceFromBlip = Vector3.Distance(Player.position, EnemyTransforms[i].position);
                _directionToBlip = (EnemyTransforms[i].position - Player.position).normalized;

                if (_distanceFromBlip <= RadarRange)
                {
                    // An enemy 10 units away at zoom 2.5 lands 25 units from the centre. Past
                    // RadarRange 100, it stays at 250, on the edge.
                    _currentBlipPosition = new Vector2((_directionToBlip*(_distanceFromBlip*ZoomLevel)).x,
                        (_directionToBlip*(_distanceFromBlip*ZoomLevel)).z);
                }
                else
                {
                    _currentBlipPosition = new Vector2((_directionToBlip*(RadarRange*ZoomLevel)).x,
                        (_directionToBlip*(RadarRange*ZoomLevel)).z);
                }

                // Both coordinates are saved first, because y is worked out from the old x after x
                // is overwritten.
                float rad_x = _currentBlipPosition.x;
                float rad_y = _currentBlipPosition.y;

                // A 2D rotation by the yaw: at 90 degrees sin is 1 and cos is 0, so an offset of
                // (25, 0) becomes (0, 25).
                _currentBlipPosition.x = (_radarCos*rad_x) - (_radarSin*rad_y);
                _currentBlipPosition.y = (_radarSin*rad_x) + (_radarCos*rad_y);

                Blips[i].rectTransform.anchoredPosition = _currentBlipPosition;
            }
        }
    }
}
