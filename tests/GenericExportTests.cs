/*
 * These tests run the Generic exporter over hands parsed from the TonyBet sample file. One
 * compares the opening output lines with the expected text. The other breaks a hand and checks
 * that it is dropped and that the thread culture set before the conversion is still set
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

public class GenericExportTests
{
    /// <summary>
    /// The TonyBet sample written as the program writes it with Generic: the first hand in full,
    /// its flop, turn and river boards included, and the next hand starting right after it.
    /// </summary>
    [Fact]
    public void ConvertsTheFirstTonyBetHandToGenericLines()
    {
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "TonyBet.txt");
        ArrayList lines = ExporterFactory.Create(ExporterKind.Generic).ConvertHands(new HandHistoryParser().ParseFile(path));
        string[] expected =
        {
            "Game #00000100001 starts.",
            "",
            "#Game No : 00000100001 ",
            "***** Hand History for Game 00000100001 *****",
            "€10.00 EUR NL Hold'em - Tuesday, December 1, 20:15:30 2026",
            "Table Paris 3 (Real Money)",
            "Seat 1 is the button",
            "Total number of players : 3/6",
            "Seat 1: Alice ( €10 EUR )",
            "Seat 2: Bob ( €10 EUR )",
            "Seat 3: Carol ( €5 EUR )",
            "Bob posts small blind [€0.05 EUR].",
            "Carol posts big blind [€0.1 EUR].",
            "** Dealing down cards **",
            "Alice raises [€0.3 EUR]",
            "Bob calls [€0.25 EUR]",
            "Carol folds",
            "** Dealing Flop ** [ Ah, Kd, 7s ]",
            "Bob checks",
            "Alice bets [€0.4 EUR]",
            "Bob calls [€0.4 EUR]",
            "** Dealing Turn ** [ 2c ]",
            "Bob checks",
            "Alice checks",
            "** Dealing River ** [ 9h ]",
            "Bob bets [€1 EUR]",
            "Alice calls [€1 EUR]",
            "Bob shows [ Kh Qs ]a pair of Kings.",
            "Alice shows [ Ac Jd ]a pair of Aces.",
            "Alice wins €3.25 EUR from the main pot with a pair of Aces",
            "Game #00000100002 starts."
        };
        // Take keeps the first hand's 30 lines plus the line that opens the next hand. If the
        // output is shorter, Take yields fewer items and the comparison fails, so a missing next
        // hand is caught too.
        Assert.Equal(expected, lines.Cast<string>().Take(expected.Length));
    }

    [Fact]
    public void AHandThatFailsToConvertIsLeftOutAndTheCultureIsPutBack()
    {
        // The first hand's flop actions lose their board line, so writing the flop throws.
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "TonyBet.txt");
        HandData hand = new HandHistoryParser().ParseFile(path)[0];
        hand.FlopActions.RemoveAt(0);
        CultureInfo previous = Thread.CurrentThread.CurrentCulture;
        // de-DE writes decimals with a comma and is unlikely to be the test machine's culture, so
        // the assertion below notices any other culture that the conversion leaves on the thread.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // ConvertHands swallows the failing hand and returns an empty list instead of
            // throwing, and the culture check still runs after that failure.
            Assert.Empty(ExporterFactory.Create(ExporterKind.Generic).ConvertHands(new List<HandData> { hand }));
            Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
        }
        finally
        {
            // Restoring in finally keeps de-DE from leaking into later tests on this thread when
            // an assertion fails.
            Thread.CurrentThread.CurrentCulture = previous;
        }
    }
}
