using UnityEngine;

public class BorData : MonoBehaviour , IGunData {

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
        get { return Consts.borKey; }
    }

    /// <summary>
    /// Цена оружия при покупке.
    /// </summary>
    public int Price
    {
        get { return Consts.borPrice; }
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
        // Saved under "STATE_BOR"; with no saved value the rifle reads as Acquire.
        get { return (Enums.GunState)PlayerPrefs.GetInt(Consts.stateBorKey, (int)Consts.borState); }
        // Only ChangeState writes this; PlayerPrefs keeps the value in memory until it is saved or
        // the app quits.
        private set { PlayerPrefs.SetInt(Consts.stateBorKey, (int)value); }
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
