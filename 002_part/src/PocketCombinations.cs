using System;
using System.Collections.Generic;

using Card = CardCombination.Card;

/// <summary>
/// Represents one of possible card combinations in PocketCombinations type
/// </summary>
class PocketCombinations : CardCombination, ICardCombination {
    /// <summary>
    /// all possible combinations of five cards what can be formed from player hole and board public cards (centerCards)
    /// </summary>
    private CardCombination.CombinationList combinationSet;

    /// <summary>
    /// The full list of all possible five card combinations from the given hole and public cards
    /// </summary>
    private List<CardCombination> combinations;

    /// <summary>
    /// The player best five card combination (which gives the highest strength) - the result of the function call to FindBestCombination()
    /// </summary>
    public CardCombination BestCombination;

    /// <summary>
    /// fills the list of all possible five card combinations
    /// </summary>
    private void BuildCombinations() {
        // Every combination takes exactly three board cards and two hole cards. With five board
        // cards and two hole cards, that gives 10 triples times 1 pair, so 10 combinations.
        int centerCount = CenterCards.Count;
        int k;
        int i;
        int j;
        Card[] triple;
        Card[] pair;
        CardCombination combination;
        List<Card[]> pairs;
        List<Card[]> triples;

        // The list is reused across builds, so old combinations are cleared instead of appended
        // to.
        List<CardCombination> existing = combinations;
        if (existing == null) {
            combinations = new List<CardCombination>();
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
                    triple[0] = CenterCards[i];
                    triple[1] = CenterCards[j];
                    triple[2] = CenterCards[k];
                    triples.Add(triple);
                }
            }
        }

        int holeCount = HoleCards.Count;

        pairs = new List<Card[]>();

        for (i = 0; i < holeCount; ++i) {
            for (j = i + 1; j < holeCount; ++j) {
                pair = new Card[2];
                pair[0] = HoleCards[i];
                pair[1] = HoleCards[j];
                pairs.Add(pair);
            }
        }

        foreach (Card[] tripleCards in triples) {
            foreach (Card[] pairCards in pairs) {
                combination = new CardCombination(new List<Card>(tripleCards), new List<Card>(pairCards));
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
                        cmp_result = combinations[i].Compare(combinations[j]);
                    }
                    catch (Exception ex) {
                        throw new CardCombination.CombinationException(string.Format("Error comparing combination with error message {0}", ex.Message));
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
        // comparison tied or none ran, BestCombination becomes null. A later key replaces the pick
        // only with strictly more wins.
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
            BestCombination = null;
        }
    }

    /// <summary>
    /// comparison with other PocketCombinations object
    /// </summary>
    public override int CompareWith(ICardCombination csc) {
        // Only the exact same runtime type is accepted, so derived types are rejected.
        if (csc.GetType() == this.GetType()) {
            return Compare((PocketCombinations)csc);
        }
        throw new CardCombination.CombinationException(string.Format("Cannot compare two card combinations because of combination type mismatch, type1: {0}, type2: {1}",
            GetType(), csc.GetType()));
    }

    /// <summary>
    /// compares two PocketCombinations objects by their best 5 card combinations
    /// </summary>
    public int Compare(PocketCombinations csc) {
        // Both sides need a BestCombination, or this throws.
        CardCombination poc1, poc2;
        poc1 = this.BestCombination;
        if (poc1 != null) {
            poc2 = csc.BestCombination;
            if (poc2 != null) {
                return poc1.Compare(poc2);
            }
        }
        throw new CardCombination.CombinationException("One of the resulting combos is null");
    }
}
