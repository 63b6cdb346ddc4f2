/// <summary>
/// Two gem function kinds: Res as 0 and Scale as 1.
/// </summary>
public enum GemFuncType
{
    Res, Scale
}
