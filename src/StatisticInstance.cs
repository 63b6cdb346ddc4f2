/// <summary>
/// One statistic's value; each change is written to its scope's save system.
/// </summary>
public class StatisticInstance
{
    public StatisticScope scope;
    public StatisticType type;
    public int Value;

    public StatisticInstance(StatisticScope scope, StatisticType type)
    {
        this.scope = scope;
        this.type = type;
    }

    public string Key => "stat_" + type;

    public void SetValue(int value)
    {
        Value = value;
        StatisticsHandler.SaveSystemOf(scope).SetInt(Key, value);
    }
}
