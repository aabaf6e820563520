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
            return Consts.awpKey;
        }
    }

    public int Price
    {
        get {
            return Consts.awpPrice;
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
            return (Enums.GunState)PlayerPrefs.GetInt(Consts.stateAwpKey, (int)Consts.awpState);
        }

        private set {
            // Written immediately to PlayerPrefs; saving to disk happens whenever PlayerPrefs is
            // flushed.
            PlayerPrefs.SetInt(Consts.stateAwpKey, (int)value);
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
