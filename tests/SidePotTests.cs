using System;
using System.Collections;
using Xunit;

/// <summary>
/// Three-way all-in hands from the rooms whose pots HandData rebuilds: Alice (button) is all in
/// for $2, Bob and Carol for $5 each, so the main pot is $6 and the side pot $6. Alice has the
/// best hand and Carol beats Bob.
/// </summary>
public class SidePotTests
{
    private const string Streets = @"Bob: posts small blind $0.05
Carol: posts big blind $0.10
Alice: raises $1.90 to $2 and is all in
Bob: raises $3 to $5 and is all in
Carol: calls $4.90 and is all in
*** FLOP *** [Kc 9d 5c]
*** TURN *** [Kc 9d 5c] [2h]
*** RIVER *** [Kc 9d 5c 2h] [3s]
*** SHOW DOWN ***
";

    [Fact]
    public void GGHoldemPaysMainPotToShortStackAndSidePotToBetterCaller()
    {
        // Alice's all-in mark comes in capitals here.
        string text = Convert(ExporterKind.GG, "Hold'em", line => new NetworkActionParser(line), Streets.Replace("$2 and is all in", "$2 and is All In") + @"Alice: shows [Kh Kd]
Bob: shows [Qs Qh]
Carol: shows [9s 9h]
Carol collected $6 from pot
Alice collected $6 from pot
*** SUMMARY ***
Board [Kc 9d 5c 2h 3s]");
        Assert.Contains("Alice: raises $1.90 to $2 and is all-in", text);
        Assert.Contains("Alice collected $6 from main pot", text);
        Assert.Contains("Carol collected $6 from side pot", text);
        Assert.DoesNotContain("Bob collected", text);
        Assert.Contains("Seat 1: Alice (button) showed [Kh Kd] and won ($6)", text);
        Assert.Contains("Seat 3: Carol (big blind) showed [9s 9h] and won ($6)", text);
        Assert.Contains("Seat 2: Bob (small blind) showed [Qs Qh] and lost", text);
    }

    [Fact]
    public void TigerOmahaPaysMainPotToShortStackAndSidePotToBetterCaller()
    {
        string text = Convert(ExporterKind.Tiger, "Omaha", line => new PatternActionParser(line), Streets + @"Alice: shows [Kh Kd Js Ts]
Bob: shows [Qs Qh Jc 8c]
Carol: shows [9s 9h Jd Td]
*** SUMMARY ***
Total pot $12 | Rake $0
Board [Kc 9d 5c 2h 3s]
Seat 1: Alice (button) showed [Kh Kd Js Ts] and won ($6)
Seat 2: Bob (small blind) showed [Qs Qh Jc 8c] and lost
Seat 3: Carol (big blind) showed [9s 9h Jd Td] and won ($6)");
        Assert.Contains("Alice collected $6 from main pot", text);
        Assert.Contains("Carol collected $6 from side pot", text);
        Assert.Contains("Total pot $12.00 Main pot $6.00. Side pot $6.00. | Rake $0\n", text);
        Assert.Contains("Seat 1: Alice (button) showed [Kh Kd Js Ts] and won ($6)", text);
        Assert.Contains("Seat 3: Carol (big blind) showed [9s 9h Jd Td] and won ($6)", text);
        Assert.Contains("Seat 2: Bob (small blind) showed [Qs Qh Jc 8c] and lost", text);
    }

    /// <summary>
    /// Builds the hand as a room's file parser does, one action a line: "*** X ***" lines start the
    /// next list, and the street lines are the first action of their street.
    /// </summary>
    private static string Convert(ExporterKind source, string game, Func<string, ActionParserBase> parse, string lines)
    {
        HandData hand = new HandData { Source = source, HandId = 1, GameType = game, LimitType = "PL", Description = "Table", TableSize = 6, ButtonSeat = 1, SmallBlind = 0.05f, BigBlind = 0.1f, CurrencySymbol = "$", CurrencyCode = "USD", PlayedAt = DateTime.Now };
        hand.Seats = new ArrayList { new Seat(1, "Alice", 0f, 2f, "$", "USD"), new Seat(2, "Bob", 0.05f, 5f, "$", "USD"), new Seat(3, "Carol", 0.1f, 5f, "$", "USD") };
        ArrayList[] lists = { hand.PreflopActions = new ArrayList(), hand.FlopActions = new ArrayList(), hand.TurnActions = new ArrayList(), hand.RiverActions = new ArrayList(), hand.ShowdownActions = new ArrayList(), hand.SummaryActions = new ArrayList() };
        int list = 0;
        foreach (string line in lines.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (line.StartsWith("***"))
            {
                list++;
            }
            ActionParserBase action = parse(line);
            action.CurrencySymbol = "$";
            lists[list].Add(action);
        }
        return string.Join("\n", new PokerStarsExporter().ConvertHand(hand).ToArray());
    }
}
