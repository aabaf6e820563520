using UnityEngine;

/// <summary>
/// Handle weapons on game
/// </summary>
public class GunController : MonoBehaviour
{

    private static IGun _currentGun;
    private static GunController _gunController;

    /// <summary>
    /// Gun position inside the head camera.
    /// </summary>
    public Transform gunPosition;
    /// <summary>
    /// Name of the show layer.
    /// </summary>
    public string showLayerName;
    /// <summary>
    /// Name of the hide layer.
    /// </summary>
    public string hideLayerName;

    private int _layerMask;

    /// <summary>
    /// Gets the current gun.
    /// </summary>
    /// <value>The gun.</value>
    public static IGun Gun { get { return _currentGun; } private set { _currentGun = value; } }

    /// <summary>
    /// Initialize and set the specified gun.
    /// </summary>
    /// <param name="gun">Gun.</param>
    public static void Initialize(IGun gun)
    {

        Gun = gun;

        Gun.BehaviourObject.transform.SetParent(_gunController.gunPosition);
        Gun.BehaviourObject.transform.localPosition = Vector3.zero;
        Gun.BehaviourObject.SetActive(true);

    }

    /// <summary>
    /// Don't render the current gun.
    /// </summary>
    public static void HideGun()
    {

        // Uses a single layer; an unknown layer name gives -1, and 1 << -1 is int.MinValue.
        _gunController._layerMask = 1 << LayerMask.NameToLayer(_gunController.hideLayerName);

        // Replaces the whole culling mask, so the head camera draws only that one layer.
        Gun.HeadCamera.cullingMask = _gunController._layerMask;

    }

    /// <summary>
    /// Render current gun.
    /// </summary>
    public static void ShowGun()
    {

        _gunController._layerMask = 1 << LayerMask.NameToLayer(_gunController.showLayerName);

        Gun.HeadCamera.cullingMask = _gunController._layerMask;

    }

    #region Unity Event

    // Use this for initialization
    void Awake()
    {

        _gunController = this;

    }

    void OnDestroy()
    {

        if (_gunController != null)
            _gunController = null;

    }

    #endregion

}
