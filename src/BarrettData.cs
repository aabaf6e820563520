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
            return "BARRETT";
        }
    }

    public int Price
    {
        get {
            return 6000;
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
            return (Enums.GunState)PlayerPrefs.GetInt("STATE_BARRETT", (int)Enums.GunState.Acquire);
        }

        private set {
            // The key must stay unique per gun, since every gun stores its state in the same
            // PlayerPrefs.
            PlayerPrefs.SetInt("STATE_BARRETT", (int)value);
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
