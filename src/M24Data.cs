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
        get { return "M24"; }
    }

    /// <summary>
    /// Цена оружия при покупке.
    /// </summary>
    public int Price
    {
        // Price 0 goes with the default state below, so this rifle needs no purchase.
        get { return 0; }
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
        get { return (Enums.GunState)PlayerPrefs.GetInt("STATE_M24", (int)Enums.GunState.Acquired); }
        // Only ChangeState writes this; PlayerPrefs keeps the value in memory until it is saved or
        // the app quits.
        private set { PlayerPrefs.SetInt("STATE_M24", (int)value); }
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
