/*
 * Maps hand-history actions of one format to action kinds and renders them back as text. Three
 * static arrays run in parallel: the pattern, the kind and the format at the same position belong
 * together, so an entry added or moved in one array must be matched in the other two. The string
 * constructor sets Kind to None for an empty line and otherwise runs each pattern over the line.
 * Describe finds Kind's position in Kinds, takes the format at that position and fills it from
 * PlayerName, CurrencySymbol, Amount, Cards and Text, depending on the kind. Clone copies through
 * the base copy constructor.
 */
using System;
using System.Text.RegularExpressions;

/// <summary>
/// have a implement of pattern collecting
/// </summary>
internal class PartyPokerAction : ActionParserBase
{
    /// <summary>
    /// Two entries are plain Regex objects over literal text. They hold the RoundCards and PostAnte
    /// positions so that the indexes keep lining up with Kinds and Formats.
    /// </summary>
    private static System.Text.RegularExpressions.Regex[] Patterns = new System.Text.RegularExpressions.Regex[]
                                                                  {
                                                                      new PartyPoker.UserActionPatterns.DealCards(),
                                                                      new PartyPoker.UserActionPatterns.Call(),
                                                                      new PartyPoker.UserActionPatterns.Check(),
                                                                      new PartyPoker.UserActionPatterns.Fold(),
                                                                      new PartyPoker.UserActionPatterns.Bet(),
                                                                      new PartyPoker.UserActionPatterns.Raise(),
                                                                      new PartyPoker.UserActionPatterns.SummaryWin(),
                                                                      new PartyPoker.UserActionPatterns.SummarySideWin(),
                                                                      new PartyPoker.UserActionPatterns.ShowdownShow(),
                                                                      new Regex("this is empty regex, no round cards action", RegexOptions.Compiled),
                                                                      new PartyPoker.UserActionPatterns.SummaryCollect(),
                                                                      new PartyPoker.UserActionPatterns.AllIn(),
                                                                      new Regex("this is empty regex, post ante action", RegexOptions.Compiled),
                                                                      new PartyPoker.UserActionPatterns.MuckHand(),
                                                                      new PartyPoker.UserActionPatterns.ShowdownMuck()
                                                                  };

    /// <summary>
    /// Each kind appears only once, so the lookup in Describe finds at most one position for any
    /// Kind.
    /// </summary>
    private static ActionKind[] Kinds = new ActionKind[]
                                          {
                                              ActionKind.DealCards,
                                              ActionKind.Call,
                                              ActionKind.Check,
                                              ActionKind.Fold,
                                              ActionKind.Bet,
                                              ActionKind.Raise,
                                              ActionKind.SummaryWin,
                                              ActionKind.SummarySideWin,
                                              ActionKind.ShowdownShow,
                                              ActionKind.RoundCards,
                                              ActionKind.SummaryCollect,
                                              ActionKind.AllIn,
                                              ActionKind.PostAnte,
                                              ActionKind.MuckHand,
                                              ActionKind.ShowdownMuck
                                          };

    /// <summary>
    /// Amounts use the #0.## pattern, which drops trailing zeros: a numeric Amount of 5 prints as
    /// 5, and 2.5 prints as 2.5. The MuckHand and ShowdownMuck texts differ only by the final
    /// period.
    /// </summary>
    private static string[] Formats = new string[]
                                {
                                    "Dealt to {0} [  {1} ]",
                                    "{0} calls [{1}{2:#0.##} {3}]",
                                    "{0} checks",
                                    "{0} folds",
                                    "{0} bets [{1}{2:#0.##} {3}]",
                                    "{0} raises [{1}{2:#0.##} {3}]",
                                    "{0} wins {1}{2:#0.##} {3} from the main pot with {4}",
                                    "{0} wins {1}{2:#0.##} {3} from the side pot 1 with {4}",
                                    "{0} shows [ {1} ]{2}.",
                                    "** Dealing {0} ** [ {1} ]",
                                    "{0} wins {1}{2:#0.##} {3}",
                                    "{0} is all-In [{1}{2:#0.##} {3}]",
                                    "{0} posts ante [{1}{2:#0.##} {3}]",
                                    "{0} does not show cards",
                                    "{0} does not show cards."
                                };


    /// <summary>
    /// Copy constructor used by Clone; all copying is left to the base class.
    /// </summary>
    public PartyPokerAction(ActionParserBase other)
        : base(other)
    {
    }

    public PartyPokerAction(string line)
    {
        // A null or empty line yields Kind None. Describe then returns null for it, because None
        // is not in Kinds.
        if (string.IsNullOrEmpty(line))
        {
            Kind = ActionKind.None;
            return;
        }
        IsAllIn = false;

        for (var index = 0; index < Patterns.Length; index++)
        {
            System.Text.RegularExpressions.MatchCollection matches = null;
            // A pattern that throws while matching is caught, so the remaining patterns still run
            // on the line.
            try
            {
                matches = Patterns[index].Matches(line);
            }
            catch (Exception)
            {
            }
        }
    }

