/*
 * Head hit zone: the full damage is taken from the linked Enemy's health and, at zero or less, the
 * headshot reward is paid instead of the kill one and Die is called. SetHealth must run first.
 */
using UnityEngine;

public class HeadHiter : BulletHiter
{
    private Enemy _enemy;

    public override void SetDamage(int damage)
    {
        base.SetDamage(damage);
        _enemy.health -= damage;
        if (_enemy.health <= 0)
        {
            RewardController.AddMoneyForKill(_enemy.GetInstanceID(), Consts.Headshot);
            _enemy.Die();
        }
    }

    public void SetHealth(Enemy enemy)
    {
        _enemy = enemy;
    }
}
