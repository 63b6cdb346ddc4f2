using Prirorex.Saving;
using UnityEngine;

/// <summary>
/// The game controller's own values: the turn and the world position.
/// </summary>
public class GameControllerData : AbstractSaveData
{
    private int currentTurn;
    private Vector3 worldPos;

    public void SetValues(Game g)
    {
        // The turn is static on Game, so g is read only for the world position.
        currentTurn = Game.CurrentTurn;
        // Saves WorldPosForSaving, not the live position of WorldTransform.
        worldPos = g.WorldPosForSaving;
    }

    public void GetValues(Game g)
    {
        Game.CurrentTurn = currentTurn;
        g.WorldPosForSaving = worldPos;
    }

    public void Save()
    {
        SS.SetInt("game_turn", currentTurn);
        SS.SetSerialized("game_worldPos", worldPos);
    }

    public void Load()
    {
        currentTurn = SS.GetInt("game_turn");
        worldPos = SS.GetSerialized<Vector3>("game_worldPos");
    }

    /// <summary>
    /// For logging: shows the values held here, not the game's current ones.
    /// </summary>
    public override string ToString() => $"Turn {currentTurn} world pos {worldPos}";
}
