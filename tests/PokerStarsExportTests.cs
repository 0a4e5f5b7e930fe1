/*
 * These tests run the PokerStars exporter over hands parsed through TonyBetParserTests, either
 * from the sample file or from inline lines, and split the output into one list per hand with
 * Convert. Slice then cuts out the part a test checks. The cases are a full cash hand and a
 * tournament hand, raise sizes and uncalled bets rebuilt from the parsed amounts, side pot
 * wording, blinds found without blind actions, and ConvertHand giving null for a hand it cannot
 * write.
 */
using System.Collections;
using System.Collections.Generic;
using Xunit;

public class PokerStarsExportTests
{
    /// <summary>
    /// The PokerStars lines of each hand, converted as the program does; a blank entry starts each hand.
    /// </summary>
    private static List<List<string>> Convert(List<HandData> hands)
    {
        List<List<string>> result = new List<List<string>>();
        foreach (string line in ExporterFactory.Create(ExporterKind.PokerStars).ConvertHands(hands))
        {
            // A blank or whitespace-only line opens a new hand's list, so the output must start
            // with one. Otherwise the first Add indexes result[-1] and throws.
            if (line.Trim().Length == 0)
            {
                result.Add(new List<string>());
            }
            else
            {
                result[result.Count - 1].Add(line);
            }
        }
        return result;
    }

    /// <summary>
    /// The lines from the one equal to first up to the one before the one equal to end (null: the last).
    /// </summary>
    private static List<string> Slice(List<string> lines, string first, string end)
    {
        int start = lines.IndexOf(first);
        // The length is the end line's index minus the start. IndexOf(end, start) searches from
        // the start line, so an earlier copy of end is skipped. For example, with [a, b, c, d],
        // first b and end d give GetRange(1, 2), which is b and c. A first line that is missing
        // gives start -1, and GetRange throws.
        return lines.GetRange(start, (end == null ? lines.Count : lines.IndexOf(end, start)) - start);
    }

    [Fact]
    public void ConvertHandsWritesPokerStarsHands()
    {
        List<List<string>> hands = Convert(TonyBetParserTests.ParseData());
        // The sample file holds four hands, and the fourth, hands[3], is the tournament hand
        // checked below.
        Assert.Equal(4, hands.Count);
        Assert.Equal(new[]
        {
            "PokerStars Game #00000100001: Hold'em No Limit (€0.05/€0.1 EUR) - 2026/12/01 20:15:30 ET",
            "Table 'Paris 3' 6-max Seat #1 is the button",
            "Seat 1: Alice (€10 in chips) ",
            "Seat 2: Bob (€10 in chips) ",
            "Seat 3: Carol (€5 in chips) ",
            "Bob: posts small blind €0.05",
            "Carol: posts big blind €0.1",
            "*** HOLE CARDS ***",
            "Alice: raises €0.20 to €0.3",
            "Bob: calls €0.25",
            "Carol: folds",
            "*** FLOP *** [Ah Kd 7s]",
            "Bob: checks",
            "Alice: bets €0.4",
            "Bob: calls €0.4",
            "*** TURN *** [Ah Kd 7s] [2c]",
            "Bob: checks",
            "Alice: checks",
            "*** RIVER *** [Ah Kd 7s 2c] [9h]",
            "Bob: bets €1",
            "Alice: calls €1",
            "*** SHOW DOWN ***",
            "Bob: shows [Kh Qs] (a pair of Kings)",
            "Alice: shows [Ac Jd] (a pair of Aces)",
            "Alice collected €3.25 from pot",
            "*** SUMMARY ***",
            "Total pot €3.50 | Rake €0.25",
            "Board [Ah Kd 7s 2c 9h]",
            "Seat 1: Alice (button) showed [Ac Jd] and won (€3.25) with a pair of Aces",
            "Seat 2: Bob (small blind) showed [Kh Qs] and lost",
            "Seat 3: Carol (big blind) folded before Flop"
        }, hands[0]);
        // In the tournament hand, chip amounts carry no currency sign and the antes come before
        // the blinds. Dave's unanswered flop bet of 800 is returned before the collect line.
        Assert.Equal(new[]
        {
            "PokerStars Game #00000200001: Tournament #5001, Table #7, Freeroll  Hold'em No Limit - Level VI (150/300) - 2026/12/01 21:00:00 ET",
            "Table '5001 7' 9-max Seat #1 is the button",
            "Seat 1: Dave (4500 in chips) ",
            "Seat 2: Erin (6200 in chips) ",
            "Seat 3: Frank (3100 in chips) ",
            "Dave: posts the ante 25",
            "Erin: posts the ante 25",
            "Frank: posts the ante 25",
            "Erin: posts small blind 150",
            "Frank: posts big blind 300",
            "*** HOLE CARDS ***",
            "Dave: raises 300 to 600",
            "Erin: folds",
            "Frank: calls 300",
            "*** FLOP *** [Tc 8d 3s]",
            "Frank: checks",
            "Dave: bets 800",
            "Frank: folds",
            "Uncalled bet (800) returned to Dave",
            "Dave collected 1425 from pot",
            "*** SUMMARY ***",
            "Total pot 1425 | Rake 0",
            "Board [Tc 8d 3s]",
            "Seat 1: Dave (button) collected (1425)",
            "Seat 2: Erin (small blind) folded before Flop",
            "Seat 3: Frank (big blind) folded on the Flop"
        }, hands[3]);
    }

