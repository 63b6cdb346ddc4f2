/// <summary>
/// Text kinds Name 0 and Description 1, with both values fixed explicitly.
/// </summary>
public enum InfoType
{
    Name = 0,
    Description = 1
}
