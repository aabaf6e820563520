using UnityEngine;

/// <summary>
/// Shop data for the AWP: fixed key and price, and an acquire state persisted in PlayerPrefs.
/// </summary>
public class AwpData : MonoBehaviour, IGunData
{
    public Sprite IconSprite;

    #region Properties

    public GameObject ObjectGame
    {
        get {
            return this.gameObject;
        }
    }

    public string Key
    {
        get {
            return "AWP";
        }
    }

    public int Price
    {
        get {
            return 1000;
        }
    }

    public Sprite Icon
    {
        get {
            return IconSprite;
        }

        set {
            IconSprite = value;
        }
    }

    public Enums.GunState State
    {
        get {
            // Defaults to Acquire when no state has been stored yet.
            return (Enums.GunState)PlayerPrefs.GetInt("STATE_AWP", (int)Enums.GunState.Acquire);
        }

        private set {
            // Written immediately to PlayerPrefs; saving to disk happens whenever PlayerPrefs is
            // flushed.
            PlayerPrefs.SetInt("STATE_AWP", (int)value);
        }
    }

    #endregion

    #region Implements methods

    public void ChangeState(Enums.GunState gunState)
    {
        State = gunState;
    }

    #endregion

}
