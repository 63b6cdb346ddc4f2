using System;
using System.Collections.Generic;

/// <summary>
/// Keeps a value per scope and statistic type. Increment counts in both scopes.
/// </summary>
public class StatisticsHandler
{
    public Dictionary<StatisticScope, Dictionary<StatisticType, StatisticInstance>> statisticsDict =
        new Dictionary<StatisticScope, Dictionary<StatisticType, StatisticInstance>>
        {
            { StatisticScope.Global, new Dictionary<StatisticType, StatisticInstance>() },
            { StatisticScope.Game, new Dictionary<StatisticType, StatisticInstance>() }
        };

    public static ISaveSystem SaveSystemOf(StatisticScope scope)
    {
        return scope == StatisticScope.Global ? Game.I.PlayerProfileData.saveSystem : Game.I.saveSystemGame;
    }

    public void Increment(StatisticType type, int amount)
    {
        foreach (StatisticScope scope in statisticsDict.Keys)
        {
            StatisticInstance stat = GetStatisticInstance(scope, type) ?? Register(scope, type, 0);
            stat.SetValue(stat.Value + amount);
        }
    }

    public int GetValue(StatisticScope scope, StatisticType type)
    {
        StatisticInstance stat = GetStatisticInstance(scope, type);
        return stat == null ? 0 : stat.Value;
    }

    public StatisticInstance GetStatisticInstance(StatisticScope scope, StatisticType type)
    {
        statisticsDict[scope].TryGetValue(type, out StatisticInstance stat);
        return stat;
    }

    /// <summary>
    /// Creates a statistic with its value, in the global scope or else the game scope.
    /// </summary>
    public void Register(StatisticType type, int value, bool global)
    {
        Register(global ? StatisticScope.Global : StatisticScope.Game, type, value);
    }

    private StatisticInstance Register(StatisticScope scope, StatisticType type, int value)
    {
        StatisticInstance stat = new StatisticInstance(scope, type);
        statisticsDict[scope][type] = stat;
        stat.SetValue(value);
        return stat;
    }

    /// <summary>
    /// Reads the statistics of a scope back from its save system.
    /// </summary>
    public void LoadStatistics(StatisticScope scope)
    {
        ISaveSystem saveSystem = SaveSystemOf(scope);
        statisticsDict[scope].Clear();
        foreach (StatisticType type in Enum.GetValues(typeof(StatisticType)))
        {
            StatisticInstance stat = new StatisticInstance(scope, type);
            if (!saveSystem.HasKey(stat.Key))
                continue;
            stat.Value = saveSystem.GetInt(stat.Key);
            statisticsDict[scope][type] = stat;
        }
    }

    public void Clear(StatisticScope scope)
    {
        foreach (StatisticInstance stat in statisticsDict[scope].Values)
            SaveSystemOf(scope).DeleteKey(stat.Key);
        statisticsDict[scope].Clear();
    }
}
