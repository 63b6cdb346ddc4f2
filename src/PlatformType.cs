public enum PlatformType
{
    Steam
}