    [Fact]
    public void RaiseAmountsAndUncalledBetsAreRebuilt()
    {
        // Hand 1: the big blind's all-in raise carries only the chips it adds (2 on top of 0.10),
        // so it is written as a raise to 2.10, which Alice's call matches: no uncalled bet.
        // Hand 2: no "Uncalled bet" line, Bob's flop bet is not called, and the collect line
        // and the summary hold the bet; it is returned and taken off the pot.
        List<List<string>> hands = Convert(TonyBetParserTests.Parse(
            "TonyBet Hand #1: Hold'em No Limit (€0.05/€0.10) eur - 2026/12/01 20:15:30",
            "Table 'T' 6-max Seat #1 is the button",
            "Seat 1: Alice (€10.00 in chips)",
            "Seat 2: Bob (€2.10 in chips)",
            "Alice: posts small blind €0.05",
            "Bob: posts big blind €0.10",
            "*** HOLE CARDS ***",
            "Alice: raises €0.20 to €0.30",
            "Bob: raises €1.70 to €2.00 and is all-in",
            "Alice: calls €1.80",
            "Alice collected €4.20 from pot",
            "*** SUMMARY ***",
            "Total pot €4.20 | Rake €0",
            "Seat 1: Alice (button) (small blind) collected (€4.20)",
            "TonyBet Hand #2: Hold'em No Limit (€1/€2) eur - 2026/12/01 20:16:30",
            "Table 'T' 6-max Seat #1 is the button",
            "Seat 1: Alice (€100 in chips)",
            "Seat 2: Bob (€100 in chips)",
            "Alice: posts small blind €1",
            "Bob: posts big blind €2",
            "*** HOLE CARDS ***",
            "Alice: calls €1",
            "Bob: checks",
            "*** FLOP *** [Ah Kd 7s]",
            "Bob: bets €5",
            "Alice: folds",
            "Bob collected €9 from pot",
            "*** SUMMARY ***",
            "Total pot €9 | Rake €0",
            "Board [Ah Kd 7s]",
            "Seat 1: Alice (button) (small blind) folded on the Flop",
            "Seat 2: Bob (big blind) collected (€9)"));
        // The raise size is the new total minus Alice's €0.30: 2.10 - 0.30 = 1.80, which is also
        // what Alice's call adds. Totals and calls drop trailing zeros (€0.3, €4.2), while the
        // raise size keeps two decimals (€1.80).
        Assert.Equal(new[]
        {
            "*** HOLE CARDS ***",
            "Alice: raises €0.20 to €0.3",
            "Bob: raises €1.80 to €2.1 and is all-in",
            "Alice: calls €1.8",
            "Alice collected €4.2 from pot"
        }, Slice(hands[0], "*** HOLE CARDS ***", "*** SUMMARY ***"));
        // The returned €5 comes off the €9 pot, so the collect line and the summary both show €4.
        Assert.Equal(new[]
        {
            "*** FLOP *** [Ah Kd 7s]",
            "Bob: bets €5",
            "Alice: folds",
            "Uncalled bet (€5) returned to Bob",
            "Bob collected €4 from pot",
            "*** SUMMARY ***",
            "Total pot €4 | Rake €0",
            "Board [Ah Kd 7s]",
            "Seat 1: Alice (button) (small blind) folded on the Flop",
            "Seat 2: Bob (big blind) collected (€4)"
        }, Slice(hands[1], "*** FLOP *** [Ah Kd 7s]", null));
    }

    [Fact]
    public void SidePotsAreNamedInCollectAndPotLines()
    {
        List<List<string>> hands = Convert(TonyBetParserTests.ParseData());
        // In the third hand the main pot of €5.7, side pot-1 of €6 and rake of €0.3 add up to the
        // €12.00 total. Each collect line names the pot it comes from.
        Assert.Equal(new[]
        {
            "Alice collected €6 from side pot",
            "Carol collected €5.7 from main pot",
            "*** SUMMARY ***",
            "Total pot €12.00 Main pot €5.7. Side pot-1 €6. | Rake €0.3"
        }, Slice(hands[2], "Alice collected €6 from side pot", "Board [2h 5c 9d Js 3c]"));
    }

    [Fact]
    public void BlindsComeFromSeatsWithoutBlindActions()
    {
        // The largest post is the big blind, any smaller one a small blind, in seat order.
        HandData hand = TonyBetParserTests.ParseData()[1];
        // With the first two preflop actions gone, the blinds must be found from the posted
        // amounts. The €0.1 post is Alice's big blind and the €0.05 post is Carol's small blind,
        // and they are written in seat order, so the big blind comes first here.
        hand.PreflopActions.RemoveRange(0, 2);
        List<List<string>> hands = Convert(new List<HandData> { hand });
        Assert.Equal(new[]
        {
            "Alice: posts big blind €0.1",
            "Carol: posts small blind €0.05"
        }, Slice(hands[0], "Alice: posts big blind €0.1", "*** HOLE CARDS ***"));
    }

    [Fact]
    public void HandWithoutSeatsOrTournamentDataGivesNoLines()
    {
        List<HandData> hands = TonyBetParserTests.ParseData();
        // An empty seat list removes every player line the hand would need.
        hands[0].Seats = new ArrayList();
        // hands[3] is the tournament hand, so clearing its Metadata removes the tournament details
        // its header is written from.
        hands[3].Metadata = null;
        PokerStarsExporter exporter = new PokerStarsExporter();
        // ConvertHand converts a single hand, and it gives null rather than throwing or returning
        // partial lines.
        Assert.Null(exporter.ConvertHand(hands[0]));
        Assert.Null(exporter.ConvertHand(hands[3]));
    }
}
