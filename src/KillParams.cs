/*
 * Serializable death settings: notification content, bloodiness, death type and animation,
 * optional FX prefab and morph.
 */
using UnityEngine;

[System.Serializable]
public struct KillParams
{
    public NotificationType notificationType;
    public string notificationText;
    public Sprite notificationIcon;
    public bool bloody;

    public DeathType deathType;
    public AnimChoice deathAnim;

    public GameObject deathFXPrefab;

    public MorphDefinition deathMorph;
}
