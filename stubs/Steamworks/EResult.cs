// Stand-in for the Steam client API: result codes.
namespace Steamworks
{
    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultInvalidParam = 8
    }
}
