/*
 * Base hit zone that only logs the damage it gets. HeadshotHandler aims at RootObject.
 */
using UnityEngine;

public class BulletHiter : MonoBehaviour
{
    public Transform RootObject;

    public virtual void SetDamage(int damage)
    {
        print("damage -> " + damage);
    }
}
