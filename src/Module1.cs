using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using NLog;

/// <summary>
/// Helpers shared by the parsers, the hand data and the hand evaluator.
/// </summary>
internal static class Module1
{
    private static Logger logger = LogManager.GetLogger("Converting.HandData");

    /// <summary>
    /// Reads an amount as written in a hand history, e.g. "€1,250.50" gives 1250.5. Currency signs,
    /// codes and thousands separators are dropped; text with no number gives 0.
    /// </summary>
    public static float ParseAmount(string text)
    {
        string number = Regex.Replace(text ?? "", "[^0-9.\\-]", "");
        float amount;
        if (float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out amount))
        {
            return amount;
        }
        return 0f;
    }

    public static void WriteLog(string message)
    {
        logger.Warn(message);
    }

    /// <summary>
    /// Visits players from the smallest amount up: with current null it gives the player with the
    /// smallest amount, otherwise the first player whose amount is at least a cent above the
    /// current one (players within a cent were grouped with it). Null when none is left.
    /// </summary>
    public static string NextPlayerByAmount(Dictionary<string, float> amounts, string current)
    {
        string next = null;
        foreach (KeyValuePair<string, float> player in amounts)
        {
            if (current != null && player.Value - amounts[current] < 0.01)
            {
                continue;
            }
            if (next == null || player.Value < amounts[next])
            {
                next = player.Key;
            }
        }
        return next;
    }

    /// <summary>
    /// Orders cards ascending by rank.
    /// </summary>
    public static int CompareByRank(HoldemHand.HoleCards first, HoldemHand.HoleCards second)
    {
        return first.Rank.CompareTo(second.Rank);
    }

    /// <summary>
    /// Orders cards by suit, then ascending by rank, so that each suit stays together.
    /// </summary>
    public static int CompareBySuitThenRank(HoldemHand.HoleCards first, HoldemHand.HoleCards second)
    {
        int bySuit = first.Suit.CompareTo(second.Suit);
        return bySuit != 0 ? bySuit : first.Rank.CompareTo(second.Rank);
    }
}
