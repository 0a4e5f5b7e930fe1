/// <summary>
/// Options attached to a hand.
/// </summary>
public class HandOptions
{
}
