/// <summary>
/// Seeded generator that counts its draws, so its state is the seed and the call count.
/// </summary>
public class CRandom
{
    public int Seed { get; private set; }
    public int CallCount { get; private set; }

    private System.Random random;

    public CRandom(int seed)
    {
        Restore(seed, 0);
    }

    public int Int(int max)
    {
        CallCount++;
        return random.Next(max);
    }

    /// <summary>
    /// Reseeds and replays callCount draws, which gives the same generator state.
    /// </summary>
    public void Restore(int seed, int callCount)
    {
        Seed = seed;
        random = new System.Random(seed);
        CallCount = 0;
        for (int i = 0; i < callCount; i++)
            Int(1);
    }
}
