/*
 * Turns one line of hand-history text into a single action by running it against a fixed table of
 * regex patterns. For each pattern that matches, the constructor records the paired ActionKind and
 * copies the player name, amount, cards, text or all-in flag from numbered capture groups. The
 * pattern and kind tables are parallel static arrays filled once by the static constructor, so
 * entry i of one belongs with entry i of the other. Clone copies through the base copy
 * constructor, and Describe yields an empty string.
 */
using System;
using System.Text.RegularExpressions;
using GGNetwork.UserActionPatterns;

internal class NetworkActionParser : ActionParserBase
{
    /// <summary>
    /// Patterns are tried in array order, and index i pairs with actionKinds[i], so both arrays
    /// must keep the same length and order.
    /// </summary>
    private static Regex[] actionPatterns;
    /// <summary>
    /// Holds the kind assigned when the pattern at the same index matches.
    /// </summary>
    private static ActionKind[] actionKinds;
    /// <summary>
    /// Kind starts as None and Text as empty. A null or empty line leaves them that way and sets no
    /// other field here, and a line that matches no pattern also stays None.
    /// </summary>
    public NetworkActionParser(string line)
    {
        this.Kind = ActionKind.None;
        this.Text = "";
        if (!string.IsNullOrEmpty(line))
        {
            this.IsAllIn = false;
            int index = 0;
            // The loop does not stop at the first match, so if two patterns match the same line,
            // the later one in the table decides Kind. Fields filled by the earlier match stay
            // unless the later case overwrites them.
            while (index < actionPatterns.Length)
            {
                // Only the first match is read in each case below, and group numbers refer to that
                // pattern's own capture groups.
                MatchCollection matchs = actionPatterns[index].Matches(line);
                if ((matchs != null) && (matchs.Count > 0))
                {
                    // Kind is assigned before the switch, so it is set even for a kind whose case
                    // reads no groups.
                    switch (this.Kind = actionKinds[index])
                    {
                        case ActionKind.DealCards:
                            // Every "10" in the captured text becomes "T", so "10h Ks" is stored
                            // as "Th Ks" and each rank is one character.
                            this.Cards = matchs[0].Groups[2].Value.Replace("10", "T");
                            this.PlayerName = matchs[0].Groups[1].Value;
                            break;

                        case ActionKind.Call:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            this.Amount = Module1.ParseAmount(matchs[0].Groups[2].Value);
                            // The check is case-insensitive through ToLower, so "All In" or "ALL
                            // IN" in the trailing group sets IsAllIn. An empty group leaves it
                            // false.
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
                            // Amount is in group 3 and the text between player and amount in group
                            // 2 becomes Text.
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

                        // The order is reversed here: group 1 is the amount and group 2 the player
                        // name.
                        case ActionKind.UncalledBetReturn:
                            this.Amount = Module1.ParseAmount(matchs[0].Groups[1].Value);
                            this.PlayerName = matchs[0].Groups[2].Value;
                            break;

                        case ActionKind.RoundCards:
                        {
                            // Trailing whitespace is trimmed, so the street name is compared without
                            // padding.
                            string street = matchs[0].Groups[1].Value.TrimEnd();
                            this.Text = street;
                            // Flop cards go in one bracket, so group 2 "Ah Kd 10c" gives "[Ah Kd
                            // Tc]". These street checks are case-sensitive.
                            if (street.Contains("FLOP"))
                            {
                                this.Cards = string.Format("[{0}]", matchs[0].Groups[2].Value.Replace("10", "T"));
                            }
                            // Turn and river put groups 2 and 3 in separate brackets, so "Ah Kd
                            // Tc" and "5s" give "[Ah Kd Tc] [5s]".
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

                        case ActionKind.SummaryRake:
                            // The label in group 1 is kept as Text, and the amount comes from
                            // group 2.
                            this.Amount = Module1.ParseAmount(matchs[0].Groups[2].Value);
                            this.Text = matchs[0].Groups[1].Value;
                            break;

                        case ActionKind.SummaryWin:
                            this.PlayerName = matchs[0].Groups[1].Value;
                            // The amount follows the cards here, so it is read from group 3 while
                            // the cards come from group 2.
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
                            // Board cards are stored exactly as captured, without the "10" to "T"
                            // replacement used for the other card fields.
                            this.Cards = matchs[0].Groups[1].Value;
                            break;
                    }
                }
                index++;
            }
        }
    }

    /// <summary>
    /// Copy constructor used by Clone. Which fields it carries over is decided by the base class.
    /// </summary>
    public NetworkActionParser(ActionParserBase other) : base(other)
    {
    }

    /// <summary>
    /// Returns an empty string for every instance.
    /// </summary>
    public override string Describe()
    {
        return "";
    }

    public override object Clone()
    {
        return new NetworkActionParser(this);
    }

    /// <summary>
    /// Runs once before the first instance is built, so both tables are filled before any line is
    /// parsed. The 17 entries line up index by index, so a new pattern needs its kind added at the
    /// same position.
    /// </summary>
    static NetworkActionParser()
    {
        ActionKind[] kindArray = new ActionKind[17];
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
        kindArray[15] = ActionKind.UncalledBetReturn;
        kindArray[16] = ActionKind.BoardCards;
        actionKinds = kindArray;
        Regex[] regexArray = new Regex[17];
        regexArray[0] = new Call();
        regexArray[1] = new Fold();
        regexArray[2] = new Check();
        regexArray[3] = new Raise();
        regexArray[4] = new Bet();
        regexArray[5] = new SummaryFold();
        regexArray[6] = new PostBigBlind();
        regexArray[7] = new PostSmallBlind();
        regexArray[8] = new GGNetwork.UserActionPatterns.DealCards();
        regexArray[9] = new RoundCards();
        regexArray[10] = new ShowdownShow();
        regexArray[11] = new SummaryCollect();
        regexArray[12] = new SummaryWin();
        regexArray[13] = new SummaryLose();
        regexArray[14] = new SummaryMuck();
        regexArray[15] = new UncalledBetReturn();
        regexArray[16] = new BoardCards();
        actionPatterns = regexArray;
    }
}
