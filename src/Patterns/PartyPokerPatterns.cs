using System.Text.RegularExpressions;

// The action lines of the generic text format, one pattern a line kind.
namespace PartyPoker.UserActionPatterns
{
    /// <summary>
    /// "Dealt to Alice [  Ah Kd ]"
    /// </summary>
    public class DealCards : Regex
    {
        public DealCards()
            : base(@"^Dealt to .+ \[ +[^\]]+ \]$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice calls [$0.25 USD]"
    /// </summary>
    public class Call : Regex
    {
        public Call()
            : base(@"^.+ calls \[[€$£]?[\d.,]+ [A-Z]{3}\]$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice checks"
    /// </summary>
    public class Check : Regex
    {
        public Check()
            : base(@"^.+ checks$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice folds"
    /// </summary>
    public class Fold : Regex
    {
        public Fold()
            : base(@"^.+ folds$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice bets [$0.40 USD]"
    /// </summary>
    public class Bet : Regex
    {
        public Bet()
            : base(@"^.+ bets \[[€$£]?[\d.,]+ [A-Z]{3}\]$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice raises [$0.30 USD]"
    /// </summary>
    public class Raise : Regex
    {
        public Raise()
            : base(@"^.+ raises \[[€$£]?[\d.,]+ [A-Z]{3}\]$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice wins $3.25 USD from the main pot with a pair of Aces"
    /// </summary>
    public class SummaryWin : Regex
    {
        public SummaryWin()
            : base(@"^.+ wins [€$£]?[\d.,]+ [A-Z]{3} from the main pot", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice wins $1.25 USD from the side pot 1 with a pair of Aces"
    /// </summary>
    public class SummarySideWin : Regex
    {
        public SummarySideWin()
            : base(@"^.+ wins [€$£]?[\d.,]+ [A-Z]{3} from the side pot", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice shows [ Ac, Jd ] a pair of Aces."
    /// </summary>
    public class ShowdownShow : Regex
    {
        public ShowdownShow()
            : base(@"^.+ shows \[ [^\]]+ \]", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice wins $0.25 USD"
    /// </summary>
    public class SummaryCollect : Regex
    {
        public SummaryCollect()
            : base(@"^.+ wins [€$£]?[\d.,]+ [A-Z]{3}$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice is all-In [$5.00 USD]"
    /// </summary>
    public class AllIn : Regex
    {
        public AllIn()
            : base(@"^.+ is all-[Ii]n \[[€$£]?[\d.,]+ [A-Z]{3}\]$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice does not show cards"
    /// </summary>
    public class MuckHand : Regex
    {
        public MuckHand()
            : base(@"^.+ does not show cards$", RegexOptions.Compiled)
        {
        }
    }

    /// <summary>
    /// "Alice does not show cards."
    /// </summary>
    public class ShowdownMuck : Regex
    {
        public ShowdownMuck()
            : base(@"^.+ does not show cards\.$", RegexOptions.Compiled)
        {
        }
    }
}
