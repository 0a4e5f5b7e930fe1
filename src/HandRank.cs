using System.Collections.Generic;

/// <summary>
/// A ranked hand that can be compared with another of the same kind.
/// </summary>
internal interface HandRank
{
    /// <summary>
    /// Positive when this hand is stronger, negative when other is, 0 for a tie
    /// </summary>
    int CompareTo(HandRank other);

    /// <summary>
    /// The player's own cards
    /// </summary>
    List<HoldemHand.HoleCards> Cards { get; }
}
