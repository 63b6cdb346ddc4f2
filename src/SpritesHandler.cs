using UnityEngine;

/// <summary>
/// Icons by name, from the sprite sheets in Resources.
/// </summary>
public class SpritesHandler
{
    public static SpritesHandler Instance = new SpritesHandler();

    public Sprite GetGameDefinitionSprite(GameDefinitionType type) => SpriteRepository.GetSpriteFromSheet("Icons/Definitions", type.ToString());

    public Sprite GetGeneralIcon(string name) => SpriteRepository.GetSpriteFromSheet("Icons/General", name);

    /// <summary>
    /// A scale effect shows its scale's icon.
    /// </summary>
    public Sprite GetEffectTypeIcon(EffectType type, ScaleDefinition scale = null)
    {
        if (scale != null && scale.Icon != null)
            return scale.Icon;
        return SpriteRepository.GetSpriteFromSheet("Icons/Effects", type.ToString());
    }
}
