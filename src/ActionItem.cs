using System;

/// <summary>
/// An action as the PokerStars exporter writes it: Describe gives its line in the PokerStars text
/// format, or null for a kind that has no line of its own there (blinds and antes, which the
/// exporter writes itself, the board, section markers and unparsed lines).
/// </summary>
internal class ActionItem : ActionParserBase
{
    public ActionItem()
    {
    }

    public ActionItem(string line)
    {
    }

    public ActionItem(ActionParserBase other)
        : base(other)
    {
    }

    public override string Describe()
    {
        string amount = string.Format("{0}{1:#0.##}", CurrencySymbol, Amount);
        string allIn = IsAllIn ? " and is all-in" : "";
        switch (Kind)
        {
            case ActionKind.Dealt:
                return string.Format("Dealt to {0} [{1}]", PlayerName, Cards);
            case ActionKind.Call:
                return string.Format("{0}: calls {1}{2}", PlayerName, amount, allIn);
            case ActionKind.Bet:
                return string.Format("{0}: bets {1}{2}", PlayerName, amount, allIn);
            case ActionKind.Raise:
                return string.Format("{0}: raises {1} to {2}{3}", PlayerName, Text, amount, allIn);
            case ActionKind.Check:
                return PlayerName + ": checks";
            case ActionKind.Fold:
                return PlayerName + ": folds";
            case ActionKind.StreetCards:
                return string.Format("*** {0} *** {1}", Text.Trim().ToUpper(), Cards);
            case ActionKind.UncalledBetReturned:
                return string.Format("Uncalled bet ({0}) returned to {1}", amount, PlayerName);
            case ActionKind.Shows:
                return string.Format("{0}: shows [{1}]{2}", PlayerName, Cards, string.IsNullOrEmpty(Text) ? "" : " (" + Text + ")");
            case ActionKind.Mucks:
            case ActionKind.MuckHand:
                return PlayerName + ": mucks hand";
            case ActionKind.Collected:
                return string.Format("{0} collected {1} from{2} pot", PlayerName, amount, Text);
            case ActionKind.TotalPot:
                {
                    // The pot text carries its currency sign, except where the room wrote the bare number.
                    string pot = (Text ?? "").StartsWith(CurrencySymbol ?? "") ? Text : CurrencySymbol + Text;
                    return string.Format("Total pot {0} | Rake {1}", pot, amount);
                }
        }
        if (Kind >= ActionKind.SummaryShowedAndWon && Kind <= ActionKind.SummaryCollected)
        {
            // The summary text is "Seat n", the position and the description, separated by tabs.
            string[] parts = (Text ?? "").Split('\t');
            string seat = parts[0];
            string position = parts.Length > 1 ? parts[1] : "";
            string description = parts.Length > 2 ? parts[2].Trim() : "";
            string line = string.Format("{0}: {1}{2}", seat, PlayerName, position);
            switch (Kind)
            {
                case ActionKind.SummaryShowedAndWon:
                    line += string.Format(" showed [{0}] and won ({1})", Cards, amount);
                    return description.Length > 0 ? line + " with " + description : line;
                case ActionKind.SummaryShowedAndLost:
                    line += string.Format(" showed [{0}] and lost", Cards);
                    return description.Length > 0 ? line + " with " + description : line;
                case ActionKind.SummaryFolded:
                    return line + " folded " + description;
                case ActionKind.SummaryMucked:
                    return string.IsNullOrEmpty(Cards) ? line + " mucked" : string.Format("{0} mucked [{1}]", line, Cards);
                default:
                    return string.Format("{0} collected ({1})", line, amount);
            }
        }
        return null;
    }

    public override object Clone()
    {
        return new ActionItem(this);
    }
}
