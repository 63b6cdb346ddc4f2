using Prirorex.Saving;

/// <summary>
/// The random generator's seed and call count.
/// </summary>
public class RandomData : AbstractSaveData
{
    private int seed;
    private int callCount;

    public void SetValues(CRandom r)
    {
        // Both seed and call count are kept, not just the seed.
        seed = r.Seed;
        callCount = r.CallCount;
    }

    public void GetValues(CRandom r)
    {
        r.Restore(seed, callCount);
    }

    public void Save()
    {
        SS.SetInt("random_seed", seed);
        SS.SetInt("random_callCount", callCount);
    }

    public void Load()
    {
        seed = SS.GetInt("random_seed");
        callCount = SS.GetInt("random_callCount");
    }

    /// <summary>
    /// For logging: shows the values held here.
    /// </summary>
    public override string ToString() => $"Random seed {seed} calls {callCount}";
}
