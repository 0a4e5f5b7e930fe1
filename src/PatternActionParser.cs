/*
 * Parses one hand-history line into an action by testing it against an ordered table of regex
 * patterns. Each match sets the paired ActionKind and pulls the player, amount, cards, street text
 * or all-in flag out of fixed capture groups. The two static tables are parallel and are built
 * once in the static constructor. This table has 18 entries, including a rake pattern at index 15.
 * Clone goes through the base copy constructor, and Describe returns an empty string.
 */
using System;
using System.Text.RegularExpressions;
using TigerGaming.UserActionPatterns;

internal class PatternActionParser : ActionParserBase
{
    /// <summary>
    /// Matched in index order, and actionKinds at the same index names the resulting kind, so
    /// additions must go into both arrays at one position.
    /// </summary>
    private static Regex[] actionPatterns;
    private static ActionKind[] actionKinds;
    /// <summary>
    /// Defaults are Kind None and empty Text. With a null or empty line, nothing else is assigned
    /// here.
    /// </summary>
    public PatternActionParser(string line)
    {
        this.Kind = ActionKind.None;
        this.Text = "";
        if (!string.IsNullOrEmpty(line))
        {
            this.IsAllIn = false;
            int index = 0;
            // Every pattern is tested even after a hit, so when several match, the last matching
            // index wins Kind. Values an earlier case set persist unless overwritten.
            while (index < actionPatterns.Length)
            {
                MatchCollection matchs = actionPatterns[index].Matches(line);
                if ((matchs != null) && (matchs.Count > 0))
                {
                    // Assigning inside the switch expression records the kind before any group is
                    // read.
                    switch (this.Kind = actionKinds[index])
                    {
                        case ActionKind.DealCards:
                            // Replace works on the whole string, turning each "10" into "T", so
                            // "Qc 10d" becomes "Qc Td".
                            this.Cards = matchs[0].Groups[2].Value.Replace("10", "T");
                            this.PlayerName = matchs[0].Groups[1].Value;
                            break;

                        case ActionKind.Call:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            this.Amount = Module1.ParseAmount(matchs[0].Groups[2].Value);
                            // Because the group is lowered before Contains, any capitalisation of
                            // "all in" sets IsAllIn. Otherwise it keeps the false set above.
                            if (matchs[0].Groups[3].Value.ToLower().Contains("all in"))
                            {
                                this.IsAllIn = true;
                            }
                            break;

                        case ActionKind.Check:
                        case ActionKind.Fold:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            break;

                        case ActionKind.PostBigBlind:
                        case ActionKind.PostSmallBlind:
                        case ActionKind.PostAnte:
                        case ActionKind.PostDeadBlind:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            this.Amount = Module1.ParseAmount(matchs[0].Groups[2].Value);
                            break;

                        case ActionKind.Raise:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            // Group 2 holds the text between the player and the amount and is kept
                            // as Text. The amount is in group 3 here, unlike Call and Bet.
                            this.Amount = Module1.ParseAmount(matchs[0].Groups[3].Value);
                            this.Text = matchs[0].Groups[2].Value;
                            if (matchs[0].Groups[4].Value.ToLower().Contains("all in"))
                            {
                                this.IsAllIn = true;
                            }
                            break;

                        case ActionKind.Bet:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            this.Amount = Module1.ParseAmount(matchs[0].Groups[2].Value);
                            if (matchs[0].Groups[3].Value.ToLower().Contains("all in"))
                            {
                                this.IsAllIn = true;
                            }
                            break;

                        case ActionKind.UncalledBetReturn:
                            // Unlike the other cases, the amount is group 1 and the player is
                            // group 2.
                            this.Amount = Module1.ParseAmount(matchs[0].Groups[1].Value);
                            this.PlayerName = matchs[0].Groups[2].Value;
                            break;

                        case ActionKind.RoundCards:
                        {
                            // Trailing whitespace is trimmed, so the street name is compared without
                            // padding.
                            string street = matchs[0].Groups[1].Value.TrimEnd();
                            this.Text = street;
                            // A flop yields one bracketed set, so group 2 "9s 10h 2c" becomes "[9s
                            // Th 2c]". The comparisons are case-sensitive.
                            if (street.Contains("FLOP"))
                            {
                                this.Cards = string.Format("[{0}]", matchs[0].Groups[2].Value.Replace("10", "T"));
                            }
                            // Text equals the trimmed street here, and a turn or river joins
                            // groups 2 and 3 as "[Js 10d 4h] [Kc]" → "[Js Td 4h] [Kc]".
                            if (this.Text.Contains("TURN") || this.Text.Contains("RIVER"))
                            {
                                this.Cards = string.Format("[{0}] [{1}]", matchs[0].Groups[2].Value.Replace("10", "T"), matchs[0].Groups[3].Value.Replace("10", "T"));
                            }
                            break;
                        }
                        case ActionKind.ShowdownShow:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            this.Cards = matchs[0].Groups[2].Value.Replace("10", "T");
                            break;

                        // Reachable through table index 15. The amount is in group 2, and group 1
                        // is kept as Text.
                        case ActionKind.SummaryRake:
                            this.Amount = Module1.ParseAmount(matchs[0].Groups[2].Value);
                            this.Text = matchs[0].Groups[1].Value;
                            break;

                        case ActionKind.SummaryWin:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            // Winner rows carry the cards in group 2 and the amount after them in
                            // group 3.
                            this.Amount = Module1.ParseAmount(matchs[0].Groups[3].Value);
                            this.Cards = matchs[0].Groups[2].Value.Replace("10", "T");
                            break;

                        case ActionKind.SummaryLose:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            this.Cards = matchs[0].Groups[2].Value.Replace("10", "T");
                            break;

                        case ActionKind.SummaryFold:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            break;

                        case ActionKind.SummaryMuck:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            break;

                        case ActionKind.SummaryCollect:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            this.Amount = Module1.ParseAmount(matchs[0].Groups[2].Value);
                            break;

                        case ActionKind.BoardCards:
                            // Board cards get the same "10" to "T" rewrite as every other card
                            // field in this parser.
                            this.Cards = matchs[0].Groups[1].Value.Replace("10", "T");
                            break;
                    }
                }
                index++;
            }
        }
    }

