/*
 * Parses one line of a hand history into an action kind and the fields that kind uses. Patterns
 * and Kinds run in parallel: the pattern at a position yields the kind at the same position, so
 * both arrays must change together. The string constructor tries every pattern in order and does
 * not stop at the first hit. For each match it sets Kind and copies the capture groups that kind
 * uses into PlayerName, Amount, Cards, Text and IsAllIn. Describe returns null, and Clone copies
 * through the base copy constructor.
 */
using System.Text.RegularExpressions;

/// <summary>
/// Pattern collecting
/// </summary>
internal class TonyBetAction : ActionParserBase
{
    /// <summary>
    /// Order matters here. The constructor does not stop at the first match, so a line that several
    /// patterns match ends up with the kind of the last matching pattern in this list.
    /// </summary>
    private static Regex[] Patterns = new Regex[]
                                             {
                                                 new TonyBet.UserActionPatterns.RoundCards(),
                                                 new TonyBet.UserActionPatterns.PostAnte(),
                                                 new TonyBet.UserActionPatterns.Check(),
                                                 new TonyBet.UserActionPatterns.Fold(),
                                                 new TonyBet.UserActionPatterns.Call(),
                                                 new TonyBet.UserActionPatterns.SummaryFold(),
                                                 new TonyBet.UserActionPatterns.ShowdownCollect(),
                                                 new TonyBet.UserActionPatterns.PostBigBlind(),
                                                 new TonyBet.UserActionPatterns.PostSmallBlind(),
                                                 new TonyBet.UserActionPatterns.BoardCards(),
                                                 new TonyBet.UserActionPatterns.SummaryRake(),
                                                 new TonyBet.UserActionPatterns.Bet(),
                                                 new TonyBet.UserActionPatterns.SummaryCollect(),
                                                 new TonyBet.UserActionPatterns.Raise(),
                                                 new TonyBet.UserActionPatterns.ShowdownShow(),
                                                 new TonyBet.UserActionPatterns.ShowdownMuckHand(),
                                                 new TonyBet.UserActionPatterns.UncalledBetReturn(),
                                                 new TonyBet.UserActionPatterns.SummaryWin(),
                                                 new TonyBet.UserActionPatterns.SummaryLose(),
                                                 new TonyBet.UserActionPatterns.ShowdownMuck(),
                                                 new TonyBet.UserActionPatterns.SummaryMuck()
                                             };

    /// <summary>
    /// ActionKind.MuckHand sits at the position of the ShowdownMuckHand pattern; every other kind
    /// has the same name as its pattern.
    /// </summary>
    private static ActionKind[] Kinds = new ActionKind[]
                                           {
                                               ActionKind.RoundCards,
                                               ActionKind.PostAnte,
                                               ActionKind.Check,
                                               ActionKind.Fold,
                                               ActionKind.Call,
                                               ActionKind.SummaryFold,
                                               ActionKind.ShowdownCollect,
                                               ActionKind.PostBigBlind,
                                               ActionKind.PostSmallBlind,
                                               ActionKind.BoardCards,
                                               ActionKind.SummaryRake,
                                               ActionKind.Bet,
                                               ActionKind.SummaryCollect,
                                               ActionKind.Raise,
                                               ActionKind.ShowdownShow,
                                               ActionKind.MuckHand,
                                               ActionKind.UncalledBetReturn,
                                               ActionKind.SummaryWin,
                                               ActionKind.SummaryLose,
                                               ActionKind.ShowdownMuck,
                                               ActionKind.SummaryMuck
                                           };

    /// <summary>
    /// Copy constructor used by Clone; all copying is left to the base class.
    /// </summary>
    public TonyBetAction(ActionParserBase other)
        : base(other)
    {
    }

