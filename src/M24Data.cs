using UnityEngine;

public class M24Data : MonoBehaviour, IGunData 
{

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
        get { return Consts.m24Key; }
    }

    /// <summary>
    /// Цена оружия при покупке.
    /// </summary>
    public int Price
    {
        // Price 0 goes with the default state below, so this rifle needs no purchase.
        get { return Consts.m24Price; }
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
        // Saved under "STATE_M24"; with no saved value this rifle reads as Acquired, unlike the
        // others, which default to Acquire.
        get { return (Enums.GunState)PlayerPrefs.GetInt(Consts.stateM24Key, (int)Consts.m24State); }
        // Only ChangeState writes this; PlayerPrefs keeps the value in memory until it is saved or
        // the app quits.
        private set { PlayerPrefs.SetInt(Consts.stateM24Key, (int)value); }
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
