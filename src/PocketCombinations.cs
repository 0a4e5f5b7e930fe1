using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Card = HoldemHand.HoleCards;

/// <summary>
/// Represents one of possible card combinations in PocketCombinations type
/// </summary>
class PocketCombinations : HoldemHand, HandRank {
    /// <summary>
    /// all possible combinations of five cards what can be formed from player hole and board public cards (centerCards)
    /// </summary>
    private HoldemHand.CombinationList combinationSet;

    /// <summary>
    /// The full list of all possible five card combinations from the given hole and public cards
    /// </summary>
    private List<HoldemHand> combinations;

    /// <summary>
    /// The player best five card combination (which gives the highest strength) - the result of the function call to FindBestCombination()
    /// </summary>
    public HoldemHand BestCombination;

    /// <summary>
    /// ranks an Omaha hand: the board cards and the player's cards are read as space-separated
    /// cards, every combination of three board cards and two of the player's cards is built, and
    /// the best of them is kept in BestCombination
    /// </summary>
    public PocketCombinations(string boardCardsText, string holeCardsText, global::HandVariant variant) {
        HoleCards2 = new List<Card>();
        BoardCards = new List<Card>();
        foreach (Match card in Regex.Matches(boardCardsText, "\\w+")) {
            HoleCards2.Add(ParseCard(card.Value));
        }
        foreach (Match card in Regex.Matches(holeCardsText, "\\w+")) {
            BoardCards.Add(ParseCard(card.Value));
        }
        BuildCombinations();
        FindBestCombination();
    }

    /// <summary>
    /// fills the list of all possible five card combinations
    /// </summary>
    private void BuildCombinations() {
        // Every combination takes exactly three board cards and two hole cards. With five board
        // cards and two hole cards, that gives 10 triples times 1 pair, so 10 combinations.
        int centerCount = HoleCards2.Count;
        int k;
        int i;
        int j;
        Card[] triple;
        Card[] pair;
        HoldemHand combination;
        List<Card[]> pairs;
        List<Card[]> triples;

        // The list is reused across builds, so old combinations are cleared instead of appended
        // to.
        List<HoldemHand> existing = combinations;
        if (existing == null) {
            combinations = new List<HoldemHand>();
        } else {
            existing.Clear();
        }

        triples = new List<Card[]>();

        // Ascending indexes i < j < k yield each unordered triple once. Fewer than three board
        // cards yield no triples and no combinations.
        for (i = 0; i < centerCount; ++i) {
            for (j = i + 1; j < centerCount; ++j) {
                for (k = j + 1; k < centerCount; ++k) {
                    triple = new Card[3];
                    triple[0] = HoleCards2[i];
                    triple[1] = HoleCards2[j];
                    triple[2] = HoleCards2[k];
                    triples.Add(triple);
                }
            }
        }

        int holeCount = Cards.Count;

        pairs = new List<Card[]>();

        for (i = 0; i < holeCount; ++i) {
            for (j = i + 1; j < holeCount; ++j) {
                pair = new Card[2];
                pair[0] = Cards[i];
                pair[1] = Cards[j];
                pairs.Add(pair);
            }
        }

        foreach (Card[] tripleCards in triples) {
            foreach (Card[] pairCards in pairs) {
                combination = new HoldemHand(new List<Card>(tripleCards), new List<Card>(pairCards));
                combination.IsComplete = true;
                combinations.Add(combination);
            }
        }
    }

    /// <summary>
    /// finds the best 5 card combination and stores it in BestCombination
    /// </summary>
    private void FindBestCombination() {
        // the main idea of comparison is to hold the statistics 
        Dictionary<int, int> winCounts = new Dictionary<int, int>();
        int i, j, jfound, max_wins_count;

        // Each pair of combinations is compared once, and a win adds one to the winner's count. A
        // single combination forms no pair, so nothing is counted.
        for (i = 0; i < combinations.Count; i++) {
            for (j = i + 1; j < combinations.Count; j++) {
                if (combinations[i] != null && combinations[j] != null) {
                    if (!winCounts.ContainsKey(i)) {
                        winCounts.Add(i, 0);
                    }
                    if (!winCounts.ContainsKey(j)) {
                        winCounts.Add(j, 0);
                    }
                    int cmp_result;
                    // Any comparison failure is rethrown as CombinationException, carrying only
                    // the inner message.
                    try {
                        cmp_result = combinations[i].CompareCombinations(combinations[j]);
                    }
                    catch (Exception ex) {
                        throw new HoldemHand.HandException(string.Format("Error comparing combination with error message {0}", ex.Message));
                    }
                    // Equal hands credit neither side.
                    if (cmp_result > 0) {
                        winCounts[i]++; // increment wins count for the item i
                    }
                    else if (cmp_result < 0) {
                        winCounts[j]++; // increment wins count for the item j
                    }
                }
            }
        }

        // Starting at zero means a combination needs at least one win to be picked. If every
        // comparison tied or none ran, every combination is as good as the first, which is taken.
        // A later key replaces the pick only with strictly more wins.
        max_wins_count = 0;
        jfound = -1;
        foreach (int key in winCounts.Keys) {
            if (winCounts[key] > max_wins_count) {
                max_wins_count = winCounts[key];
                jfound = key;
            }
        }
        if (jfound > -1) {
            BestCombination = combinations[jfound];
        }
        else {
            BestCombination = combinations.Count > 0 ? combinations[0] : null;
        }
    }

    /// <summary>
    /// comparison with other PocketCombinations object
    /// </summary>
    public override int CompareTo(HandRank csc) {
        // Only the exact same runtime type is accepted, so derived types are rejected.
        if (csc.GetType() == this.GetType()) {
            return CompareCombinations((PocketCombinations)csc);
        }
        throw new HoldemHand.HandException(string.Format("Cannot compare two card combinations because of combination type mismatch, type1: {0}, type2: {1}",
            GetType(), csc.GetType()));
    }

    /// <summary>
    /// compares two PocketCombinations objects by their best 5 card combinations
    /// </summary>
    public int CompareCombinations(PocketCombinations csc) {
        // Both sides need a BestCombination, or this throws.
        HoldemHand poc1, poc2;
        poc1 = this.BestCombination;
        if (poc1 != null) {
            poc2 = csc.BestCombination;
            if (poc2 != null) {
                return poc1.CompareCombinations(poc2);
            }
        }
        throw new HoldemHand.HandException("One of the resulting combos is null");
    }
}
