using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class HandStartMarkerTests
{
    /// <summary>
    /// The hand-written runner finds every hand start of the program's PokerStars output, one
    /// match after the other, with the hand number in group 1.
    /// </summary>
    [Fact]
    public void FindsEveryHandNumberInThePokerStarsOutput()
    {
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "TonyBet.txt");
        string text = string.Join("\n", ExporterFactory.Create(ExporterKind.PokerStars).ConvertHands(new HandHistoryParser().ParseFile(path)).Cast<string>());
        MatchCollection matches = new PokerStars.OtherPatterns.HandStartMarker().Matches(text);
        Assert.Equal(new[] { "00000100001", "00000100002", "00000100003", "00000200001" }, matches.Cast<Match>().Select(m => m.Groups[1].Value));
    }

    /// <summary>
    /// Only "PokerStars Game|Hand #digits:" is a marker, in any letter case.
    /// </summary>
    [Fact]
    public void MatchesOnlyTheMarkerInAnyCase()
    {
        PokerStars.OtherPatterns.HandStartMarker marker = new PokerStars.OtherPatterns.HandStartMarker();
        Assert.False(marker.IsMatch("PokerStars Game 123: PokerStars Tournament #5: PokerStars Hand #: PokerStars  Game #7:"));
        Match match = marker.Match("Start: pokerstars hand #42: Hold'em");
        Assert.Equal(new[] { "pokerstars hand #42:", "42" }, new[] { match.Value, match.Groups[1].Value });
    }
}
