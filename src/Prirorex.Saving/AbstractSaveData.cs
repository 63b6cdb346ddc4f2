namespace Prirorex.Saving
{
    /// <summary>
    /// Base of the save data objects; SS is the game's save system.
    /// </summary>
    public abstract class AbstractSaveData
    {
        protected static ISaveSystem SS => Game.I.saveSystemGame;
    }
}
