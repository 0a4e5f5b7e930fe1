/// <summary>
/// Game variant of the hand being ranked.
/// </summary>
public enum HandVariant
{
    Omaha
}
