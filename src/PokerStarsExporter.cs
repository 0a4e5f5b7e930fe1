/*
 * Turns parsed hands into PokerStars-style hand history text, held as an ArrayList of lines for
 * each hand. ConvertHands walks a list, passes each non-null item whose exact type is HandData to
 * ConvertHand, and joins the returned lines into one list. A hand that throws is logged and
 * skipped. ConvertHand writes the header (cash or tournament), the table and seat lines, antes and
 * blinds, then the lines for each street, the showdown and the summary, adding the board after the
 * total pot line. It sets the thread culture to en-US while it runs and restores the old culture
 * when it leaves; the failures it checks for are logged through one shared NLog logger and give a
 * null result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NLog;

public class PokerStarsExporter : HandHistoryConverter
{

    /// <summary>
    /// Static, so every instance writes to the same "Converting.StarsExporter" logger.
    /// </summary>
    private static NLog.Logger logger = NLog.LogManager.GetLogger("Converting.StarsExporter");
    public override ArrayList ConvertHands(List<HandData> hands)
    {
        int index;
        ArrayList result;
        if (hands == null)
        {
            logger.Error("Input list is null, cannot convert to PokerStars");
            return null;
        }
        result = new ArrayList();
        index = 0;
        while (index < hands.Count)
        {
            // The exact type test skips null entries and also skips instances of any subclass of
            // HandData.
            if ((hands[index] != null ? hands[index].GetType() : null) == typeof(HandData))
            {
                try
                {
                    // If ConvertHand returns null, ArrayList.AddRange(null) throws
                    // ArgumentNullException; the catch logs it, so that hand adds no lines and the
                    // loop goes on.
                    result.AddRange(ConvertHand(hands[index]));
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "Error converting hand {0} to PokerStars", hands[index]);
                }
            }
            index++;
        }
        return result;
    }
    public override ArrayList ConvertHand(HandData source)
    {
        HandData hand;
        string board = null;
        if (source == null)
        {
            logger.Error("Hand is null, cannot convert to PokerStars");
            return null;
        }
        // The thread culture is switched to en-US so that numbers use a dot as decimal separator
        // and dates format consistently. The finally block restores the saved culture on every
        // return after this point, and when an exception is thrown.
        System.Globalization.CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
        try
        {
        // Every later step reads this PokerStars-kind HandData built from source; only the game id
        // below is taken from source directly.
        hand = new HandData(source, ExporterKind.PokerStars);
        var outstr = new System.Collections.ArrayList();
        // The two leading newlines keep hands apart when ConvertHands joins their line lists.
        outstr.Add(System.Environment.NewLine + System.Environment.NewLine);
        string gameId;
        // When _Deleted is set, the id is printed as-is; otherwise it is padded with zeros to at
        // least eleven digits, so an id of 42 becomes "00000000042".
        if (_Deleted)
        {
            gameId = string.Format("{0}", source.HandId);
        }
        else
        {
            gameId = string.Format("{0:#00000000000}", source.HandId);
        }
        if (!hand.IsTournament)
        {
            // The blinds use "#0.##", which prints up to two decimals and drops trailing zeros:
            // symbol "$", blinds 0.5 and 1, code "USD" give "($0.5/$1 USD)". The slashes and
            // colons in the date are escaped, so they stay literal whatever the date separators
            // are.
            outstr.Add(string.Format("PokerStars Game #{0}: {1} {2} ({3}{4:#0.##}/{3}{5:#0.##} {6}) - {7:yyyy\\/MM\\/dd HH\\:mm\\:ss} ET", gameId, hand.GameType, hand.LimitType, hand.CurrencySymbol, hand.SmallBlind, hand.BigBlind, hand.CurrencyCode, hand.PlayedAt));
        }
        else
        {
            ActionDetails tournament;
            tournament = hand.Metadata;
            if (tournament != null)
            {
                string buyIn;
                string tableText;
                string level;
                string currency;
                string levelPrefix;
                // Hands from the TonyBet source always use the euro sign, whatever currency symbol
                // the hand carries.
                if (hand.Source == ExporterKind.TonyBet)
                {
                    currency = "€";
                }
                else
                {
                    currency = hand.CurrencySymbol;
                }
                level = "";
                levelPrefix = "";
                tableText = "";
                if (tournament.IsFreeroll)
                {
                    buyIn = "Freeroll ";
                }
                else
                {
                    // Produces text like "€10+€1 EUR": the buy-in, then the fee, each prefixed with
                    // the currency symbol, then the code returned by CurrencyHelper.
                    buyIn = string.Format("{2}{0}+{2}{1} {3}", tournament.BuyIn, hand.Metadata.Fee, currency, CurrencyHelper.CodeFor(currency));
                }
                var tableNumber = hand.Metadata.TableNumber;
                // A table number of zero or less leaves tableText empty, and the "Table #n, "
                // prefix is left out of the header.
                if (tableNumber > 0)
                {
                    tableText = string.Format("Table #{0}, ", tableNumber);
                }

                level = BuyInFormatter.Format(hand.Metadata.Level);
                // levelPrefix is always empty here, so {6} adds nothing, and the blinds have no
                // currency symbol or number format. Because {4} sits right before "Limit", the
                // LimitType text runs straight into that word.
                outstr.Add(string.Format("PokerStars Game #{0}: Tournament #{1}, {10}{2} {3} {4}Limit - Level {5} ({6}{7}/{8}) - {9:yyyy\\/MM\\/dd HH\\:mm\\:ss} ET", gameId, hand.Metadata.TournamentId, buyIn, hand.GameType, hand.LimitType, level, levelPrefix, hand.SmallBlind, hand.BigBlind, hand.PlayedAt, tableText));
            }
            else
            {
                logger.Error("Hand {0} is tournament type, but tournament data is null, cannot convert to PokerStars", hand.HandId);
                // This return is inside the try block, so the finally block still restores the
                // culture.
                return null;
            }
        }
        outstr.Add(string.Format("Table '{0}' {1}-max Seat #{2} is the button", hand.Description, hand.TableSize, hand.ButtonSeat));
        // All remaining output needs at least one seat; with null or empty seats, control falls
        // through to the error log and null return at the end of the method.
        if (hand.Seats != null && hand.Seats.Count != 0)
        {
            int seatIndex;
            // bigBlindAmount ends up as the largest PostedAmount of any seat, and never less than
            // 0. It is used only by the blind fallback below.
            double bigBlindAmount = 0;
            bool antePosted;
            foreach (Seat seat in hand.Seats)
            {
                outstr.Add(string.Format("Seat {0}: {1} ({2}{3:#0.##} in chips) ", seat.Number, seat.Name, seat.CurrencySymbol, seat.Chips));
                if (bigBlindAmount < seat.PostedAmount)
                    bigBlindAmount = seat.PostedAmount;
            }

            antePosted = false;
            string symbol;
            symbol = hand.CurrencySymbol;
            // In tournament hands, antes and blinds are printed without a currency symbol.
            if (hand.IsTournament)
                symbol = "";
            if (hand.PreflopActions != null)
            {
                foreach (ActionParserBase action in hand.PreflopActions)
                {
                    if (action.Kind == ActionKind.Ante)
                    {
                        outstr.Add(string.Format("{0}: posts the ante {1}{2:#0.##}", action.PlayerName, symbol, action.Amount));
                        antePosted = true;
                    }
                }
            }

            // Fallback for hands that report an ante but have no Ante action: each summary action
            // whose player name is found among the seats gets an ante line for hand.AnteAmount. A
            // player named in several summary actions gets several lines. Amounts of 0.001 or less
            // count as no ante.
            if (hand.HasAnte && hand.AnteAmount > 0.001 && antePosted == false)
            {
                if (hand.SummaryActions != null)
                {
                    foreach (ActionParserBase action in hand.SummaryActions)
                    {
                        seatIndex = hand.Seats.IndexOf(action.PlayerName);
                        if (seatIndex > -1)
                        {
                            Seat seat = (Seat)hand.Seats[seatIndex];
                            outstr.Add(string.Format("{0}: posts the ante {1}{2:#0.##}", seat.Name, symbol, hand.AnteAmount));
                        }
                    }
                }
            }

            bool blindsPosted = false;
            if (hand.PreflopActions != null)
            {
                // Blind lines come out in the order the blind actions appear in the preflop list;
                // every other action kind is ignored by this loop.
                for (int i = 0; i < hand.PreflopActions.Count; i++)
                {
                    var blind = (ActionParserBase)hand.PreflopActions[i];
                    switch (blind.Kind)
                    {
                        case ActionKind.BigBlind:
                            {
                                outstr.Add(string.Format("{0}: posts big blind {1}{2:#0.##}", blind.PlayerName, symbol, blind.Amount));
                                blindsPosted = true;
                                break;
                            }

                        case ActionKind.SmallBlind:
                            {
                                outstr.Add(string.Format("{0}: posts small blind {1}{2:#0.##}", blind.PlayerName, symbol, blind.Amount));
                                blindsPosted = true;
                                break;
                            }

                        case ActionKind.SmallAndBigBlind:
                            {
                                outstr.Add(string.Format("{0}: posts small & big blinds {1}{2:#0.##}", blind.PlayerName, symbol, blind.Amount));
                                blindsPosted = true;
                                break;
                            }
                    }
                }
            }

            // When no blind actions were found, blinds are inferred from what each seat posted. A
            // seat is counted only if its amount rounds to at least 0.01. A seat that posted the
            // largest amount, within rounding, is called the big blind and every other seat the
            // small blind. With posts of 0.5 and 1, bigBlindAmount is 1: the 1 seat gives a
            // difference of 0 (big blind) and the 0.5 seat gives 0.5 (small blind). If two seats
            // both posted 1, both are listed as big blind.
            if (blindsPosted == false)
            {
                foreach (Seat seat in hand.Seats)
                {
                    if (Math.Abs(Math.Round(seat.PostedAmount, 2)) > 0.0099)
                    {
                        if (Math.Abs(Math.Round(bigBlindAmount - (double)seat.PostedAmount, 2)) < 0.009)
                        {
                            outstr.Add(string.Format("{0}: posts big blind {1}{2:#0.##}", seat.Name, symbol, seat.PostedAmount));
                        }
                        else
                        {
                            outstr.Add(string.Format("{0}: posts small blind {1}{2:#0.##}", seat.Name, symbol, seat.PostedAmount));
                        }
                    }
                }
            }

            // Of all the headers, this method writes only the hole cards, showdown and summary
            // ones itself. Each action's text comes from ActionItem.Describe, and an empty or null
            // result is dropped.
            outstr.Add("*** HOLE CARDS ***");
            if (hand.PreflopActions != null)
            {
                foreach (ActionParserBase action in hand.PreflopActions)
                {
                    var line = new ActionItem(action).Describe();
                    if (!string.IsNullOrEmpty(line))
                        outstr.Add(line);
                }
            }

            if (hand.FlopActions != null)
            {
                foreach (ActionParserBase action in hand.FlopActions)
                {
                    var line = new ActionItem(action).Describe();
                    if (!string.IsNullOrEmpty(line))
                        outstr.Add(line);
                }
            }

            if (hand.TurnActions != null)
            {
                foreach (ActionParserBase action in hand.TurnActions)
                {
                    var line = new ActionItem(action).Describe();
                    if (!string.IsNullOrEmpty(line))
                        outstr.Add(line);
                }
            }

            if (hand.RiverActions != null)
            {
                foreach (ActionParserBase action in hand.RiverActions)
                {
                    var line = new ActionItem(action).Describe();
                    if (!string.IsNullOrEmpty(line))
                        outstr.Add(line);
                }
            }
            // The showdown header is written whenever the list exists, even if it is empty.
            if (hand.ShowdownActions != null)
            {
                outstr.Add("*** SHOW DOWN ***");
                foreach (ActionParserBase showdownAction in hand.ShowdownActions)
                {
                    var line = new ActionItem(showdownAction).Describe();
                    if (!string.IsNullOrEmpty(line))
                        outstr.Add(line);
                }
            }
            if (hand.SummaryActions != null)
            {
                outstr.Add("*** SUMMARY ***");
                foreach (ActionParserBase summaryAction in hand.SummaryActions)
                {
                    var item = new ActionItem(summaryAction);
                    var line = item.Describe();
                    if (!string.IsNullOrEmpty(line))
                    {
                        outstr.Add(line);
                        // The board line is added after each summary line whose kind is TotalPot.
                        // Its cards come from the Board entry of the latest street whose action
                        // list is not null: river, then turn, then flop.
                        if (item.Kind == ActionKind.TotalPot)
                        {
                            // "\w\w" picks out pairs of word characters from left to right, with
                            // no overlap, so both "AhKd7c" and "Ah Kd 7c" become "[Ah Kd 7c]". If
                            // nothing matches, the result is "[]".
                            var cardPattern = new Regex("\\w\\w");
                            if (hand.RiverActions != null)
                            {
                                int boardIndex = hand.RiverActions.IndexOf((int)ActionKind.Board);
                                // A river list without a Board entry sets board to "", so no Board
                                // line is written. When the turn or flop list lacks one, the line
                                // is "Board []" instead.
                                if (boardIndex <= -1)
                                {
                                    board = "";
                                }
                                else
                                {
                                    MatchCollection matches = cardPattern.Matches(((ActionParserBase)hand.RiverActions[boardIndex]).Cards);
                                    if (matches != null)
                                    {
                                        board = "[";
                                        for (int i = 0; i < matches.Count; i++)
                                            board += matches[i].Groups[0].Value + " ";
                                        // TrimEnd strips trailing whitespace, which removes the
                                        // space after the last card.
                                        board = board.TrimEnd();
                                        board += "]";
                                    }
                                }
                            }
                            else
                            {
                                // This branch runs only when the river list is null; the turn list
                                // is used if it exists, otherwise the flop list.
                                int boardIndex;
                                if (hand.TurnActions != null)
                                {
                                    boardIndex = hand.TurnActions.IndexOf((int)ActionKind.Board);
                                    if (boardIndex <= -1)
                                    {
                                        board = "[]";
                                    }
                                    else
                                    {
                                        MatchCollection matches = cardPattern.Matches(((ActionParserBase)hand.TurnActions[boardIndex]).Cards);
                                        if (matches != null)
                                        {
                                            board = "[";
                                            for (int i = 0; i < matches.Count; i++)
                                                board += matches[i].Groups[0].Value + " ";
                                            board = board.TrimEnd();
                                            board += "]";
                                        }
                                    }
                                }
                                else if (hand.FlopActions != null)
                                {
                                    boardIndex = hand.FlopActions.IndexOf((int)ActionKind.Board);
                                    if (boardIndex <= -1)
                                    {
                                        board = "[]";
                                    }
                                    else
                                    {
                                        MatchCollection matches = cardPattern.Matches(((ActionParserBase)hand.FlopActions[boardIndex]).Cards);
                                        if (matches != null)
                                        {
                                            board = "[";
                                            for (int i = 0; i < matches.Count; i++)
                                                board += matches[i].Groups[0].Value + " ";
                                            board = board.TrimEnd();
                                            board += "]";
                                        }
                                    }
                                }
                                else
                                {
                                    // No street list exists, so the line reads "Board []".
                                    board = "[]";
                                }
                            }

                            if (!string.IsNullOrEmpty(board))
                                outstr.Add("Board " + board);
                        }
                    }
                }
            }

            return outstr;
        }
        // Reached only when seats are null or empty.
        logger.Error("Hand {0} - user seats are null or empty, cannot convert to PokerStars", hand.HandId);
        return null;
        }
        finally
        {
            // Puts back the culture saved before the switch, whether the method returns normally,
            // returns null early or throws.
            System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
        }
    }
}
