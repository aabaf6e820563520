using UnityEngine;

/// <summary>
/// A rifle the player holds; GunController keeps the current one.
/// </summary>
public interface IGun
{
    string Key { get; }
    GameObject BehaviourObject { get; }
    float Length { get; }
    int Power { get; }
    Camera HeadCamera { get; }
    int SightMultiplicity { get; }
    int CurrentCage { get; }
    int Ammo { get; }

    void Shoot();
    void Aim();
    void ZoomIn();
    void ZoomOut();
}
