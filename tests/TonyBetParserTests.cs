using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class TonyBetParserTests
{
    /// <summary>
    /// The hands of tests/data/TonyBet.txt: three cash hands and one tournament hand.
    /// </summary>
    internal static List<HandData> ParseData()
    {
        return new HandHistoryParser().ParseFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "TonyBet.txt"));
    }

    /// <summary>
    /// The hands of a file holding the given lines.
    /// </summary>
    internal static List<HandData> Parse(params string[] lines)
    {
        string path = Path.GetTempFileName();
        try
        {
            File.WriteAllLines(path, lines);
            return new HandHistoryParser().ParseFile(path);
        }
        finally
        {
            File.Delete(path);
        }
    }

    private static string SeatText(Seat seat)
    {
        return FormattableString.Invariant($"{seat.Number} {seat.Name} {seat.Chips} {seat.PostedAmount}");
    }

    [Fact]
    public void ParseFileReadsCashAndTournamentHands()
    {
        List<HandData> hands = ParseData();
        Assert.Equal(4, hands.Count);

        HandData cash = hands[0];
        Assert.Equal(100001L, cash.HandId);
        Assert.Equal("Hold'em", cash.GameType);
        Assert.Equal("No Limit", cash.LimitType);
        Assert.Equal(0.05f, cash.SmallBlind);
        Assert.Equal(0.10f, cash.BigBlind);
        Assert.Equal("EUR €", cash.CurrencyCode + " " + cash.CurrencySymbol);
        Assert.Equal(new DateTime(2026, 12, 1, 20, 15, 30), cash.PlayedAt);
        Assert.Equal("Paris 3 6 1", cash.Description + " " + cash.TableSize + " " + cash.ButtonSeat);
        Assert.False(cash.HasError);
        Assert.Equal(new[] { "1 Alice 10 0", "2 Bob 10 0.05", "3 Carol 5 0.1" }, cash.Seats.Cast<Seat>().Select(SeatText));
        Assert.Equal("Ah Kd 7s 2c 9h", ((ActionParserBase)cash.RiverActions[0]).Cards);

        // An all-in raise, an uncalled bet, a side-pot collect and the pot line with its rake.
        ActionParserBase raise = (ActionParserBase)hands[2].PreflopActions[3];
        Assert.Equal(ActionKind.Raise, raise.Kind);
        Assert.Equal("Carol 1.90 2 True", FormattableString.Invariant($"{raise.PlayerName} {raise.Text} {raise.Amount} {raise.IsAllIn}"));
        ActionParserBase uncalled = hands[1].PreflopActions.Cast<ActionParserBase>().Single(a => a.Kind == ActionKind.UncalledBetReturned);
        Assert.Equal("Bob 0.2", FormattableString.Invariant($"{uncalled.PlayerName} {uncalled.Amount}"));
        ActionParserBase sideCollect = (ActionParserBase)hands[2].ShowdownActions[4];
        Assert.Equal(ActionKind.Collected, sideCollect.Kind);
        Assert.Equal("Alice 6 1", FormattableString.Invariant($"{sideCollect.PlayerName} {sideCollect.Amount} {sideCollect.Text}"));
        ActionParserBase pot = (ActionParserBase)hands[2].SummaryActions[1];
        Assert.Equal(ActionKind.TotalPot, pot.Kind);
        Assert.Equal("12.00 0.3", FormattableString.Invariant($"{pot.Text} {pot.Amount}"));

        HandData tournament = hands[3];
        Assert.True(tournament.IsTournament);
        Assert.Equal(200001L, tournament.HandId);
        Assert.Equal(5001L, tournament.Metadata.TournamentId);
        Assert.Equal("Sunday Freeroll", tournament.Metadata.TournamentName);
        Assert.Equal("5001 7", tournament.Description);
        Assert.Equal(7, tournament.Metadata.TableNumber);
        Assert.Equal("Hold'em No 150 300 25", FormattableString.Invariant($"{tournament.GameType} {tournament.LimitType} {tournament.SmallBlind} {tournament.BigBlind} {tournament.AnteAmount}"));
        // 150/300 with ante 25 is blind level 6.
        Assert.Equal(6, tournament.Metadata.Level);
        Assert.Equal("", tournament.CurrencySymbol);
        Assert.Equal(new[] { "1 Dave 4500 0", "2 Erin 6200 150", "3 Frank 3100 300" }, tournament.Seats.Cast<Seat>().Select(SeatText));
    }

    [Fact]
    public void ParseFileSkipsUnknownHeadersAndFlagsBadHands()
    {
        // Another room's hand before the first TonyBet header is not read; a hand whose table
        // line does not match is a null entry; a big blind post unlike the header's is an error.
        List<HandData> hands = Parse(
            "PokerStars Hand #1: Hold'em No Limit ($0.05/$0.10 USD) - 2026/12/01 20:15:30 ET",
            "Table 'X' 6-max Seat #1 is the button",
            "TonyBet Hand #7: Hold'em No Limit ($0.05/$0.10) usd - 2026/12/01 20:15:30",
            "Table X",
            "TonyBet Hand #8: Hold'em No Limit ($0.05/$0.10) usd - 2026/12/01 20:16:30",
            "Table 'X' 6-max Seat #1 is the button",
            "Seat 1: Alice ($10.00 in chips)",
            "Seat 2: Bob ($10.00 in chips)",
            "Alice: posts small blind $0.05",
            "Bob: posts big blind $0.20");
        Assert.Equal(2, hands.Count);
        Assert.Null(hands[0]);
        Assert.Equal("USD $", hands[1].CurrencyCode + " " + hands[1].CurrencySymbol);
        Assert.True(hands[1].HasError);
    }

    [Fact]
    public void ParseFileKeepsTheLastSeatAndReadsCutHands()
    {
        // A hand whose seat lines end it keeps all its seats; a hand cut after its table line has
        // no seats, and one cut after its header is a null entry.
        List<HandData> hands = Parse(
            "TonyBet Hand #7: Hold'em No Limit ($0.05/$0.10) usd - 2026/12/01 20:15:30",
            "Table 'X' 6-max Seat #1 is the button",
            "Seat 1: Alice ($10.00 in chips)",
            "Seat 2: Bob ($10.00 in chips)",
            "TonyBet Hand #8: Hold'em No Limit ($0.05/$0.10) usd - 2026/12/01 20:16:30",
            "Table 'X' 6-max Seat #1 is the button",
            "TonyBet Hand #9: Hold'em No Limit ($0.05/$0.10) usd - 2026/12/01 20:17:30");
        Assert.Equal(3, hands.Count);
        Assert.Equal(new[] { "1 Alice 10 0", "2 Bob 10 0" }, hands[0].Seats.Cast<Seat>().Select(SeatText));
        Assert.Empty(hands[1].Seats);
        Assert.Null(hands[2]);
    }
}
