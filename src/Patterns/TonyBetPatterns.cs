using System.Text.RegularExpressions;

// The action lines of a TonyBet hand history, one pattern a line kind.
namespace TonyBet.UserActionPatterns
{
    /// <summary>
    /// "*** FLOP *** [Ah Kd 7s]": 1 section name, 2 cards, 3 the new turn or river card
    /// </summary>
    public class RoundCards : Regex
    {
        public RoundCards()
            : base(@"^\*\*\* ([A-Z ]+?) \*\*\*(?: \[([^\]]+)\])?(?: \[([^\]]+)\])?\s*$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice: posts the ante 25": 1 player, 2 amount
    /// </summary>
    public class PostAnte : Regex
    {
        public PostAnte()
            : base(@"^(.+): posts the ante [€$]?([\d.,]+)$", RegexOptions.Compiled)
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
    /// "Alice: folds": 1 player
    /// </summary>
    public class Fold : Regex
    {
        public Fold()
            : base(@"^(.+): folds$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice: calls €0.25 and is all-in": 1 player, 2 amount, 3 all-in mark
    /// </summary>
    public class Call : Regex
    {
        public Call()
            : base(@"^(.+): calls [€$]?([\d.,]+)( and is all-in)?$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Seat 3: Carol (big blind) folded before Flop": 1 player
    /// </summary>
    public class SummaryFold : Regex
    {
        public SummaryFold()
            : base(@"^Seat \d+: (.+?)((?: \([a-z ]+\))*) folded", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice collected €3.25 from side pot-1": 1 player, 2 amount, 3 side pot number (none for the main pot)
    /// </summary>
    public class ShowdownCollect : Regex
    {
        public ShowdownCollect()
            : base(@"^(.+) collected [€$]?([\d.,]+) from (?:pot|main pot|side pot-(\d+))$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Carol: posts big blind €0.10": 1 player, 2 amount
    /// </summary>
    public class PostBigBlind : Regex
    {
        public PostBigBlind()
            : base(@"^(.+): posts big blind [€$]?([\d.,]+)$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Bob: posts small blind €0.05": 1 player, 2 amount
    /// </summary>
    public class PostSmallBlind : Regex
    {
        public PostSmallBlind()
            : base(@"^(.+): posts small blind [€$]?([\d.,]+)$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Board [Ah Kd 7s 2c 9h]": 1 cards
    /// </summary>
    public class BoardCards : Regex
    {
        public BoardCards()
            : base(@"^Board \[([^\]]*)\]$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Total pot €3.50 | Rake €0.15": 1 the pot without its currency sign, 2 the rake
    /// </summary>
    public class SummaryRake : Regex
    {
        public SummaryRake()
            : base(@"^Total pot [€$]?([\d.,]+).*\| Rake [€$]?([\d.,]+)$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice: bets €0.40 and is all-in": 1 player, 2 amount, 3 all-in mark
    /// </summary>
    public class Bet : Regex
    {
        public Bet()
            : base(@"^(.+): bets [€$]?([\d.,]+)( and is all-in)?$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Seat 1: Alice (button) collected (€0.25)": 1 player, 2 position, 3 amount
    /// </summary>
    public class SummaryCollect : Regex
    {
        public SummaryCollect()
            : base(@"^Seat \d+: (.+?)((?: \([a-z ]+\))*) collected \([€$]?([\d.,]+)\)$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice: raises €0.20 to €0.30": 1 player, 2 the raise, 3 the total, 4 all-in mark
    /// </summary>
    public class Raise : Regex
    {
        public Raise()
            : base(@"^(.+): raises [€$]?([\d.,]+) to [€$]?([\d.,]+)( and is all-in)?$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Bob: shows [Kh Qs] (a pair of Kings)": 1 player, 2 cards, 3 hand description
    /// </summary>
    public class ShowdownShow : Regex
    {
        public ShowdownShow()
            : base(@"^(.+): shows \[([^\]]+)\](?: \((.+)\))?$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Bob: mucks hand": 1 player
    /// </summary>
    public class ShowdownMuckHand : Regex
    {
        public ShowdownMuckHand()
            : base(@"^(.+): mucks hand$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Uncalled bet (€0.50) returned to Alice": 1 amount, 2 player
    /// </summary>
    public class UncalledBetReturn : Regex
    {
        public UncalledBetReturn()
            : base(@"^Uncalled bet \([€$]?([\d.,]+)\) returned to (.+)$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Seat 1: Alice (button) showed [Ac Jd] and won (€3.25) with a pair of Aces": 1 player, 2 position, 3 cards, 4 amount, 5 hand description
    /// </summary>
    public class SummaryWin : Regex
    {
        public SummaryWin()
            : base(@"^Seat \d+: (.+?)((?: \([a-z ]+\))*) showed \[([^\]]+)\] and won \([€$]?([\d.,]+)\)(?: with (.+))?$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Seat 2: Bob (small blind) showed [Kh Qs] and lost with a pair of Kings": 1 player, 2 position, 3 cards
    /// </summary>
    public class SummaryLose : Regex
    {
        public SummaryLose()
            : base(@"^Seat \d+: (.+?)((?: \([a-z ]+\))*) showed \[([^\]]+)\] and lost", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Bob: doesn't show hand": 1 player
    /// </summary>
    public class ShowdownMuck : Regex
    {
        public ShowdownMuck()
            : base(@"^(.+): doesn't show hand$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Seat 4: Dave mucked [7c 2d]": 1 player, 2 position, 3 cards
    /// </summary>
    public class SummaryMuck : Regex
    {
        public SummaryMuck()
            : base(@"^Seat \d+: (.+?)((?: \([a-z ]+\))*) mucked(?: \[([^\]]+)\])?$", RegexOptions.Compiled)
        {
        }
    }
}
