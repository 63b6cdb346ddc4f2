/*
 * Target of building special states: it tracks their notifications, refreshes feedback and
 * effects, takes damage, and exposes its transform, UI and terrain.
 */
using UnityEngine;

public interface ISSTarget
{
    void AddSpecialStateNotification(BuildingSpecialStateLogic ss);
    void RemoveSpecialStateNotification(BuildingSpecialStateLogic ss);

    void RefreshFeedback();

    void Damage(int damagePerTurn, DamageType damageType);

    Transform Transform { get; }
    GameElementInfoUI InfoUI { get; }

    void RefreshSSEffects();

    MapTerrain GetTerrain();

    void PlaceHere(GameObject go, bool reparent);
}
