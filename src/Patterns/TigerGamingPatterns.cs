/*
 * Gives Tiger hand histories the same action patterns as GG: each class derives from its GG
 * counterpart without changes, so it matches the same lines and numbers its groups the same way.
 * SummaryRake is the only pattern of its own.
 */
using System.Text.RegularExpressions;

// The action lines of a Tiger hand history: the lines of a GG hand history, and a pot line of its own.
namespace TigerGaming.UserActionPatterns
{
    public class Call : GGNetwork.UserActionPatterns.Call
    {
    }

    public class Fold : GGNetwork.UserActionPatterns.Fold
    {
    }

    public class Check : GGNetwork.UserActionPatterns.Check
    {
    }

    public class Raise : GGNetwork.UserActionPatterns.Raise
    {
    }

    public class Bet : GGNetwork.UserActionPatterns.Bet
    {
    }

    public class SummaryFold : GGNetwork.UserActionPatterns.SummaryFold
    {
    }

    public class PostBigBlind : GGNetwork.UserActionPatterns.PostBigBlind
    {
    }

    public class PostSmallBlind : GGNetwork.UserActionPatterns.PostSmallBlind
    {
    }

    public class DealCards : GGNetwork.UserActionPatterns.DealCards
    {
    }

    public class RoundCards : GGNetwork.UserActionPatterns.RoundCards
    {
    }

    public class ShowdownShow : GGNetwork.UserActionPatterns.ShowdownShow
    {
    }

    public class SummaryCollect : GGNetwork.UserActionPatterns.SummaryCollect
    {
    }

    public class SummaryWin : GGNetwork.UserActionPatterns.SummaryWin
    {
    }

    public class SummaryLose : GGNetwork.UserActionPatterns.SummaryLose
    {
    }

    public class SummaryMuck : GGNetwork.UserActionPatterns.SummaryMuck
    {
    }

    /// <summary>
    /// "Total pot $3.50 | Rake $0.15": 1 the pot, 2 the rake
    /// </summary>
    public class SummaryRake : Regex
    {
        /// <summary>
        /// Group 1 keeps the optional currency sign with the number, so "Total pot $3.50" gives
        /// "$3.50" where the TonyBet pattern gives "3.50". The .* skips whatever stands between the
        /// pot and "| Rake", and the pattern has no end anchor, so text after the rake is ignored.
        /// </summary>
        public SummaryRake()
            : base(@"^Total pot ([€$]?[\d.,]+).*\| Rake [€$]?([\d.,]+)", RegexOptions.Compiled)
        {
        }
    }

    public class UncalledBetReturn : GGNetwork.UserActionPatterns.UncalledBetReturn
    {
    }

    public class BoardCards : GGNetwork.UserActionPatterns.BoardCards
    {
    }
}
