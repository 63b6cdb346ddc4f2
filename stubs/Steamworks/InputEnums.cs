// Stand-in for the Steam client API: Steam Input action origins and glyph sizes.
namespace Steamworks
{
    public enum EInputActionOrigin
    {
        k_EInputActionOrigin_None = 0,
        k_EInputActionOrigin_XBoxOne_A,
        k_EInputActionOrigin_XBoxOne_B,
        k_EInputActionOrigin_XBoxOne_X,
        k_EInputActionOrigin_XBoxOne_Y,
        k_EInputActionOrigin_SteamDeck_A,
        k_EInputActionOrigin_SteamDeck_B,
        k_EInputActionOrigin_SteamDeck_X,
        k_EInputActionOrigin_SteamDeck_Y
    }

    public enum ESteamInputGlyphSize
    {
        k_ESteamInputGlyphSize_Small = 0
    }
}