    /// <summary>
    /// Parses one history line. A line that no pattern matches leaves Kind as None and CurrencySymbol as
    /// the euro sign.
    /// </summary>
    public TonyBetAction(string line)
    {
        Kind = ActionKind.None;
        CurrencySymbol = "€";

        if (!string.IsNullOrEmpty(line))
        {
            // IsAllIn is reset only when the line is non-empty; the Call, Bet and Raise cases
            // below may set it to true.
            IsAllIn = false;

            // Every pattern is tried. Fields set by an earlier match stay in place unless a later
            // match overwrites them, so a line matched twice can carry values from both matches.
            for (var index = 0; index < Patterns.Length; index++)
            {
                var matches = Patterns[index].Matches(line);
                if (matches != null && matches.Count > 0)
                {
                    ActionKind kind = Kinds[index];
                    Kind = kind;
                    switch (kind)
                    {
                        // Group 1 holds the player and group 2 the amount. A non-empty group 3
                        // marks the action as all-in.
                        case ActionKind.Call:
                        case ActionKind.Bet:
                            {
                                PlayerName = matches[0].Groups[1].Value;
                                Amount = Module1.ParseAmount(matches[0].Groups[2].Value);
                                if (!string.IsNullOrEmpty(matches[0].Groups[3].Value))
                                {
                                    IsAllIn = true;
                                }
                                break;
                            }
                        // These kinds carry only the player name, taken from group 1.
                        case ActionKind.Check:
                        case ActionKind.Fold:
                        case ActionKind.ShowdownMuck:
                        case ActionKind.MuckHand:
                        case ActionKind.SummaryFold:
                            {
                                PlayerName = matches[0].Groups[1].Value;
                                break;
                            }
                        // Blinds and antes read the player from group 1 and the amount from group
                        // 2, and they never set IsAllIn.
                        case ActionKind.PostBigBlind:
                        case ActionKind.PostSmallBlind:
                        case ActionKind.PostAnte:
                            {
                                PlayerName = matches[0].Groups[1].Value;
                                Amount = Module1.ParseAmount(matches[0].Groups[2].Value);
                                break;
                            }
                        // When group 3 is non-empty, group 2 becomes Text and group 3 is the
                        // amount; otherwise group 2 is the amount. A non-empty group 4 marks the
                        // raise as all-in.
                        case ActionKind.Raise:
                            {
                                PlayerName = matches[0].Groups[1].Value;
                                if (!string.IsNullOrEmpty(matches[0].Groups[3].Value))
                                {
                                    Text = matches[0].Groups[2].Value;
                                    Amount = Module1.ParseAmount(matches[0].Groups[3].Value);
                                }
                                else
                                {
                                    Amount = Module1.ParseAmount(matches[0].Groups[2].Value);
                                }
                                if (!string.IsNullOrEmpty(matches[0].Groups[4].Value))
                                {
                                    IsAllIn = true;
                                }
                                break;
                            }
                        // The groups come in reverse order here: the amount is in group 1 and the
                        // player in group 2.
                        case ActionKind.UncalledBetReturn:
                            {
                                Amount = Module1.ParseAmount(matches[0].Groups[1].Value);
                                PlayerName = matches[0].Groups[2].Value;
                                break;
                            }
                        // Group 1 goes to Text, and no player is read. The cards from group 2 and,
                        // when present, group 3 are joined with one space, so "Ah Kd 7s" and "Tc"
                        // become "Ah Kd 7s Tc". An empty group 2 leaves Cards unchanged.
                        case ActionKind.RoundCards:
                            {
                                Text = matches[0].Groups[1].Value;
                                if (!string.IsNullOrEmpty(matches[0].Groups[2].Value))
                                {
                                    Cards = matches[0].Groups[2].Value;
                                    if (!string.IsNullOrEmpty(matches[0].Groups[3].Value))
                                    {
                                        Cards = Cards + " " + matches[0].Groups[3].Value;
                                    }
                                }
                                break;
                            }
                        // Player and amount come from groups 1 and 2.
                        case ActionKind.ShowdownCollect:
                            {
                                PlayerName = matches[0].Groups[1].Value;
                                Amount = Module1.ParseAmount(matches[0].Groups[2].Value);
                                // The optional group 3 replaces Text only when it is
                                // non-empty.
                                if (!string.IsNullOrEmpty(matches[0].Groups[3].Value))
                                {
                                    Text = matches[0].Groups[3].Value;
                                }
                                break;
                            }
                        // Text takes group 3 even when it is empty, unlike ShowdownCollect and
                        // SummaryWin, which keep the old Text in that case.
                        case ActionKind.ShowdownShow:
                            {
                                PlayerName = matches[0].Groups[1].Value;
                                Cards = matches[0].Groups[2].Value;
                                Text = matches[0].Groups[3].Value;
                                break;
                            }
                        // No player name is read here; group 1 goes to Text and group 2 is the
                        // amount.
                        case ActionKind.SummaryRake:
                            {
                                Text = matches[0].Groups[1].Value;
                                Amount = Module1.ParseAmount(matches[0].Groups[2].Value);
                                break;
                            }
                        // Group 2 is not read. The cards come from group 3 and the amount from
                        // group 4, and Text is replaced only by a non-empty group 5.
                        case ActionKind.SummaryWin:
                            {
                                PlayerName = matches[0].Groups[1].Value;
                                if (!string.IsNullOrEmpty(matches[0].Groups[5].Value))
                                {
                                    Text = matches[0].Groups[5].Value;
                                }
                                Cards = matches[0].Groups[3].Value;
                                Amount = Module1.ParseAmount(matches[0].Groups[4].Value);
                                break;
                            }
                        // The player comes from group 1 and the cards from group 3; Amount keeps
                        // whatever value it had.
                        case ActionKind.SummaryLose:
                        case ActionKind.SummaryMuck:
                            {
                                PlayerName = matches[0].Groups[1].Value;
                                Cards = matches[0].Groups[3].Value;
                                break;
                            }
                        // The amount is taken from group 3, and group 2 is skipped.
                        case ActionKind.SummaryCollect:
                            {
                                PlayerName = matches[0].Groups[1].Value;
                                Amount = Module1.ParseAmount(matches[0].Groups[3].Value);
                                break;
                            }
                        // Only the cards are read here, so PlayerName stays as any earlier match
                        // set it.
                        case ActionKind.BoardCards:
                            {
                                Cards = matches[0].Groups[1].Value;
                                break;
                            }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a new TonyBetAction with the copy constructor, so the copy keeps this runtime type.
    /// </summary>
    public override object Clone()
    {
        return new TonyBetAction(this);
    }

    /// <summary>
    /// Returns null for every kind, so no text is produced for these actions.
    /// </summary>
    public override string Describe()
    {
        return null;
    }
}
