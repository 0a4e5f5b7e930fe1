/// <summary>
/// The streets of a hand in the order they are played.
/// </summary>
public enum Street
{
    Preflop,
    Flop,
    Turn,
    River,
    Showdown
}
