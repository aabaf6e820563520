using UnityEngine;

/// <summary>
/// A rifle as the gun store sells it: key, price, icon and whether it is acquired.
/// </summary>
public interface IGunData
{
    GameObject ObjectGame { get; }
    string Key { get; }
    int Price { get; }
    Sprite Icon { get; set; }
    Enums.GunState State { get; }

    void ChangeState(Enums.GunState gunState);
}
