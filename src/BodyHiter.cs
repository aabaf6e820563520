/*
 * Body hit zone: it logs half the damage, takes half from the linked Enemy's health and, at zero
 * or less, pays the kill reward and calls Die. Integer division means a damage of 25 removes 12
 * health.
 */
using UnityEngine;

public class BodyHiter : BulletHiter
{
    private Enemy _enemy;

    public override void SetDamage(int damage)
    {
        base.SetDamage(damage/2);
        _enemy.health -= damage/2;
        if (_enemy.health <= 0)
        {
            RewardController.AddMoneyForKill(_enemy.GetInstanceID(), Consts.Kill);
            _enemy.Die();
        }
    }

    public void SetHealth(Enemy enemy)
    {
        _enemy = enemy;
    }
}
