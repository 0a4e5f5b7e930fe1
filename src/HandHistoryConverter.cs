/*
 * Turns parsed hands into plain-text hand-history lines, one string per ArrayList entry.
 * ConvertHands loops over a list and joins what ConvertHand returns for each hand. ConvertHand
 * wraps the hand in a new HandData built for ExporterKind.PartyPoker and switches the thread
 * culture to en-US. It then writes the header through WriteHeader and each street through
 * WriteStreet, in preflop, flop, turn, river, showdown and summary order. A street with no actions
 * ends the hand early with the summary. The inherited _Deleted flag is the only state, and it only
 * changes how the game number is printed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;

/// <summary>
/// Base class for all converters
/// </summary>
public abstract class HandHistoryConverter
{
    private bool deleted;

    /// <summary>
    /// Converts a list of hands
    /// </summary>
    /// <param name="hands">objects which hold hand history specific data</param>
    /// <returns>returns an ArrayList of converted texts</returns>
    public abstract ArrayList ConvertHands(List<HandData> hands);

    /// <summary>
    /// Converts a single hand
    /// </summary>
    /// <param name="hand">object which holds hand history specific data</param>
    /// <returns>returns an ArrayList of converted texts</returns>
    public abstract ArrayList ConvertHand(HandData hand);

    /// <summary>
    /// When true, WriteHeader prints the hand id as plain digits instead of padding it with zeros
    /// to eleven places.
    /// </summary>
    public bool _Deleted
    {
        get
        {
            return deleted;
        }

        set
        {
            deleted = value;
        }
    }

    /// <summary>
    /// Constructor. sets _deleted to False
    /// </summary>
    public HandHistoryConverter()
    {
        deleted = false;
    }
}

/// <summary>
/// Converter writing hands as text hand histories
/// </summary>
public class GenericExporter : HandHistoryConverter
{
    /// <summary>
    /// Writes the game header, the seats, the antes and the blinds
    /// </summary>
    /// <param name="hand"></param>
    /// <returns></returns>
    private ArrayList WriteHeader(HandData hand)
    {
        // A null hand yields null, not an empty list.
        if (hand == null)
        {
            return null;
        }
        ArrayList converted = new ArrayList();
        Seat anteSeat;
        Seat blindSeat;
        int iAnte, iSeat, iBlind;
        string szGameNumber, szBlindType;

        if (_Deleted)
        {
            szGameNumber = string.Format("{0}", hand.HandId);
        }
        else
        {
            // The custom format pads to at least eleven digits, so id 12345 prints as 00000012345;
            // longer ids print in full.
            szGameNumber = string.Format("{0:#00000000000}", hand.HandId);
        }

        converted.Add(string.Format("Game #{0} starts.", szGameNumber));
        converted.Add("");
        converted.Add(string.Format("#Game No : {0} ", szGameNumber));
        converted.Add(string.Format("***** Hand History for Game {0} *****", szGameNumber));

        string szCurrency = "$";
        Seat seat;
        float fBigBlind;
        string szCurrencyCode, szStakes;

        // The en-US culture is passed explicitly, so weekday and month names come out in English
        // whatever the thread culture is.
        string szDatetime = hand.PlayedAt.ToString("dddd, MMMM d, HH\\:mm\\:ss yyyy", CultureInfo.CreateSpecificCulture("en-US"));
        if (!string.IsNullOrEmpty(hand.CurrencySymbol))
        {
            szCurrency = hand.CurrencySymbol;
        }

        // An explicit currency code wins. Otherwise CurrencyHelper.CodeFor looks the code up from
        // the symbol, and the symbol itself defaults to "$".
        if (!string.IsNullOrEmpty(hand.CurrencyCode))
        {
            szCurrencyCode = hand.CurrencyCode;
        }
        else
        {
            szCurrencyCode = CurrencyHelper.CodeFor(szCurrency);
        }

        // Shortens long limit names and writes the result back onto the hand object: "No Limit"
        // becomes NL, "Pot Limit" becomes PL, and "Fixed Limit" or a bare "Limit" becomes FL. Once
        // a value is rewritten it no longer contains the other keywords, so the later checks leave
        // it alone. Values without "Limit" pass through unchanged.
        if (hand.LimitType.Contains("Limit"))
        {
            if (hand.LimitType.Contains("No"))
            {
                hand.LimitType = "NL";
            }
            if (hand.LimitType.Contains("Pot"))
            {
                hand.LimitType = "PL";
            }
            if (hand.LimitType.Contains("Fixed"))
            {
                hand.LimitType = "FL";
            }
            if (hand.LimitType.Equals("Limit"))
            {
                hand.LimitType = "FL";
            }
        }

        // NL and PL games show a single stake, the big blind times 100, so BigBlind 0.25 with
        // symbol $ and code USD prints "$25.00 USD". All other games show both blinds, as in
        // "$0.10/$0.25 USD".
        if (hand.LimitType.Contains("NL") || hand.LimitType.Contains("PL"))
        {
            szStakes = string.Format("{0}{1:#0.00} {2}", szCurrency, (float)(hand.BigBlind * 100.0), szCurrencyCode);
        }
        else
        {
            szStakes = string.Format("{0}{1:#0.00}/{0}{2:#0.00} {3}", szCurrency, hand.SmallBlind, hand.BigBlind, szCurrencyCode);
        }
        converted.Add(string.Format("{0} {1} {2} - {3}", szStakes, hand.LimitType, hand.GameType, szDatetime));
        converted.Add(string.Format("Table {0} (Real Money)", hand.Description));

        // Write button seat and number of players
        converted.Add(string.Format("Seat {0:0} is the button", hand.ButtonSeat));
        // The # format prints nothing for zero, so an unset player count or table size leaves that
        // side of the slash empty.
        converted.Add(string.Format("Total number of players : {0:#}/{1:#}", hand.PlayerCount, hand.TableSize));

        // The seat loop does two jobs. It writes each seat line, and it tracks the largest posted
        // amount, compared at two decimals, which the blind loop below uses as the big blind.
        // Posts of 0.05, 0.10 and 0 leave fBigBlind at 0.10. The count check before each do-while
        // keeps an empty seat list from being indexed.
        fBigBlind = 0;
        iSeat = 0;
        if (0 < hand.Seats.Count)
        {
            do
            {
                seat = (Seat)hand.Seats[iSeat];
                if (Math.Round((double)seat.PostedAmount, 2) != 0 && Math.Round((double)fBigBlind, 2) < Math.Round((double)seat.PostedAmount, 2))
                {
                    fBigBlind = seat.PostedAmount;
                }
                // #0.## drops trailing zeros, so 1.50 chips print as 1.5 and 2 prints as 2.
                converted.Add(string.Format("Seat {0:#}: {1} ( {2}{3:#0.##} {4} )", seat.Number, seat.Name, seat.CurrencySymbol, seat.Chips, seat.CurrencyCode));
                iSeat = iSeat + 1;
            }
            while (iSeat < hand.Seats.Count);
        }

        // Write all the anties
        if (hand.HasAnte)
        {
            // Every seat gets an ante line with the hand-wide AnteAmount, whether or not that seat
            // posted anything.
            iAnte = 0;
            if (0 < hand.Seats.Count)
            {
                do
                {
                    anteSeat = (Seat)hand.Seats[iAnte];

                    converted.Add(string.Format("{0} posts ante [{1}{2:#0.##} {3}].", anteSeat.Name, anteSeat.CurrencySymbol, hand.AnteAmount, anteSeat.CurrencyCode));
                    iAnte = iAnte + 1;
                }
                while (iAnte < hand.Seats.Count);
            }
        }

        // Only seats with a positive post, rounded to two decimals, get a blind line. A post equal
        // to the largest one is called big and any other is called small. Two seats posting 0.10
        // are both big, and a 0.05 post beside them is small.
        iBlind = 0;
        if (0 < hand.Seats.Count)
        {
            do
            {
                blindSeat = (Seat)hand.Seats[iBlind];
                if (Math.Round((double)blindSeat.PostedAmount, 2) > 0)
                {
                    if (Math.Round((double)blindSeat.PostedAmount, 2) == Math.Round((double)fBigBlind, 2))
                    {
                        szBlindType = "big";
                    }
                    else
                    {
                        szBlindType = "small";
                    }
                    converted.Add(string.Format("{0} posts {1} blind [{2}{3:#0.##} {4}].", blindSeat.Name, szBlindType, blindSeat.CurrencySymbol, blindSeat.PostedAmount, blindSeat.CurrencyCode));
                }
                iBlind = iBlind + 1;
            }
            while (iBlind < hand.Seats.Count);
        }
        return converted;
    }

    /// <summary>
    /// Formats one street by wrapping each ActionParserBase in a PartyPokerAction and taking
    /// Describe(); blank descriptions are dropped. Streets ordered before Preflop give an empty
    /// list. Showdown lists every action, and any other street after River gives nothing. Flop,
    /// turn and river start with the board line, and preflop starts with a fixed dealing line;
    /// every action that is not DealBoard follows in order.
    /// </summary>
    private ArrayList WriteStreet(ArrayList actions, Street street)
    {
        int iBoard;
        ArrayList lines;
        PartyPokerAction action = null;

        lines = new ArrayList();
        if (street >= Street.Preflop)
        {
            int iAction, iShowdown;
            string szLine, szBoard;
            if (street > Street.River)
            {
                if (street == Street.Showdown)
                {
                    iShowdown = 0;
                    if (0 < actions.Count)
                    {
                        do
                        {
                            string szShowdown = new PartyPokerAction((ActionParserBase)actions[iShowdown]).Describe();
                            if (!string.IsNullOrEmpty(szShowdown))
                            {
                                lines.Add(szShowdown);
                            }
                            iShowdown = iShowdown + 1;
                        }
                        while (iShowdown < actions.Count);
                    }
                }
            }
            else
            {
                if (street != Street.Preflop)
                {
                    // The whole list is scanned, so when there are several DealBoard actions the
                    // last one supplies the board line.
                    iBoard = 0;
                    if (0 < actions.Count)
                    {
                        do
                        {
                            if (((ActionParserBase)actions[iBoard]).Kind == ActionKind.DealBoard)
                            {
                                action = new PartyPokerAction((ActionParserBase)actions[iBoard]);
                            }
                            iBoard = iBoard + 1;
                        }
                        while (iBoard < actions.Count);
                    }
                    szBoard = action.Describe();
                    if (!string.IsNullOrEmpty(szBoard))
                    {
                        lines.Add(szBoard);
                    }
                }
                else
                {
                    lines.Add("** Dealing down cards **");
                }
                iAction = 0;
                if (0 < actions.Count)
                {
                    do
                    {
                        action = new PartyPokerAction((ActionParserBase)actions[iAction]);
                        // DealBoard actions were already written as the board line, so they are
                        // skipped here.
                        if (action.Kind != ActionKind.DealBoard)
                        {
                            szLine = action.Describe();
                            if (!string.IsNullOrEmpty(szLine))
                            {
                                lines.Add(szLine);
                            }
                        }
                        iAction = iAction + 1;
                    }
                    while (iAction < actions.Count);
                }
            }
        }
        return lines;
    }

    /// <summary>
    /// Converts a list of hands, skipping hands which fail to convert
    /// </summary>
    /// <param name="hands"></param>
    /// <returns></returns>
    public override ArrayList ConvertHands(List<HandData> hands)
    {
        if (hands == null)
        {
            return null;
        }
        int iHand;
        ArrayList converted;
        converted = new ArrayList();
        iHand = 0;
        while (iHand < hands.Count)
        {
            // Only objects whose runtime type is exactly HandData are converted; nulls and
            // subclasses are skipped. Any exception from ConvertHand drops that one hand, and this
            // includes AddRange on the null that ConvertHand returns for tournament hands. The
            // result is the joined output of the hands that succeeded.
            if (hands[iHand] != null && hands[iHand].GetType() == typeof(HandData))
            {
                try
                {
                    converted.AddRange(this.ConvertHand(hands[iHand]));
                }
                catch (Exception)
                {
                }
            }
            iHand = iHand + 1;
        }
        return converted;
    }

    /// <summary>
    /// Converts a hand to text lines
    /// </summary>
    /// <param name="hand">object which holds hand history specific data</param>
    /// <returns>returns an ArrayList of converted texts</returns>
    public override ArrayList ConvertHand(HandData hand)
    {
        // Null and tournament hands get null. All other hands are converted from a new HandData
        // built from the input with ExporterKind.PartyPoker.
        if (hand != null && !hand.IsTournament)
        {
            HandData handCopy = new HandData(hand, ExporterKind.PartyPoker);
            // Numbers and dates are formatted with en-US culture. The finally block puts the
            // previous culture back on every return path below, and when a street throws.
            CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
            ArrayList converted = new ArrayList();

            try
            {
                // A header failure abandons the whole hand with null, and the finally block still
                // restores the culture.
                converted.AddRange(this.WriteHeader(handCopy));
            }
            catch (Exception)
            {
                return null;
            }

            // Write preflop stuff
            ArrayList preflop = handCopy.PreflopActions;
            if (preflop != null && preflop.Count > 0)
            {
                converted.AddRange(this.WriteStreet(handCopy.PreflopActions, Street.Preflop));
            }

            // Write flop, turn and river
            ArrayList flop = handCopy.FlopActions; if (flop != null && flop.Count > 0)
            {
                converted.AddRange(this.WriteStreet(handCopy.FlopActions, Street.Flop));
            }
            else
            {
                // With no flop actions, the hand ends here: the summary is written in the showdown
                // layout and returned. If there is no summary either, processing falls through to
                // the turn.
                ArrayList summary = handCopy.SummaryActions;
                if (summary != null && summary.Count > 0)
                {
                    converted.AddRange(this.WriteStreet(handCopy.SummaryActions, Street.Showdown));
                    return converted;
                }
            }

            ArrayList turn = handCopy.TurnActions; if (turn != null && turn.Count > 0)
            {
                converted.AddRange(this.WriteStreet(handCopy.TurnActions, Street.Turn));
            }
            else
            {
                // Same early exit as after the flop, taken when the turn has no actions.
                ArrayList summary = handCopy.SummaryActions;
                if (summary != null && summary.Count > 0)
                {
                    converted.AddRange(this.WriteStreet(handCopy.SummaryActions, Street.Showdown));
                    return converted;
                }
            }

            ArrayList river = handCopy.RiverActions; if (river != null && river.Count > 0)
            {
                converted.AddRange(this.WriteStreet(handCopy.RiverActions, Street.River));
            }
            else
            {
                // Same early exit again, taken when the river has no actions.
                ArrayList summary = handCopy.SummaryActions;
                if (summary != null && summary.Count > 0)
                {
                    converted.AddRange(this.WriteStreet(handCopy.SummaryActions, Street.Showdown));
                    return converted;
                }
            }

            // Write showdown stuff
            ArrayList showdown = handCopy.ShowdownActions;
            // Reached only when every street from the flop on had actions, or when the summary was
            // empty. Showdown and summary both use the Showdown layout.
            if (showdown != null && showdown.Count > 0)
            {
                converted.AddRange(this.WriteStreet(handCopy.ShowdownActions, Street.Showdown));
            }

            ArrayList summaryActions = handCopy.SummaryActions;
            if (summaryActions != null && summaryActions.Count > 0)
            {
                // Write summary stuff
                converted.AddRange(this.WriteStreet(handCopy.SummaryActions, Street.Showdown));
            }

            return converted;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previousCulture;
            }
        }
        // Reached only for null or tournament hands, so the thread culture is never touched on
        // this path.
        return null;
    }

    public GenericExporter()
    {
    }
}
