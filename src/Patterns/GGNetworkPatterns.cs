using System.Text.RegularExpressions;

// The action lines of a GG hand history, one pattern a line kind.
namespace GGNetwork.UserActionPatterns
{
    /// <summary>
    /// "Alice: calls $0.25 and is all in": 1 player, 2 amount, 3 all-in mark, in any case
    /// </summary>
    public class Call : Regex
    {
        public Call()
            : base(@"^(.+): calls [€$]?([\d.,]+)( and is (?i:all in))?$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice: folds": 1 player
    /// </summary>
    public class Fold : Regex
    {
        public Fold()
            : base(@"^(.+): folds", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice: checks": 1 player
    /// </summary>
    public class Check : Regex
    {
        public Check()
            : base(@"^(.+): checks$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice: raises $0.20 to $0.30 and is all in": 1 player, 2 the raise, 3 the total, 4 all-in mark, in any case
    /// </summary>
    public class Raise : Regex
    {
        public Raise()
            : base(@"^(.+): raises [€$]?([\d.,]+) to [€$]?([\d.,]+)( and is (?i:all in))?$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice: bets $0.40 and is all in": 1 player, 2 amount, 3 all-in mark, in any case
    /// </summary>
    public class Bet : Regex
    {
        public Bet()
            : base(@"^(.+): bets [€$]?([\d.,]+)( and is (?i:all in))?$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Seat 3: Carol (big blind) folded before Flop": 1 player
    /// </summary>
    public class SummaryFold : Regex
    {
        public SummaryFold()
            : base(@"^Seat \d+: (.+?)(?: \([a-z ]+\))* folded", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Carol: posts big blind $0.10": 1 player, 2 amount
    /// </summary>
    public class PostBigBlind : Regex
    {
        public PostBigBlind()
            : base(@"^(.+): posts big blind [€$]?([\d.,]+)$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Bob: posts small blind $0.05": 1 player, 2 amount
    /// </summary>
    public class PostSmallBlind : Regex
    {
        public PostSmallBlind()
            : base(@"^(.+): posts small blind [€$]?([\d.,]+)$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Dealt to Alice [Ah Kd]": 1 player, 2 cards
    /// </summary>
    public class DealCards : Regex
    {
        public DealCards()
            : base(@"^Dealt to (.+?) \[([^\]]+)\]$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "*** TURN *** [Ah Kd 7s] [2c]": 1 street, 2 the flop or the earlier board, 3 the new card
    /// </summary>
    public class RoundCards : Regex
    {
        public RoundCards()
            : base(@"^\*\*\* (FLOP|TURN|RIVER) \*\*\* \[([^\]]+)\](?: \[([^\]]+)\])?", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Bob: shows [Kh Qs] (a pair of Kings)": 1 player, 2 cards
    /// </summary>
    public class ShowdownShow : Regex
    {
        public ShowdownShow()
            : base(@"^(.+): shows \[([^\]]+)\]", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice collected $3.25 from pot": 1 player, 2 amount
    /// </summary>
    public class SummaryCollect : Regex
    {
        public SummaryCollect()
            : base(@"^(?:Seat \d+: )?(.+?)(?: \([a-z ]+\))* collected \(?[€$]?([\d.,]+)\)?", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Seat 1: Alice (button) showed [Ac Jd] and won ($3.25)": 1 player, 2 cards, 3 amount
    /// </summary>
    public class SummaryWin : Regex
    {
        public SummaryWin()
            : base(@"^Seat \d+: (.+?)(?: \([a-z ]+\))* showed \[([^\]]+)\] and won \([€$]?([\d.,]+)\)", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Seat 2: Bob showed [Kh Qs] and lost": 1 player, 2 cards
    /// </summary>
    public class SummaryLose : Regex
    {
        public SummaryLose()
            : base(@"^Seat \d+: (.+?)(?: \([a-z ]+\))* showed \[([^\]]+)\] and lost", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Seat 4: Dave mucked [7c 2d]": 1 player
    /// </summary>
    public class SummaryMuck : Regex
    {
        public SummaryMuck()
            : base(@"^Seat \d+: (.+?)(?: \([a-z ]+\))* mucked", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Uncalled bet ($0.50) returned to Alice": 1 amount, 2 player
    /// </summary>
    public class UncalledBetReturn : Regex
    {
        public UncalledBetReturn()
            : base(@"^Uncalled bet \([€$]?([\d.,]+)\) returned to (.+)$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Board [Ah Kd 7s 2c 9h]": 1 cards
    /// </summary>
    public class BoardCards : Regex
    {
        public BoardCards()
            : base(@"^Board \[([^\]]+)\]", RegexOptions.Compiled)
        {
        }
    }
}
