using UnityEngine;

/// <summary>
/// Shop data for the Barrett: fixed key and price, and an acquire state persisted in PlayerPrefs.
/// </summary>
public class BarrettData : MonoBehaviour, IGunData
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
            return Consts.barrettKey;
        }
    }

    public int Price
    {
        get {
            return Consts.barrettPrice;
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
            return (Enums.GunState)PlayerPrefs.GetInt(Consts.stateBarrettKey, (int)Consts.barrettState);
        }

        private set {
            // The key must stay unique per gun, since every gun stores its state in the same
            // PlayerPrefs.
            PlayerPrefs.SetInt(Consts.stateBarrettKey, (int)value);
        }
    }

    #endregion

    #region Implement methods

    public void ChangeState(Enums.GunState gunState)
    {
        State = gunState;
    }
    #endregion

}