    /// <summary>
    /// Used by Clone. The base copy constructor determines which fields are copied.
    /// </summary>
    public PatternActionParser(ActionParserBase other) : base(other)
    {
    }

    /// <summary>
    /// Always an empty string.
    /// </summary>
    public override string Describe()
    {
        return "";
    }

    public override object Clone()
    {
        // Returns a new instance built from this one through the copy constructor.
        return new PatternActionParser(this);
    }

    /// <summary>
    /// Executes once per process before first use, so the constructor can index both arrays safely.
    /// Their 18 entries must stay aligned by index.
    /// </summary>
    static PatternActionParser()
    {
        ActionKind[] kindArray = new ActionKind[18];
        kindArray[0] = ActionKind.Call;
        kindArray[1] = ActionKind.Fold;
        kindArray[2] = ActionKind.Check;
        kindArray[3] = ActionKind.Raise;
        kindArray[4] = ActionKind.Bet;
        kindArray[5] = ActionKind.SummaryFold;
        kindArray[6] = ActionKind.PostBigBlind;
        kindArray[7] = ActionKind.PostSmallBlind;
        kindArray[8] = ActionKind.DealCards;
        kindArray[9] = ActionKind.RoundCards;
        kindArray[10] = ActionKind.ShowdownShow;
        kindArray[11] = ActionKind.SummaryCollect;
        kindArray[12] = ActionKind.SummaryWin;
        kindArray[13] = ActionKind.SummaryLose;
        kindArray[14] = ActionKind.SummaryMuck;
        kindArray[15] = ActionKind.SummaryRake;
        kindArray[16] = ActionKind.UncalledBetReturn;
        kindArray[17] = ActionKind.BoardCards;
        actionKinds = kindArray;
        Regex[] regexArray = new Regex[18];
        regexArray[0] = new Call();
        regexArray[1] = new Fold();
        regexArray[2] = new Check();
        regexArray[3] = new Raise();
        regexArray[4] = new Bet();
        regexArray[5] = new SummaryFold();
        regexArray[6] = new PostBigBlind();
        regexArray[7] = new PostSmallBlind();
        regexArray[8] = new TigerGaming.UserActionPatterns.DealCards();
        regexArray[9] = new RoundCards();
        regexArray[10] = new ShowdownShow();
        regexArray[11] = new SummaryCollect();
        regexArray[12] = new SummaryWin();
        regexArray[13] = new SummaryLose();
        regexArray[14] = new SummaryMuck();
        regexArray[15] = new SummaryRake();
        regexArray[16] = new UncalledBetReturn();
        regexArray[17] = new BoardCards();
        actionPatterns = regexArray;
    }
}
