/*
 * Works out the money and star rating at the end of a level. Kill money is collected once per
 * enemy instance, and the most money possible is computed in Start from the enemy count.
 * CalculateReward adds the completion, health and kill money, then rates the level.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardController : MonoBehaviour
{
    private static RewardController _rewardController;

    private int _currentCountMoney;
    private int _maxLevelMoney;
    private int _percentHealth;

    Dictionary<int, int> _killMoney = new Dictionary<int, int>();

    public static void CalculateReward(out int money, out Enums.LevelState levelState)
    {
        _rewardController._currentCountMoney += Consts.CompletingLevel;
        _rewardController._currentCountMoney += _rewardController.CalculateHealthReward();
        _rewardController._currentCountMoney += _rewardController.CalculateKillReward();
        
        money = _rewardController._currentCountMoney;
        levelState = _rewardController.CalculateLevelState();
    }

    public static void AddMoneyForKill(int instanceId, int money)
    {
        // Later rewards for an enemy that already has an entry are ignored, so each enemy counts
        // once.
        if (!_rewardController._killMoney.ContainsKey(instanceId)) {
            _rewardController._killMoney.Add(instanceId, money);
        }
    }

    void Awake()
    {
        _rewardController = this;
    }

    void Start()
    {
        _maxLevelMoney = CalculateMaxLevelMoney();
    }

    void OnDestroy()
    {
        if (_rewardController != null) {
            _rewardController = null;
        }
    }

    private int CalculateHealthReward()
    {
        // This works out to about 100 × Health, cut down to a whole number. For example, a Health
        // of 0.7 gives 100 − 30, which is about 70.
        float res = 1.0f - HUDController.Health;
        res /= 0.01f;

        float result = 100.0f - res;
        _percentHealth = (int)result;
        
        if (_percentHealth >= Consts.Health) {
            return Consts.WithSomePlusHealth;
        } else {
            return 0;
        }
    }

    private int CalculateKillReward()
    {
        int result = 0;

        foreach (KeyValuePair<int, int> kill in _killMoney) {
            result += kill.Value;
        }

        return result;
    }

    private int CalculateMaxLevelMoney()
    {
        int result = 0;

        result += Consts.CompletingLevel;
        result += Consts.WithSomePlusHealth;

        // The most money possible assumes every enemy was a headshot kill.
        for (int i = 0; i < GameController.EnemyCount; i++) {
            result += Consts.Headshot;
        }

        return result;
    }

    private Enums.LevelState CalculateLevelState()
    {
        Enums.LevelState resultState = Enums.LevelState.Unfinished;

        // Excellent needs at least 50 percent health and exactly the most money possible. Having
        // only one of these two gives Good, and having neither gives Finished.
        if (_percentHealth >= 50 && _currentCountMoney == _maxLevelMoney) {
            resultState = Enums.LevelState.Excellent;
        }
        if (_percentHealth >= 50 && _currentCountMoney != _maxLevelMoney) {
            resultState = Enums.LevelState.Good;
        }
        if (_percentHealth < 50 && _currentCountMoney == _maxLevelMoney) {
            resultState = Enums.LevelState.Good;
        }
        if (_percentHealth < 50 && _currentCountMoney != _maxLevelMoney) {
            resultState = Enums.LevelState.Finished;
        }

        return resultState;
    }

}
