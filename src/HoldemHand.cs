/*
 * Ranks a poker hand and compares two such hands. A hand is built from two card lists, or from two
 * strings whose word tokens ParseCard turns into cards. Evaluate joins both lists into one and
 * runs FindStraight, FindOfAKind and FindFlush on it, keeping whichever result has the highest
 * CombinationKind in BestCombination. Each finder sorts the shared list in place and fills a
 * CombinationResult with the combination's cards, the ranks compared first (Values) and the
 * tie-breaking cards (Kickers). CompareCombinations and CompareKickerCards decide between two
 * hands by kind and, on equal kinds, by those values and kickers, while EvaluateHoleCards repeats
 * the search on the first list alone.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;


/// <summary>
/// Holds the two card lists of one hand and the results evaluated from them; both public
/// constructors run Evaluate, so BestCombination is ready once construction returns.
/// </summary>
internal class HoldemHand : HandRank
{

    /// <summary>
    /// The first list given to a constructor; Evaluate puts these cards ahead of BoardCards in the
    /// combined list, and EvaluateHoleCards evaluates these alone.
    /// </summary>
    public List<HoldemHand.HoleCards> HoleCards2;
    /// <summary>
    /// The second list given to a constructor; besides feeding the combined list, Evaluate checks
    /// its cards against the best combination to set UsesBoard.
    /// </summary>
    public List<HoldemHand.HoleCards> BoardCards;
    /// <summary>
    /// Result of Evaluate over both lists. Evaluate resets the object held here to high card and
    /// replaces it with any finder result of a higher kind; CompareCombinations reads only this
    /// field.
    /// </summary>
    public HoldemHand.CombinationResult BestCombination;
    /// <summary>
    /// Result of EvaluateHoleCards over HoleCards2 alone; the list constructor never calls
    /// EvaluateHoleCards, so for hands built from lists this stays null until EvaluateHoleCards is
    /// called.
    /// </summary>
    public HoldemHand.CombinationResult HoleCombination;
    /// <summary>
    /// True when at least one card of BoardCards, matched by suit and rank, is part of
    /// BestCombination, and always true for a high-card hand.
    /// </summary>
    public bool UsesBoard;
    public List<HoldemHand.HoleCards> AllCards;
    public List<HoldemHand.HoleCards> AllCardsSorted;
    public HoldemHand.CombinationKind BestKind;
    public HoldemHand.CombinationKind HoleKind;
    public bool IsComplete;

    /// <summary>
    /// The player's own cards. Callers pass the board first and the player's cards second, so
    /// these are the second list.
    /// </summary>
    public List<HoldemHand.HoleCards> Cards
    {
        // Returns the BoardCards list object itself, so changes made through this property show in
        // BoardCards.
        get { return this.BoardCards; }
    }

    /// <summary>
    /// Takes the lists as given, without copying them, and evaluates at once; EvaluateHoleCards is
    /// not run here.
    /// </summary>
    public HoldemHand(List<HoldemHand.HoleCards> holeCards, List<HoldemHand.HoleCards> boardCards)
    {
        this.HoleCards2 = holeCards;
        this.BoardCards = boardCards;
        this.Evaluate();
    }

    /// <summary>
    /// Leaves both card lists null, so a derived class must set HoleCards2 and BoardCards before
    /// calling Evaluate.
    /// </summary>
    protected HoldemHand() { }

    /// <summary>
    /// Runs the three finders over one combined list in a fixed order: a straight is taken first,
    /// and a later result replaces the current one only with a strictly higher kind, so a flush or
    /// full house beats a straight and a straight beats three of a kind. The combined list is
    /// rebuilt on every call, so the finders' in-place sorting never reorders HoleCards2 or
    /// BoardCards themselves.
    /// </summary>
    public void Evaluate()
    {
        var allCards = new List<HoldemHand.HoleCards>();
        foreach (var card in this.HoleCards2)
        {
            allCards.Add(card);
        }
        foreach (var userCard in this.BoardCards)
        {
            allCards.Add(userCard);
        }
        // A new result is created only on the first call; later calls reset the existing object to
        // high card with no cards before searching again.
        if (this.BestCombination == null)
        {
            this.BestCombination = new HoldemHand.CombinationResult();
            this.BestCombination.Cards = new List<HoldemHand.HoleCards>();
        }
        this.BestCombination.Kind = HoldemHand.CombinationKind.HighCard;
        this.BestCombination.Cards.Clear();
        // FindStraight leaves allCards sorted by rank with its temporary low-ace copies removed
        // again, so FindOfAKind sees the same cards.
        var straightResult = this.FindStraight(allCards);
        if (straightResult != null && straightResult.Kind == HoldemHand.CombinationKind.Straight)
            this.BestCombination = straightResult;

        // FindOfAKind reads and re-sorts allCards and returns null when no rank appears twice, in
        // which case the straight or high card stays.
        var ofAKindResult = this.FindOfAKind(allCards);
        if (ofAKindResult != null && ofAKindResult.Kind > this.BestCombination.Kind)
            this.BestCombination = ofAKindResult;

        // FindFlush sorts allCards by suit and then rank, which is why the high-card branch below
        // sorts again by rank.
        var flushResult = this.FindFlush(allCards);
        if (flushResult != null && flushResult.Kind > this.BestCombination.Kind)
            this.BestCombination = flushResult;

        this.UsesBoard = false;
        var best = this.BestCombination;
        if (best.Kind > HoldemHand.CombinationKind.HighCard)
        {
            if (best.Cards.Count > 0)
            {
                int cardIndex = 0;
                // Only BoardCards is searched, so a combination made entirely of HoleCards2 cards
                // leaves UsesBoard false.
                if (0 < this.BoardCards.Count)
                {
                    do
                    {
                        // Cards are matched by suit and rank, because the ace of a wheel is a
                        // copy of the player's ace (see FindStraight).
                        if (this.BestCombination.Cards.Exists(card => card.Equals(this.BoardCards[cardIndex])))
                            this.UsesBoard = true;
                        cardIndex++;
                    }
                    while (cardIndex < this.BoardCards.Count);
                }
            }
        }
        else
        {
            this.UsesBoard = true;
            // A high-card hand is ranked by the five highest of all its cards, so a board that
            // outranks both players' cards plays for both.
            allCards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
            // After the rank sort the last five cards are the five highest, and with fewer than
            // five cards all are kept: seven cards give GetRange(2, 5), three give GetRange(0, 3).
            // Values and Kickers are not filled here, and CompareKickerCards reads only Cards for
            // a high-card hand.
            best.Cards = allCards.GetRange(Math.Max(0, allCards.Count - 5), Math.Min(5, allCards.Count));
        }
    }

    /// <summary>
    /// Turns a two-character card code into a card: the first character is the rank, the second the
    /// suit, letters in either case, and anything after the second character is ignored. Returns
    /// null for null, empty or one-character text. For example "Ah" gives rank 12 and suit 1, and
    /// "7c" gives rank 5 and suit 2.
    /// </summary>
    protected static HoldemHand.HoleCards ParseCard(string text)
    {
        if (String.IsNullOrEmpty(text))
        {
            return null;
        }
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        if (bytes.Length < 2)
        {
            return null;
        }
        byte rankChar = bytes[0];
        // Digits 2 to 9 map to ranks 0 to 7 by subtracting the character '2', so '9' becomes 7;
        // the letters below fill ranks 8 to 12 in the order T, J, Q, K, A.
        if (rankChar > '1' && rankChar <= '9')
        {
            bytes[0] = (byte)(rankChar - '2');
        }
        else
        {
            switch ((char)rankChar)
            {
                case 'A':
                case 'a':
                    bytes[0] = 12;
                    break;
                case 'K':
                case 'k':
                    bytes[0] = 11;
                    break;
                case 'Q':
                case 'q':
                    bytes[0] = 10;
                    break;
                case 'J':
                case 'j':
                    bytes[0] = 9;
                    break;
                case 'T':
                case 't':
                    bytes[0] = 8;
                    break;
            }
        }
        // Suits are numbered d, h, c, s as 0 to 3, the same order in which HoleCards.ToString
        // prints them.
        switch ((char)bytes[1])
        {
            case 'D':
            case 'd':
                bytes[1] = 0;
                break;
            case 'H':
            case 'h':
                bytes[1] = 1;
                break;
            case 'C':
            case 'c':
                bytes[1] = 2;
                break;
            case 'S':
            case 's':
                bytes[1] = 3;
                break;
        }
        // The HoleCards constructor takes the suit first and the rank second.
        return new HoldemHand.HoleCards((sbyte)bytes[1], (sbyte)bytes[0]);
    }

    /// <summary>
    /// Finds the longest run of consecutive ranks and returns it as a Straight of five cards whose
    /// single value is the top card's rank, or null when no run reaches five. It sorts the caller's
    /// list by rank in place and adds and later removes low-ace copies, so the caller gets its list
    /// back rank-sorted and holding the same cards.
    /// </summary>
    protected HoldemHand.CombinationResult FindStraight(List<HoldemHand.HoleCards> cards)
    {
        HoldemHand.CombinationResult result;
        int index = 1;
        int runLength = 1;
        int longestRun = 0;
        cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
        var straightCards = new List<HoldemHand.HoleCards>();
        // Each ace also gets a copy of rank -1 with the same suit at the front of the list, so
        // A-2-3-4-5 appears as ranks -1, 0, 1, 2, 3 and counts as a run.
        var lowAces = new List<HoldemHand.HoleCards>();
        foreach (HoldemHand.HoleCards card in cards)
        {
            if (card.Rank == 12)
            {
                lowAces.Add(new HoldemHand.HoleCards(card.Suit, -1));
            }
        }
        cards.InsertRange(0, lowAces);
        // A step of exactly one rank extends the current run; a step of zero, a duplicate rank,
        // neither extends nor ends it and its card is not collected, so 5-6-6-7-8-9 is still a run
        // of five. straightCards collects every run as it grows, adding the run's first card when
        // the run reaches two.
        if (1 < cards.Count)
        {
            do
            {
                int previousRank = cards[index - 1].Rank;
                int difference = cards[index].Rank - previousRank;
                if (difference == 1)
                {
                    runLength++;
                    if (runLength == 2)
                    {
                        straightCards.Add(cards[index - 1]);
                    }
                    straightCards.Add(cards[index]);
                }
                else if (difference > 1)
                {
                    // A gap ends the run: a run of two to four cards is removed from the end of
                    // straightCards, where it was just added, while runs of five or more stay. For
                    // ranks 0 1 2 3 4 7 11, the gap before 7 closes a run of five that is kept,
                    // and longestRun becomes 5.
                    longestRun = (runLength <= longestRun) ? longestRun : runLength;
                    if (runLength >= 2 && runLength <= 4)
                    {
                        int firstRemoved = straightCards.Count - runLength;
                        int removeIndex = straightCards.Count - 1;
                        if (removeIndex >= firstRemoved)
                        {
                            do
                            {
                                straightCards.RemoveAt(removeIndex);
                                removeIndex--;
                            } while (removeIndex >= firstRemoved);
                        }
                    }
                    runLength = 1;
                }
                index++;
            }
            while (index < cards.Count);
        }
        // The loop records a run only at a gap, so the run that reaches the last card is counted
        // here, and taken back out of straightCards when it is 2 to 4 cards long.
        if (runLength >= 2 && runLength <= 4)
            straightCards.RemoveRange(straightCards.Count - runLength, runLength);
        if (runLength > longestRun)
        {
            longestRun = runLength;
        }
        // Contains and Remove compare with Object.Equals, which HoleCards hides with new rather
        // than overriding, so they match by reference and take out exactly the inserted copies,
        // never the real aces.
        foreach (HoldemHand.HoleCards lowAce in lowAces)
        {
            if (cards.Contains(lowAce))
            {
                cards.Remove(lowAce);
            }
        }
        if (longestRun >= 5)
        {
            result = new HoldemHand.CombinationResult
            {
                Cards = new List<HoldemHand.HoleCards>(),
                Values = new List<int>(),
                Kickers = new List<HoldemHand.HoleCards>()
            };
            // With six or more in a row, the five highest are taken from the end of the
            // rank-sorted list; a run of ranks 3 to 8 leaves 4 to 8.
            if (longestRun > 5)
            {
                int cardIndex = straightCards.Count - 1;
                int taken = 0;
                straightCards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
                do
                {
                    if (cardIndex < 0)
                    {
                        break;
                    }
                    result.Cards.Add(straightCards[cardIndex]);
                    taken++;
                    --cardIndex;
                } while (taken < 5);
            }
            else
            {
                result.Cards = straightCards;
            }
            result.Kind = HoldemHand.CombinationKind.Straight;
            // Sorting happens while a wheel's ace still has rank -1, so it stays first and only
            // afterwards is set back to 12. The top card, and so Values[0], is then the five with
            // rank 3, which ranks a wheel below a six-high straight with value 4.
            result.Cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
            foreach (HoldemHand.HoleCards straightCard in result.Cards)
            {
                if (straightCard.Rank == -1)
                {
                    straightCard.Rank = 12;
                }
            }
            result.Values.Clear();
            result.Values.Add((int)result.Cards[result.Cards.Count - 1].Rank);
            return result;
        }

        return null;
    }

    /// <summary>
    /// Finds the suit with the most cards and, when it has five or more, returns a Flush,
    /// StraightFlush or RoyalFlush built from that suit's cards, otherwise null. The caller's list
    /// is left sorted by suit and then rank.
    /// </summary>
    protected HoldemHand.CombinationResult FindFlush(List<HoldemHand.HoleCards> cards)
    {
        cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareBySuitThenRank));
        int longestRun;
        int runLength;
        int index = 1;
        runLength = 1;
        // runEnd is the index just past the longest same-suit run; a later run replaces it only
        // when strictly longer.
        longestRun = 0;
        int runEnd = 0;
        HoldemHand.CombinationResult result;
        if (1 < cards.Count)
        {
            do
            {
                int suit = cards[index - 1].Suit;
                if (cards[index].Suit == suit)
                {
                    runLength++;
                }
                else
                {
                    if (runLength > longestRun)
                    {
                        longestRun = runLength;
                        runEnd = index;
                    }
                    runLength = 1;
                }
                index++;
            } while (index < cards.Count);
        }
        // The final run has no suit change after it, so it is checked here, with runEnd at the end
        // of the list.
        if (runLength > longestRun)
        {
            longestRun = runLength;
            runEnd = cards.Count;
        }
        if (longestRun >= 5)
        {
            result = new HoldemHand.CombinationResult();
            result.Cards = new List<HoldemHand.HoleCards>();
            result.Kind = HoldemHand.CombinationKind.Flush;
            result.Values = new List<int>();
            result.Kickers = new List<HoldemHand.HoleCards>();
            // For seven cards with five hearts in positions 2 to 6, runEnd is 7 and copying starts
            // at 7 - 5 = 2.
            int cardIndex = runEnd - longestRun;
            if (cardIndex < runEnd)
            {
                do
                {
                    result.Cards.Add(cards[cardIndex]);
                    cardIndex++;
                } while (cardIndex < runEnd);
            }
            // FindStraight sorts result.Cards by rank in place, so a plain flush is already
            // rank-ordered afterwards. The straight search runs only on the flush suit's cards, so
            // a straight that mixes suits cannot become a straight flush.
            HoldemHand.CombinationResult straightResult = this.FindStraight(result.Cards);
            if (straightResult != null && straightResult.Kind == HoldemHand.CombinationKind.Straight)
            {
                result = straightResult;
                straightResult.Kind = HoldemHand.CombinationKind.StraightFlush;
            }
            // The straight's single value is thrown away and rebuilt below according to the final
            // kind. A straight flush keeps FindStraight's order, in which a wheel's ace comes first.
            result.Values.Clear();
            if (result.Kind == HoldemHand.CombinationKind.Flush)
                result.Cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
            // Royal means the top card is an ace; hearts T J Q K A end with rank 12 and become
            // RoyalFlush. A wheel's top card is its five, so A-2-3-4-5 of one suit stays a
            // StraightFlush.
            if (result.Kind == HoldemHand.CombinationKind.StraightFlush && result.Cards[result.Cards.Count - 1].Rank == 12)
            {
                result.Kind = HoldemHand.CombinationKind.RoyalFlush;
            }
            // Removes indices Count-6 down to 0, leaving the five highest cards; for seven hearts,
            // indices 1 and 0 are removed. A straight flush already holds exactly five.
            if (result.Cards.Count > 5)
            {
                int removeIndex = result.Cards.Count - 6;
                if (removeIndex >= 0)
                {
                    do
                    {
                        result.Cards.RemoveAt(removeIndex);
                        removeIndex--;
                    } while (removeIndex >= 0);
                }
            }
            HoldemHand.CombinationKind kind = result.Kind;
            if (kind == HoldemHand.CombinationKind.StraightFlush || kind == HoldemHand.CombinationKind.RoyalFlush)
            {
                result.Values.Add((int)result.Cards[result.Cards.Count - 1].Rank);
            }
            else
            {
                // A plain flush compares all five ranks from highest down; hearts A, J, 9, 6, 3
                // give Values 12, 9, 7, 4, 1.
                int valueIndex = result.Cards.Count - 1;
                if (valueIndex >= 0)
                {
                    do
                    {
                        result.Values.Add((int)result.Cards[valueIndex].Rank);
                        valueIndex--;
                    } while (valueIndex >= 0);
                }
            }
            return result;

        }
        return null;
    }




    /// <summary>
    /// Groups cards of equal rank and returns the best pair-based kind, from one pair up to four of
    /// a kind, with its cards, values and kickers, or null when no rank appears twice. Throws
    /// HandException when the gathered cards do not fit the kind chosen or a needed kicker is
    /// missing.
    /// </summary>
    protected HoldemHand.CombinationResult FindOfAKind(List<HoldemHand.HoleCards> cards)
    {
        cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
        // Each group is stored as {size, first index} in the rank-sorted list, only for sizes
        // above one and in ascending rank order; the byte entries hold sizes and indexes below
        // 256.
        List<byte[]> groups = new List<byte[]>();
        int index = 1;
        int groupSize = 1;
        if (1 < cards.Count)
        {
            do
            {
                sbyte previousRank = cards[index - 1].Rank;
                if (cards[index].Rank == previousRank)
                {
                    groupSize++;
                }
                else
                {
                    if (groupSize > 1)
                    {
                        byte[] group = new[] { (byte)groupSize, (byte)(index - groupSize) };
                        groups.Add(group);
                    }
                    groupSize = 1;
                }
                // The last card has no successor to end its group, so a group reaching it is
                // stored here, with its start one further on because index already points at its
                // last card. For ranks 4 4 9 9 9 this check stores {3, 2}.
                if (index == cards.Count - 1 && groupSize > 1)
                {
                    byte[] group = new[] { (byte)groupSize, (byte)(index - groupSize + 1) };
                    groups.Add(group);
                }
                index++;
            } while (index < cards.Count);
        }
        if (groups.Count > 0)
        {
            HoldemHand.CombinationResult result = new HoldemHand.CombinationResult()
            {
                Kind = HoldemHand.CombinationKind.HighCard,
                Cards = new List<HoldemHand.HoleCards>(),
                Values = new List<int>(),
                Kickers = new List<HoldemHand.HoleCards>()
            };

            // Groups are visited from the lowest rank up, and each moves Kind up a ladder: a third
            // pair leaves two pairs, and a three after any pair or three, or a pair after a three,
            // gives a full house. Every group's cards go into result.Cards, and the cases below
            // drop the ranks that are not needed.
            foreach (byte[] group in groups)
            {
                switch (group[0])
                {
                    case 2:
                        {
                            switch (result.Kind)
                            {
                                case HoldemHand.CombinationKind.HighCard:
                                    {
                                        result.Kind = HoldemHand.CombinationKind.OnePair;
                                        break;
                                    }
                                case HoldemHand.CombinationKind.OnePair:
                                    {
                                        result.Kind = HoldemHand.CombinationKind.TwoPairs;
                                        break;
                                    }
                                case HoldemHand.CombinationKind.TwoPairs:
                                    {
                                        result.Kind = HoldemHand.CombinationKind.TwoPairs;
                                        break;
                                    }
                                case HoldemHand.CombinationKind.ThreeOfAKind:
                                    {
                                        result.Kind = HoldemHand.CombinationKind.FullHouse;
                                        break;
                                    }
                                case HoldemHand.CombinationKind.FullHouse:
                                    {
                                        result.Kind = HoldemHand.CombinationKind.FullHouse;
                                        break;
                                    }
                                case HoldemHand.CombinationKind.FourOfAKind:
                                    {
                                        result.Kind = HoldemHand.CombinationKind.FourOfAKind;
                                        break;
                                    }
                            }
                            break;
                        }
                    case 3:
                        {
                            switch (result.Kind)
                            {
                                case HoldemHand.CombinationKind.HighCard:
                                    {
                                        result.Kind = HoldemHand.CombinationKind.ThreeOfAKind;
                                        break;
                                    }
                                case HoldemHand.CombinationKind.OnePair:
                                case HoldemHand.CombinationKind.TwoPairs:
                                case HoldemHand.CombinationKind.ThreeOfAKind:
                                    {
                                        result.Kind = HoldemHand.CombinationKind.FullHouse;
                                        break;
                                    }
                                case HoldemHand.CombinationKind.FourOfAKind:
                                    {
                                        result.Kind = HoldemHand.CombinationKind.FourOfAKind;
                                        break;
                                    }
                            }
                            break;
                        }
                    case 4:
                        {
                            switch (result.Kind)
                            {
                                case HoldemHand.CombinationKind.HighCard:
                                case HoldemHand.CombinationKind.OnePair:
                                case HoldemHand.CombinationKind.ThreeOfAKind:
                                    {
                                        result.Kind = HoldemHand.CombinationKind.FourOfAKind;
                                        break;
                                    }
                            }
                            break;
                        }
                }
                int offset = 0;
                if (0 < group[0])
                {
                    do
                    {
                        result.Cards.Add(cards[group[1] + offset]);
                        offset++;
                    } while (offset < group[0]);
                }
            }
            result.Values.Clear();
            result.Kickers.Clear();
            switch (result.Kind)
            {
                case HoldemHand.CombinationKind.OnePair:
                    {
                        if (result.Cards.Count < 2)
                        {
                            throw new HoldemHand.HandException("Wrong cards count for pair combination");
                        }
                        Dictionary<int, int> rankCounts = new Dictionary<int, int>();
                        foreach (HoldemHand.HoleCards card in result.Cards)
                        {
                            if (!rankCounts.ContainsKey(card.Rank))
                            {
                                rankCounts.Add(card.Rank, 1);
                            }
                            else
                            {
                                rankCounts[card.Rank] = rankCounts[card.Rank] + 1;
                            }
                        }
                        // With a single pair, rankCounts holds one rank, so pairRank is that rank.
                        int pairRank = -1;
                        foreach (int rank in rankCounts.Keys)
                        {
                            pairRank = (rank <= pairRank) ? pairRank : rank;
                        }
                        if (pairRank < 0)
                        {
                            throw new HoldemHand.HandException("Max value for pair not found");
                        }
                        result.Values.Add(pairRank);
                        int cardIndex = result.Cards.Count - 1;
                        if (cardIndex >= 0)
                        {
                            do
                            {
                                if (result.Cards[cardIndex].Rank != pairRank)
                                {
                                    result.Cards.RemoveAt(cardIndex);
                                }
                                --cardIndex;
                            } while (cardIndex >= 0);
                        }
                        // Kickers are gathered from the highest rank down, so Kickers[0] is the
                        // best; Contains compares references, which works because result.Cards
                        // holds the same card objects as cards.
                        int kickerIndex = cards.Count - 1;
                        int kickersLeft = 3;
                        cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
                        if (kickerIndex >= 0)
                        {
                            do
                            {
                                if (kickersLeft <= 0)
                                {
                                    break;
                                }
                                // The three highest cards outside the pair become kickers. A pair
                                // of fewer than five cards, such as a pocket pair alone, keeps
                                // fewer.
                                if (!result.Cards.Contains(cards[kickerIndex]))
                                {
                                    result.Kickers.Add(cards[kickerIndex]);
                                    kickersLeft--;
                                }
                                --kickerIndex;
                            } while (kickerIndex >= 0);
                        }
                        if (kickersLeft > 0 && cards.Count >= 5)
                        {
                            throw new HoldemHand.HandException("Wrong kickers count for pair combination");
                        }
                        break;
                    }
                case HoldemHand.CombinationKind.TwoPairs:
                    {
                        if (result.Cards.Count < 4)
                        {
                            throw new HoldemHand.HandException("Wrong cards count in TwoPairs");
                        }
                        Dictionary<int, int> rankCounts = new Dictionary<int, int>();
                        foreach (HoldemHand.HoleCards card in result.Cards)
                        {
                            if (!rankCounts.ContainsKey(card.Rank))
                            {
                                rankCounts.Add(card.Rank, 1);
                            }
                            else
                            {
                                rankCounts[card.Rank] = rankCounts[card.Rank] + 1;
                            }
                        }
                        // The two highest ranks that occur exactly twice become the pairs. For K K
                        // 9 9 4 4 2, highPair is 11 and lowPair is 7, the fours are dropped from
                        // Cards, and the kicker is the highest card outside Cards, a four rather
                        // than the two.
                        int highPair = -1;
                        foreach (int rank in rankCounts.Keys)
                        {
                            if (rankCounts[rank] == 2)
                            {
                                highPair = (rank <= highPair) ? highPair : rank;
                            }
                        }
                        if (highPair < 0)
                        {
                            throw new HoldemHand.HandException("Max pair value for two pairs not found");
                        }
                        // lowPair ends as the highest pair rank below highPair.
                        int lowPair = -1;
                        foreach (int rank in rankCounts.Keys)
                        {
                            if ((rankCounts[rank] == 2) && (rank > lowPair))
                            {
                                lowPair = (rank >= highPair) ? lowPair : rank;
                            }
                        }
                        if (lowPair < 0)
                        {
                            throw new HoldemHand.HandException("Max second pair value for two pairs not found");
                        }
                        result.Values.Add(highPair);
                        result.Values.Add(lowPair);
                        int cardIndex = result.Cards.Count - 1;
                        if (cardIndex >= 0)
                        {
                            do
                            {
                                if (result.Cards[cardIndex].Rank != highPair && result.Cards[cardIndex].Rank != lowPair)
                                {
                                    result.Cards.RemoveAt(cardIndex);
                                }
                                --cardIndex;
                            } while (cardIndex >= 0);
                        }
                        cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
                        int kickerIndex = cards.Count - 1;
                        bool kickerFound = false;
                        while (kickerIndex >= 0 && !kickerFound)
                        {
                            if (!result.Cards.Contains(cards[kickerIndex]))
                            {
                                result.Kickers.Add(cards[kickerIndex]);
                                kickerFound = true;
                            }
                            --kickerIndex;
                        }
                        if (!kickerFound)
                        {
                            throw new HoldemHand.HandException("Cannot find a kicker for two pairs");
                        }
                        break;
                    }
                case HoldemHand.CombinationKind.ThreeOfAKind:
                    {
                        if (result.Cards.Count < 3)
                        {
                            throw new HoldemHand.HandException("Wrong cards count in combination for three");
                        }
                        Dictionary<int, int> rankCounts = new Dictionary<int, int>();
                        foreach (HoldemHand.HoleCards card in result.Cards)
                        {
                            if (!rankCounts.ContainsKey(card.Rank))
                            {
                                rankCounts.Add(card.Rank, 1);
                            }
                            else
                            {
                                rankCounts[card.Rank] = rankCounts[card.Rank] + 1;
                            }
                        }
                        // threeRank is the highest rank with exactly three cards.
                        int threeRank = -1;
                        foreach (int rank in rankCounts.Keys)
                        {
                            if (rankCounts[rank] == 3)
                            {
                                threeRank = (threeRank >= rank) ? threeRank : rank;
                            }
                        }
                        if (threeRank < 0)
                        {
                            throw new HoldemHand.HandException("Not found three maximal value");
                        }
                        result.Values.Add(threeRank);
                        int cardIndex = result.Cards.Count - 1;
                        if (cardIndex >= 0)
                        {
                            do
                            {
                                if (result.Cards[cardIndex].Rank != threeRank)
                                {
                                    result.Cards.RemoveAt(cardIndex);
                                }
                                --cardIndex;
                            } while (cardIndex >= 0);
                        }
                        // Two kickers are taken, highest first; with fewer than five cards there
                        // can be fewer.
                        cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
                        int kickerIndex = cards.Count - 1;
                        int kickersLeft = 2;
                        while (kickerIndex >= 0 && kickersLeft > 0)
                        {
                            if (!result.Cards.Contains(cards[kickerIndex]))
                            {
                                result.Kickers.Add(cards[kickerIndex]);
                                kickersLeft--;
                            }
                            --kickerIndex;
                        }
                        break;
                    }
                case HoldemHand.CombinationKind.FullHouse:
                    {
                        if (result.Cards.Count < 5)
                        {
                            throw new HoldemHand.HandException("Wrong card count for FullHouse");
                        }
                        Dictionary<int, int> rankCounts = new Dictionary<int, int>();
                        result.Cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
                        foreach (HoldemHand.HoleCards card in result.Cards)
                        {
                            if (!rankCounts.ContainsKey(card.Rank))
                            {
                                rankCounts.Add(card.Rank, 1);
                            }
                            else
                            {
                                rankCounts[card.Rank] = rankCounts[card.Rank] + 1;
                            }
                        }
                        // The three is the highest rank occurring three times, and the pair is the
                        // highest other rank occurring at least twice, so a second three can
                        // supply the pair. For 9 9 9 4 4 K K, Values become 7 and 11, nine and
                        // king, and the fours are dropped.
                        int threeRank = -1;
                        int pairRank = -1;
                        foreach (int rank in rankCounts.Keys)
                        {
                            if (rankCounts[rank] == 3)
                            {
                                threeRank = (rank <= threeRank) ? threeRank : rank;
                            }
                        }
                        foreach (int rank in rankCounts.Keys)
                        {
                            if ((rankCounts[rank] >= 2) && (rank > pairRank))
                            {
                                pairRank = (rank == threeRank) ? pairRank : rank;
                            }
                        }
                        if ((threeRank >= 0) && (pairRank >= 0))
                        {
                            result.Values.Clear();
                            result.Values.Add(threeRank);
                            result.Values.Add(pairRank);
                            result.Kickers.Clear();
                            int cardIndex = result.Cards.Count - 1;
                            if (cardIndex >= 0)
                            {
                                do
                                {
                                    if ((result.Cards[cardIndex].Rank != threeRank) && (result.Cards[cardIndex].Rank != pairRank))
                                    {
                                        result.Cards.RemoveAt(cardIndex);
                                    }
                                    --cardIndex;
                                } while (cardIndex >= 0);
                            }
                        }
                        else
                        {
                            throw new HoldemHand.HandException("Cannot find card values for FullHouse");
                        }
                        break;
                    }
                case HoldemHand.CombinationKind.FourOfAKind:
                    {
                        // More than four cards means another group came with the four. The scan
                        // finds the rank with four equal cards in a row, stopping once a four is
                        // followed by a different rank, or ending with sameCount 4 when the four
                        // come last.
                        if (result.Cards.Count > 4)
                        {
                            result.Cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
                            int fourRank = 0;
                            bool found = false;
                            int sameCount = 1;
                            int cardIndex = 0;
                            while (cardIndex < (result.Cards.Count - 1))
                            {
                                int nextRank = result.Cards[cardIndex + 1].Rank;
                                if (result.Cards[cardIndex].Rank == nextRank)
                                {
                                    fourRank = result.Cards[cardIndex].Rank;
                                    sameCount++;
                                }
                                else if (sameCount == 4)
                                {
                                    found = true;
                                }
                                else
                                {
                                    sameCount = 1;
                                }
                                cardIndex++;
                                if (found)
                                {
                                    break;
                                }
                            }
                            if ((sameCount != 4) && !found)
                            {
                                throw new HoldemHand.HandException("Cannot find 4 the same cards in care");
                            }
                            int removeIndex = result.Cards.Count - 1;
                            if (removeIndex >= 0)
                            {
                                do
                                {
                                    if (result.Cards[removeIndex].Rank != fourRank)
                                    {
                                        result.Cards.RemoveAt(removeIndex);
                                    }
                                    --removeIndex;
                                } while (removeIndex >= 0);
                            }
                        }
                        if (result.Cards.Count < 4)
                        {
                            throw new HoldemHand.HandException("Combination count for care is less then 4");
                        }
                        result.Values.Clear();
                        // All remaining cards share one rank, so the first card gives the value.
                        result.Values.Add(result.Cards[0].Rank);
                        // restCards holds every card outside the four, including any pair removed
                        // above, and its highest card is the kicker, so 9 9 9 9 K K 2 gets a king.
                        List<HoldemHand.HoleCards> restCards = new List<HoldemHand.HoleCards>();
                        foreach (HoldemHand.HoleCards card in cards)
                        {
                            if (!result.Cards.Contains(card))
                            {
                                restCards.Add(card);
                            }
                        }
                        result.Kickers.Clear();
                        if (restCards.Count <= 0)
                        {
                            throw new HoldemHand.HandException("Cannot find kicker for care");
                        }
                        restCards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
                        result.Kickers.Add(restCards[restCards.Count - 1]);
                        break;
                    }
            }
            return result;

        }
        return null;
    }

  

    /// <summary>
    /// Splits each string into runs of word characters, so "Ah Kd" and "Ah,Kd" both give two cards,
    /// while "AhKd" is one token read as the ace alone. Each token goes through ParseCard, and
    /// unlike the list constructor this one also runs EvaluateHoleCards, so HoleCombination is set.
    /// </summary>
    public HoldemHand(string holeCardsText, string boardCardsText)
    {
        this.HoleCards2 = new List<HoldemHand.HoleCards>();
        this.BoardCards = new List<HoldemHand.HoleCards>();
        MatchCollection matchCollection = Regex.Matches(holeCardsText, "\\w+");
        if (matchCollection != null)
        {
            if (matchCollection.Count > 0)
            {
                int matchIndex = 0;
                int lastIndex = matchCollection.Count - 1;
                while (matchIndex <= lastIndex)
                {
                    this.HoleCards2.Add(HoldemHand.ParseCard(matchCollection[matchIndex].Groups[0].Value));
                    ++matchIndex;
                }
            }
        }
        matchCollection = Regex.Matches(boardCardsText, "\\w+");
        if (matchCollection != null)
        {
            if (matchCollection.Count > 0)
            {
                int boardIndex = 0;
                int lastBoardIndex = matchCollection.Count - 1;
                while (boardIndex <= lastBoardIndex)
                {
                    this.BoardCards.Add(HoldemHand.ParseCard(matchCollection[boardIndex].Groups[0].Value));
                    ++boardIndex;
                }
            }
        }
        // EvaluateHoleCards reads only HoleCards2 and does not depend on what Evaluate found.
        this.Evaluate();
        this.EvaluateHoleCards();
    }

    /// <summary>
    /// Breaks a tie between two results of the same kind, returning 1 when first is higher, -1 when
    /// second is and 0 when they are equal; results of different kinds throw HandException. Each
    /// kind compares Values in order and then Kickers in order, which relies on the finders storing
    /// both from highest to lowest.
    /// </summary>
    private static int CompareKickerCards(HoldemHand.CombinationResult first, HoldemHand.CombinationResult second)
    {
        HoldemHand.CombinationKind kind = first.Kind;
        if (kind != second.Kind)
        {
            throw new HoldemHand.HandException("CompareKickerCards() - combinations must be equal");
        }
        switch (kind)
        {
            case HoldemHand.CombinationKind.HighCard:
                {
                    // Both Cards lists are sorted in place and compared from the top down, so
                    // second must hold at least as many cards as first. A-K-9-6-3 against
                    // A-K-9-5-4 is decided at the third card, 6 over 5, returning 1.
                    first.Cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
                    second.Cards.Sort(new Comparison<HoldemHand.HoleCards>(Module1.CompareByRank));
                    for (int index = first.Cards.Count - 1; index >= 0; index--)
                    {
                        if (first.Cards[index].Rank > second.Cards[index].Rank)
                        {
                            return 1;
                        }
                        if (first.Cards[index].Rank < second.Cards[index].Rank)
                        {
                            return -1;
                        }
                    }
                    return 0;
                }
            case HoldemHand.CombinationKind.OnePair:
                {
                    if (first.Values[0] > second.Values[0])
                    {
                        return 1;
                    }
                    if (first.Values[0] < second.Values[0])
                    {
                        return -1;
                    }
                    // Pair hands fall back to up to three kickers in order, as many as both
                    // results hold.
                    for (int index = 0; index < 3 && index < first.Kickers.Count && index < second.Kickers.Count; index++)
                    {
                        if (first.Kickers[index].Rank > second.Kickers[index].Rank)
                        {
                            return 1;
                        }
                        if (first.Kickers[index].Rank < second.Kickers[index].Rank)
                        {
                            return -1;
                        }
                    }
                    return 0;
                }
            case HoldemHand.CombinationKind.TwoPairs:
                {
                    for (int index = 0; index < 2; index++)
                    {
                        if (first.Values[index] > second.Values[index])
                        {
                            return 1;
                        }
                        if (first.Values[index] < second.Values[index])
                        {
                            return -1;
                        }
                    }
                    // Two pairs carry exactly one kicker, compared after both pair ranks.
                    if (first.Kickers[0].Rank > second.Kickers[0].Rank)
                    {
                        return 1;
                    }
                    return first.Kickers[0].Rank < second.Kickers[0].Rank ? -1 : 0;
                }
            case HoldemHand.CombinationKind.ThreeOfAKind:
                {
                    if (first.Values[0] > second.Values[0])
                    {
                        return 1;
                    }
                    if (first.Values[0] < second.Values[0])
                    {
                        return -1;
                    }
                    // Three of a kind compares two kickers, so both results must hold at least
                    // two.
                    for (int index = 0; index < 2; index++)
                    {
                        if (first.Kickers[index].Rank > second.Kickers[index].Rank)
                        {
                            return 1;
                        }
                        if (first.Kickers[index].Rank < second.Kickers[index].Rank)
                        {
                            return -1;
                        }
                    }
                    return 0;
                }
            // A straight or straight flush is decided by its top card alone, so a wheel with value
            // 3 loses to a six-high straight with value 4.
            case HoldemHand.CombinationKind.Straight:
            case HoldemHand.CombinationKind.StraightFlush:
                {
                    if (first.Values[0] > second.Values[0])
                    {
                        return 1;
                    }
                    return first.Values[0] < second.Values[0] ? -1 : 0;
                }
            case HoldemHand.CombinationKind.Flush:
                {
                    // Flush values are five ranks, highest first, and the loop length comes from
                    // first.
                    for (int index = 0; index < first.Values.Count; index++)
                    {
                        if (first.Values[index] > second.Values[index])
                        {
                            return 1;
                        }
                        if (first.Values[index] < second.Values[index])
                        {
                            return -1;
                        }
                    }
                    return 0;
                }
            // A full house is decided by its three and then its pair; it has no kickers.
            case HoldemHand.CombinationKind.FullHouse:
                {
                    for (int index = 0; index < 2; index++)
                    {
                        if (first.Values[index] > second.Values[index])
                        {
                            return 1;
                        }
                        if (first.Values[index] < second.Values[index])
                        {
                            return -1;
                        }
                    }
                    return 0;
                }
            case HoldemHand.CombinationKind.FourOfAKind:
                {
                    if (first.Values[0] > second.Values[0])
                    {
                        return 1;
                    }
                    if (first.Values[0] < second.Values[0])
                    {
                        return -1;
                    }
                    if (first.Kickers[0].Rank > second.Kickers[0].Rank)
                    {
                        return 1;
                    }
                    return first.Kickers[0].Rank < second.Kickers[0].Rank ? -1 : 0;
                }
            // Royal flushes always tie.
            case HoldemHand.CombinationKind.RoyalFlush:
                {
                    return 0;
                }
            // Every named CombinationKind has a case above, so only an undefined numeric value
            // reaches here.
            default:
                {
                    return 0;
                }
        }
    }

    /// <summary>
    /// Runs the same three finders as Evaluate, in the same order, on a copy of HoleCards2 only and
    /// stores the winner in HoleCombination. With two hole cards only OnePair or HighCard can
    /// result, since a straight or flush needs five cards. Unlike Evaluate, a high-card result here
    /// keeps an empty Cards list, and UsesBoard is left untouched.
    /// </summary>
    public void EvaluateHoleCards()
    {
        var holeCards = new List<HoldemHand.HoleCards>();
        foreach (var card in this.HoleCards2)
        {
            holeCards.Add(card);
        }
        if (this.HoleCombination == null)
        {
            this.HoleCombination = new HoldemHand.CombinationResult();
            this.HoleCombination.Cards = new List<HoldemHand.HoleCards>();
        }
        this.HoleCombination.Kind = HoldemHand.CombinationKind.HighCard;
        this.HoleCombination.Cards.Clear();
        var straightResult = this.FindStraight(holeCards);
        if (straightResult != null && straightResult.Kind == HoldemHand.CombinationKind.Straight)
            this.HoleCombination = straightResult;

        var ofAKindResult = this.FindOfAKind(holeCards);
        if (ofAKindResult != null && ofAKindResult.Kind > this.HoleCombination.Kind)
            this.HoleCombination = ofAKindResult;

        var flushResult = this.FindFlush(holeCards);
        if (flushResult != null && flushResult.Kind > this.HoleCombination.Kind)
            this.HoleCombination = flushResult;
    }

    /// <summary>
    /// Only hands of exactly the same runtime type are compared, so a subclass against a HoldemHand
    /// throws HandException; the sign follows CompareCombinations.
    /// </summary>
    public virtual int CompareTo(HandRank other)
    {
        if (other.GetType() == this.GetType())
        {
            return this.CompareCombinations((HoldemHand)other);
        }
        throw new HoldemHand.HandException(string.Format("Cannot compare two card combinations because of combination type mismatch, type1: {0}, type2: {1}", this.GetType(), other.GetType()));
    }

    /// <summary>
    /// Returns 1 when this hand's best kind is higher, -1 when the other's is, and otherwise the
    /// tie-break of CompareKickerCards with this hand first. HoleCombination is not consulted.
    /// </summary>
    public int CompareCombinations(HoldemHand other)
    {
        int result;
        // The higher kind wins, and equal kinds go to the tie-break, whether or not each best
        // combination takes board cards.
        HoldemHand.CombinationResult otherBest = other.BestCombination;
        HoldemHand.CombinationResult best = this.BestCombination;
        if (otherBest.Kind > best.Kind)
        {
            result = -1;
        }
        else if (otherBest.Kind == best.Kind)
        {
            result = HoldemHand.CompareKickerCards(best, otherBest);
        }
        else
        {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// One card: Suit 0 to 3 in the order d, h, c, s, and Rank 0 to 12 for two up to ace, with -1
    /// used only inside FindStraight for an ace played low.
    /// </summary>
    public class HoleCards
    {
        public HoleCards(sbyte suit, sbyte rank)
        {
            this.Suit = suit;
            this.Rank = rank;
        }


        /// <summary>
        /// Declared with new, so this compares suit and rank only when called through a
        /// HoleCards-typed reference, as in Evaluate's Exists lambda; List methods such as Contains
        /// and Remove call Object.Equals and compare references. An object that is not exactly a
        /// HoleCards is equal only to itself.
        /// </summary>
        public new virtual bool Equals(object obj)
        {
            if (obj != null)
            {
                bool result;
                if (obj.GetType() == typeof(HoldemHand.HoleCards))
                {
                    result = ((HoldemHand.HoleCards)obj).Suit == Suit && ((HoldemHand.HoleCards)obj).Rank == Rank;
                }
                else
                {
                    result = (obj == this);
                }
                return result;
            }
            return false;
        }

        /// <summary>
        /// Prints rank then suit, such as "Ah" for rank 12 and suit 1, the inverse of ParseCard for
        /// valid codes. Being declared with new, it runs only when called through a HoleCards-typed
        /// reference; formatting a card as an object uses Object.ToString.
        /// </summary>
        public new virtual string ToString()
        {
            return RankNames[Rank] + SuitNames[Suit];
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so suits fall in 0 to 3 and ranks in 0 to 12; each
        /// call draws independently, so two calls can return the same card.
        /// </summary>
        public static HoldemHand.HoleCards CreateRandom()
        {
            return new HoldemHand.HoleCards((sbyte)Randomizer.Next(0, 4), (sbyte)Randomizer.Next(0, 13));
        }

        /// <summary>
        /// Array positions are the rank and suit numbers that ParseCard produces, so the order of
        /// these tables must stay in step with it.
        /// </summary>
        static HoleCards()
        {
            RankNames = new string[]
            {
                "2",
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9",
                "T",
                "J",
                "Q",
                "K",
                "A"
            };
            SuitNames = new string[]
            {
                "d",
                "h",
                "c",
                "s"
            };
            Randomizer = new Random();
        }

        public sbyte Suit;
        public sbyte Rank;

        private static string[] RankNames;
        private static string[] SuitNames;
        /// <summary>
        /// One generator shared by every CreateRandom call.
        /// </summary>
        private static readonly Random Randomizer;
    }
    public class CombinationList : List<HoldemHand>
    {
    }

    /// <summary>
    /// Thrown when a finder's cards do not fit the kind it chose, when a needed kicker cannot be
    /// found, and when hands or results of different kinds are compared.
    /// </summary>
    public class HandException : Exception
    {
        public HandException(string message) : base(message)
        {

        }
    }

    /// <summary>
    /// Fields are public and stay null unless set: the finders fill all four, but the high-card
    /// reset in Evaluate and EvaluateHoleCards sets only Kind and Cards.
    /// </summary>
    public class CombinationResult
    {
        /// <summary>
        /// Cards of the combination itself, rank-sorted as the finders leave them, with the highest
        /// last.
        /// </summary>
        public List<HoldemHand.HoleCards> Cards;
        public HoldemHand.CombinationKind Kind;
        /// <summary>
        /// Cards outside the combination used for ties, highest first: up to three for a pair, two
        /// for three of a kind, one for two pairs or four of a kind, and none otherwise.
        /// </summary>
        public List<HoldemHand.HoleCards> Kickers;
        /// <summary>
        /// Ranks compared before kickers: one for a pair, three, four, straight, straight flush or
        /// royal flush; the higher then the lower pair for two pairs; the three then the pair for a
        /// full house; and five ranks from highest for a flush.
        /// </summary>
        public List<int> Values;
    }
    /// <summary>
    /// Less, Equal and Greater have the values -1, 0 and 1 that CompareKickerCards and
    /// CompareCombinations return.
    /// </summary>
    public enum HandVariant
    {
        Less = -1,
        Equal = 0,
        Greater = 1,
        Undefined = 2
    }
    /// <summary>
    /// Numbered in rising strength; Evaluate, EvaluateHoleCards and CompareCombinations compare
    /// kinds with &lt; and &gt;, so the numbers must keep this order.
    /// </summary>
    public enum CombinationKind
    {
        HighCard = 0,
        OnePair = 1,
        TwoPairs = 2,
        ThreeOfAKind = 3,
        Straight = 4,
        Flush = 5,
        FullHouse = 6,
        FourOfAKind = 7,
        StraightFlush = 8,
        RoyalFlush = 9
    }
}