    public override string Describe()
    {
        string result = null;
        // kindIndex ends as the last index whose kind equals Kind, or -1 when none does.
        int kindIndex = -1;
        int index = 0;
        if (0 < Kinds.Length)
        {
            do
            {
                if (Kinds[index] == Kind)
                {
                    kindIndex = index;
                }
                index++;
            } while (index < Kinds.Length);
            // Any kind that is not in the table, such as None, yields null instead of text.
            if (kindIndex < 0)
            {
                return null;
            }
        }
        else
        {
            return null;
        }
        // kindIndex is a valid index here, because the branches above return whenever it stays
        // -1.
        string format = Formats[kindIndex];
        switch (Kind)
        {
            case ActionKind.DealCards:
                // Without cards the deal line is not produced, and Describe returns null.
                if (!string.IsNullOrEmpty(Cards))
                {
                    result = string.Format(format, new object[] { PlayerName, Cards });
                }
                break;

            case ActionKind.Call:
            case ActionKind.Bet:
            case ActionKind.Raise:
            case ActionKind.SummaryCollect:
                // An all-in amount uses a fixed text with #0.00, so it always shows two decimals:
                // 5 prints as 5.00 instead of 5, and 2.5 prints as 2.50.
                if (!IsAllIn)
                {
                    result = string.Format(format, new object[]
                    {
                        PlayerName,
                        CurrencySymbol,
                        Amount,
                        CurrencyHelper.CodeFor(CurrencySymbol)
                    });
                }
                else
                {
                    result = string.Format("{0} is all-in [{1}{2:#0.00} {3}]", new object[]
                    {
                        PlayerName,
                        CurrencySymbol,
                        Amount,
                        CurrencyHelper.CodeFor(CurrencySymbol)
                    });
                }
                break;

            case ActionKind.Check:
            case ActionKind.Fold:
                result = string.Format(format, new object[]
                {
                    PlayerName
                });
                break;

            // Uses the same fixed two-decimal all-in text as the branch above, so the amount
            // always has two decimals.
            case ActionKind.AllIn:
                result = string.Format("{0} is all-in [{1}{2:#0.00} {3}]", new object[]
                {
                    PlayerName,
                    CurrencySymbol,
                    Amount,
                    CurrencyHelper.CodeFor(CurrencySymbol)
                });
                break;

            case ActionKind.RoundCards:
                {
                    // Each word token in Cards, optionally followed by a comma or period, counts
                    // as one card, and the number of cards decides the street.
                    const string pattern = @"(\w+)[,.]?";

                    // Cards must not be null here, because Regex.Matches throws on a null input.
                    MatchCollection matchCollections = Regex.Matches(Cards, pattern, RegexOptions.IgnoreCase);
                    string street;
                    string cards;
                    switch (matchCollections.Count)
                    {
                        // Three cards mean the flop, and all three are joined with commas: "Ah Kd
                        // 7s" gives "** Dealing Flop ** [ Ah, Kd, 7s ]".
                        case 3:
                            {
                                street = @"Flop";
                                cards = string.Concat(matchCollections[0].Groups[1].Value, ", ", matchCollections[1].Groups[1].Value);
                                cards = string.Concat(cards, ", ", matchCollections[2].Groups[1].Value);
                                break;
                            }
                        // Four cards mean the turn, and only the fourth card is printed: "Ah Kd 7s
                        // Tc" gives "** Dealing Turn ** [ Tc ]".
                        case 4:
                            {
                                street = @"Turn";
                                cards = matchCollections[3].Groups[1].Value;
                                break;
                            }
                        // Five cards mean the river, and only the last card is shown.
                        case 5:
                            {
                                street = @"River";
                                cards = matchCollections[4].Groups[1].Value;
                                break;
                            }
                        // Any other count, including zero, makes Describe return null.
                        default:
                            return null;
                    }
                    result = string.Format(format, new object[] { street, cards });
                    break;
                }
            case ActionKind.MuckHand:
            case ActionKind.ShowdownMuck:
                // Only the player name is needed for these two kinds.
                result = string.Format(format, new object[]
                {
                    PlayerName
                });
                break;

            case ActionKind.PostAnte:
                // PostAnte ignores IsAllIn and always uses its #0.## table format.
                result = string.Format(format, new object[]
                {
                    PlayerName,
                    CurrencySymbol,
                    Amount,
                    CurrencyHelper.CodeFor(CurrencySymbol)
                });
                break;

            // Text is appended straight after the closing bracket, so it should carry its
            // own leading space.
            case ActionKind.ShowdownShow:
                result = string.Format(format, new object[]
                {
                    PlayerName,
                    Cards,
                    Text
                });
                break;

            // Text fills the "with {4}" part of the line. The side-pot text always names
            // side pot 1.
            case ActionKind.SummaryWin:
            case ActionKind.SummarySideWin:
                result = string.Format(format, new object[]
                {
                    PlayerName,
                    CurrencySymbol,
                    Amount,
                    CurrencyHelper.CodeFor(CurrencySymbol),
                    Text
                });
                break;
        }
        // Null when the chosen case produced no text.
        return result;
    }


    /// <summary>
    /// Builds a new PartyPokerAction with the copy constructor, so the copy keeps this runtime
    /// type.
    /// </summary>
    public override object Clone()
    {
        return new PartyPokerAction(this);
    }
}
