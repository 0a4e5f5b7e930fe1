using Xunit;

/// <summary>
/// The ranking rules SetSidePotInfo relies on, compared the way HandData builds the hands: the
/// board first, then the player's cards.
/// </summary>
public class HandRankingTests
{
    private static int Holdem(string board, string first, string second)
    {
        return new HoldemHand(board, first).CompareTo(new HoldemHand(board, second));
    }

    private static int Omaha(string board, string first, string second)
    {
        return new PocketCombinations(board, first, HandVariant.Omaha).CompareTo(new PocketCombinations(board, second, HandVariant.Omaha));
    }

    [Fact]
    public void WheelIsAStraightButTheLowestOne()
    {
        Assert.True(Holdem("2c 3d 4h 9s Kd", "Ah 5c", "9h 9d") > 0);
        Assert.True(Holdem("2c 3d 4h 5s Kd", "Ah Qc", "Kh Qd") > 0);
        Assert.True(Holdem("2c 3d 4h 5s Kd", "Ah Qc", "6h Qd") < 0);
        // A suited wheel is the lowest straight flush, not a royal flush.
        Assert.True(Holdem("2h 3h 4h 5h 9c", "Ah Kd", "6h Kc") < 0);
        // A run of two above a gap adds nothing to a six-high straight.
        Assert.Equal(0, Holdem("2c 3d 4h 5s 8d", "6h 9c", "6d Kc"));
    }

    [Fact]
    public void HandsThatPlayTheBoardAndPocketPairsAloneAreRanked()
    {
        // Both full houses are the board's nines full of fives, whichever hand holds a five.
        Assert.Equal(0, Holdem("9h 9d 9c 5s 5d", "5h 2c", "Kd Qc"));
        HoldemHand first = new HoldemHand("9h 9d 9c 5s 5d", "Kd Qc"), second = new HoldemHand("9h 9d 9c 5s 5d", "Jd 2c");
        Assert.Equal(0, new HoldemHand(first.HoleCards2, first.BoardCards).CompareTo(new HoldemHand(second.HoleCards2, second.BoardCards)));
        // A pocket pair with no board yet.
        Assert.True(Holdem("", "Ah Ad", "Kh Kd") > 0);
        Assert.Equal(0, Holdem("", "Ah Ad", "As Ac"));
    }

    [Fact]
    public void FlushBeatsStraight()
    {
        Assert.True(Holdem("2h 7h 9h Td Js", "Ah 3h", "Qc 8d") > 0);
    }

    [Fact]
    public void KickersDecideEqualPairsAndHighCards()
    {
        Assert.True(Holdem("Kc Kd 7s 4h 2c", "Ad 3s", "Qd 3c") > 0);
        Assert.True(Holdem("Kc 8d 7s 4h 2c", "Kh Js", "Ks Qc") < 0);
        Assert.Equal(0, Holdem("Kc Kd 7s 4h 2c", "3d 5s", "3c 5c"));
        // With no pair either, the five highest cards decide: here the board plays for both.
        Assert.Equal(0, Holdem("Ah Kd Qs Jc 9h", "3d 2s", "5c 4c"));
        Assert.True(Holdem("Ah Kd Qs 8c 6h", "9d 2s", "7c 5c") > 0);
    }

    [Fact]
    public void OmahaTakesExactlyTwoHoleCardsAndThreeBoardCards()
    {
        // One heart in the hand with four on the board is no flush; two pair wins.
        Assert.True(Omaha("Ah Kh 7h 3h 3c", "Qh 9s 8d 4c", "Ts Td 6c 5d") < 0);
        // Three hole kings and one board king are trips, not quads, and lose to a straight.
        Assert.True(Omaha("Kc 9d 5c 2h 3s", "Kh Kd Ks 8c", "4d 6h Jc Jd") < 0);
        // Trips on the board with an ace and queen from the hand beat two pair made with a seven.
        Assert.True(Omaha("3c 3d 3h Kd 7s", "As Qd Jc 9c", "7c 2d 4h 8s") > 0);
        // Three board cards and two hole cards make one combination, which is the best one.
        Assert.True(Omaha("Ah Kh Qh", "Jh Th", "2c 3d") > 0);
    }
}
