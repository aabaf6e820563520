using UnityEngine;

public class CheytacData : MonoBehaviour, IGunData {

    public Sprite IconSprite;

    /// <summary>
    /// Возвращает объект класса.
    /// </summary>
    public GameObject ObjectGame
    {
        get { return this.gameObject; }
    }

    /// <summary>
    /// ключ оружия.
    /// </summary>
    public string Key
    {
        get { return Consts.cheytacKey; }
    }

    /// <summary>
    /// Цена оружия при покупке.
    /// </summary>
    public int Price
    {
        get { return Consts.cheytacPrice; }
    }

    /// <summary>
    /// Иконка изображения.
    /// </summary>
    public Sprite Icon
    {
        get { return IconSprite; }
        set { IconSprite = value; }
    }

    /// <summary>
    /// Состояние оружия.
    /// </summary>
    public Enums.GunState State
    {
        // Saved under "STATE_CHEYTAC"; with no saved value the rifle reads as Acquire.
        get { return (Enums.GunState)PlayerPrefs.GetInt(Consts.stateCheytacKey, (int)Consts.cheytacState); }
        // Only ChangeState writes this; PlayerPrefs keeps the value in memory until it is saved or
        // the app quits.
        private set { PlayerPrefs.SetInt(Consts.stateCheytacKey, (int)value); }
    }

    /// <summary>
    /// Изменяет состояние оружия.
    /// </summary>
    /// <param name="gunState"></param>
    public void ChangeState(Enums.GunState gunState)
    {
        // Writes straight through to PlayerPrefs, so every IGunData reader sees the new state.
        State = gunState;
    }
}
