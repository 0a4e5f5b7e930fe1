/*
 * Holds one parsed poker hand and rewrites it from a source site's layout into a target export
 * format. The hand's data is the blinds, seats, one ArrayList of ActionParserBase per street plus
 * showdown and summary lists, and error state in HasError and ErrorLog. The copy constructor
 * deep-clones a hand, cleans player names, then picks a chain of transforms from the target format
 * and Source. Those transforms rebuild summary lines, rework raise and all-in amounts, format
 * board cards and split pots into main and side pots. Most steps look up actions by
 * ArrayList.IndexOf with a kind code or a player name, and they mutate the shared lists in place,
 * so the order of calls matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;

/// <summary>
/// Mutable hand record; every transform below edits these public fields and lists directly rather
/// than returning new data.
/// </summary>
public class HandData
{
	/// <summary>
	/// Int codes handed to ArrayList.IndexOf to find the first action of a kind. ArrayList matches
	/// through each element's Equals, so whether an element matches an int or a player-name string
	/// depends on how the action types compare themselves to such values.
	/// </summary>
	private const int DealtKind = 0;

	private const int RaiseKind = 9;

	private const int UncalledBetReturnedKind = 13;

	private const int CollectedKind = 17;

	private const int TotalPotKind = 21;

	public ExporterKind Source;

	public string TableName;

	public long HandId;

	public float SmallBlind;

	public float BigBlind;

	public string GameType;

	public string LimitType;

	public DateTime PlayedAt;

	public string Description;

	public int ButtonSeat;

	public int PlayerCount;

	public int TableSize;

	public bool HasAnte;

	public float AnteAmount;

	public List<float> Amounts;

	public float ReportedTotal;

	public string CurrencySymbol;

	public string CurrencyCode;

	/// <summary>
	/// Seat objects, searched by player name with IndexOf in several methods, so seat names and
	/// action player names must stay spelled the same.
	/// </summary>
	public ArrayList Seats;

	public ArrayList PreflopActions;

	public ArrayList FlopActions;

	public ArrayList TurnActions;

	public ArrayList RiverActions;

	public ArrayList ShowdownActions;

	public ArrayList SummaryActions;

	/// <summary>
	/// Set by many steps; once true it is never cleared by code in this class.
	/// </summary>
	public bool HasError;

	/// <summary>
	/// Accumulates human-readable messages; most writers append, but PrepareHand resets it and
	/// BuildSummaryActions overwrites it when every list is null.
	/// </summary>
	public string ErrorLog;

	public bool IsTournament;

	public bool IsFlagged;

	public bool HasRefunds;

	public HandOptions Options;

	public ActionDetails Metadata;

	public Dictionary<int, Dictionary<string, float>> PotContributions;

	public float RunningTotal;

	internal string DeletedReason;

	/// <summary>
	/// Normalises shared hand-level data before export. It resolves the currency and pushes it to
	/// seats and actions, drops a player dealt no cards, and for the ante site derives the ante,
	/// checks totals and moves the button. ErrorLog is reset first so the messages from this run
	/// start clean.
	/// </summary>
	public void PrepareHand(ExporterKind target)
	{
		ErrorLog = "";
		if (!string.IsNullOrEmpty(Description))
		{
			// Order of replacements matters: "Holdem - [NL]" first becomes "Holdem (NL]" and ends
			// as "Holdem (NL)"; replacing "-" first would leave a double space before the bracket.
			Description = Description.Replace("- [", "(").Replace("-", " ").Replace("[", "(").Replace("]", ")");
		}
		// Currency is resolved in priority order: a present code wins; otherwise a present symbol
		// yields the code; otherwise the first seat supplies both; with no seats the symbol falls
		// back to "$".
		if (string.IsNullOrEmpty(CurrencyCode))
		{
			if (string.IsNullOrEmpty(CurrencySymbol))
			{
				if (Seats != null && Seats.Count > 0)
				{
					CurrencySymbol = ((Seat)Seats[0]).CurrencySymbol;
					CurrencyCode = ((Seat)Seats[0]).CurrencyCode;
				}
				else
				{
					CurrencySymbol = "$";
					CurrencyCode = CurrencyHelper.CodeFor(CurrencySymbol);
				}
			}
			else
			{
				CurrencyCode = CurrencyHelper.CodeFor(CurrencySymbol);
			}
		}
		// Covers the case where only the code was known, deriving the symbol from it.
		if (string.IsNullOrEmpty(CurrencySymbol))
		{
			CurrencySymbol = CurrencyHelper.SymbolFor(CurrencyCode);
		}
		if (Seats != null)
		{
			foreach (Seat seat in Seats)
			{
				seat.CurrencyCode = CurrencyCode;
				seat.CurrencySymbol = CurrencySymbol;
			}
		}
		// Showdown actions are not in this set, so they keep whatever symbol they already had.
		foreach (ArrayList list in new ArrayList[] { PreflopActions, FlopActions, TurnActions, RiverActions, SummaryActions })
		{
			if (list == null)
			{
				continue;
			}
			foreach (ActionParserBase action in list)
			{
				action.CurrencySymbol = CurrencySymbol;
			}
		}
		if (PreflopActions != null)
		{
			// Finds the first action matching the dealt code; if it carries no cards, every action
			// matching that player's name is removed from preflop through river and the summary.
			// Each removal re-searches from the start because indexes shift.
			int dealtIndex = PreflopActions.IndexOf(DealtKind);
			if (dealtIndex >= 0 && string.IsNullOrEmpty(((ActionParserBase)PreflopActions[dealtIndex]).Cards))
			{
				string player = ((ActionParserBase)PreflopActions[dealtIndex]).PlayerName;
				foreach (ArrayList list in new ArrayList[] { PreflopActions, FlopActions, TurnActions, RiverActions, SummaryActions })
				{
					if (list == null)
					{
						continue;
					}
					int index = list.IndexOf(player);
					while (index >= 0)
					{
						list.RemoveAt(index);
						index = list.IndexOf(player);
					}
				}
			}
		}
		// DistributeAnte must run before CheckTotals, because the bet total used by CheckTotals
		// adds antes from HasAnte and AnteAmount, which DistributeAnte sets. Both are no-ops
		// unless the target is the ante site.
		DistributeAnte(target);
		if (!CheckTotals(target))
		{
			HasError = true;
		}
		// Moves the button one seat forward with wraparound: ButtonSeat 6 at TableSize 6 becomes
		// 7, then 7 − 6 = 1.
		if (target == ExporterKind.AnteSite)
		{
			int nextButton = ButtonSeat + 1;
			ButtonSeat = nextButton;
			if (nextButton > TableSize)
			{
				ButtonSeat = nextButton - TableSize;
			}
		}
		// PlayerCount is overwritten only when seats exist; with no seats it keeps its earlier
		// value.
		if (Seats != null && Seats.Count > 0)
		{
			PlayerCount = Seats.Count;
		}
	}

	/// <summary>
	/// Creates missing flop, turn and river lists from the summary's board line so a summary-only
	/// hand still shows streets. Lists that already exist are left untouched.
	/// </summary>
	public void ExtractBoardCards()
	{
		if (SummaryActions == null)
		{
			return;
		}
		// -1 means no board line was seen; 0 means an empty board, which ends the scan.
		int streets = -1;
		foreach (ActionParserBase action in SummaryActions)
		{
			if (action.Kind != ActionKind.SummaryBoard)
			{
				continue;
			}
			string board = action.Cards;
			if (string.IsNullOrEmpty(board))
			{
				streets = 0;
				break;
			}
			// "10" becomes "T" so a ten counts as one two-character token like other cards; a
			// board of "Ah Kd 7c 2s" yields 4 matches, so streets = 2 and flop and turn lists are
			// created.
			board = board.Replace("10", "T");
			MatchCollection cards = Regex.Matches(board, "[^\\s]{2,3}(?:\\s|$)");
			// Counts other than 3, 4 or 5 leave streets unchanged, so nothing is created for them.
			switch (cards.Count)
			{
			case 3:
				streets = 1;
				break;
			case 4:
				streets = 2;
				break;
			case 5:
				streets = 3;
				break;
			}
			if (streets > 0 && FlopActions == null)
			{
				FlopActions = new ArrayList();
				PatternActionParser flop = new PatternActionParser("");
				flop.Kind = ActionKind.StreetCards;
				flop.Text = "FLOP";
				flop.Cards = string.Format("[{0} {1} {2}]", cards[0].Value, cards[1].Value, cards[2].Value);
				FlopActions.Add(flop);
			}
			if (streets > 1 && TurnActions == null)
			{
				TurnActions = new ArrayList();
				PatternActionParser turn = new PatternActionParser("");
				turn.Kind = ActionKind.StreetCards;
				turn.Text = "TURN";
				turn.Cards = string.Format("[{0} {1} {2}][{3}]", cards[0].Value, cards[1].Value, cards[2].Value, cards[3].Value);
				TurnActions.Add(turn);
			}
			if (streets > 2 && RiverActions == null)
			{
				RiverActions = new ArrayList();
				PatternActionParser river = new PatternActionParser("");
				river.Kind = ActionKind.StreetCards;
				river.Text = "RIVER";
				river.Cards = string.Format("[{0} {1} {2} {3}][{4}]", cards[0].Value, cards[1].Value, cards[2].Value, cards[3].Value, cards[4].Value);
				RiverActions.Add(river);
			}
		}
	}

	/// <summary>
	/// Adds a returned uncalled bet back into the summary winnings of the player it went to. The
	/// scan keeps the returned bet from the latest list that has one, taking only the first such
	/// action in each list.
	/// </summary>
	public void AddUncalledBetToSummary()
	{
		string player = null;
		float amount = 0f;
		foreach (ArrayList list in new ArrayList[] { PreflopActions, FlopActions, TurnActions, RiverActions, ShowdownActions })
		{
			if (list == null)
			{
				continue;
			}
			int index = list.IndexOf(UncalledBetReturnedKind);
			if (index > -1)
			{
				player = ((ActionParserBase)list[index]).PlayerName;
				amount = ((ActionParserBase)list[index]).Amount;
			}
		}
		// Returns of a cent or less are ignored, as are hands without a summary.
		if (string.IsNullOrEmpty(player) || Math.Abs(amount) <= 0.01 || SummaryActions == null)
		{
			return;
		}
		bool added = false;
		// Walks every summary entry matching the player's name and credits the first win entry
		// found.
		int summaryIndex = SummaryActions.IndexOf(player, 0);
		while (summaryIndex > -1 && !added)
		{
			ActionParserBase summary = (ActionParserBase)SummaryActions[summaryIndex];
			if (IsSummaryWin(summary.Kind))
			{
				summary.Amount += amount;
				added = true;
			}
			summaryIndex = SummaryActions.IndexOf(player, summaryIndex + 1);
		}
		// With no win entry for the player, a collected entry is appended so the returned amount
		// still appears.
		if (!added)
		{
			PartyPokerAction collected = new PartyPokerAction("");
			collected.PlayerName = player;
			collected.Kind = ActionKind.SummaryCollected;
			collected.Amount = amount;
			collected.IsAllIn = false;
			collected.CurrencySymbol = CurrencySymbol;
			SummaryActions.Add(collected);
		}
	}

	/// <summary>
	/// Builds the summary for the PokerStars-style export path. It posts the summary winnings as
	/// Collected actions on the last street, inserts blind posts, builds per-seat text and runs
	/// ProcessStreet over each street. It then checks the total-pot line against a rake it computes
	/// itself.
	/// </summary>
	public void BuildHandSummary()
	{
		// contributions holds each seat's chips put in over the hand, fed by ProcessStreet.
		// seatTexts holds per seat number the three parts: seat label, position tags, and how the
		// hand ended for that seat.
		Dictionary<string, float> contributions = new Dictionary<string, float>();
		Dictionary<int, string[]> seatTexts = new Dictionary<int, string[]>();
		Dictionary<string, float> winnings = CollectSummaryWinnings();
		if (winnings.Count > 0)
		{
			// Winners are posted on the latest list that exists, preferring showdown. For Tiger
			// the showdown is skipped: in the copy constructor SetSidePotInfo has already written
			// main and side Collected actions there before this runs.
			ArrayList target = ShowdownActions ?? RiverActions ?? TurnActions ?? FlopActions ?? PreflopActions;
			if (target != null && (Source != ExporterKind.Tiger || target != ShowdownActions))
			{
				foreach (string player in winnings.Keys)
				{
					if (!SetCollectedAmount(target, player, winnings[player]))
					{
						ActionItem collected = new ActionItem();
						collected.Kind = ActionKind.Collected;
						collected.PlayerName = player;
						collected.Amount = winnings[player];
						collected.CurrencySymbol = CurrencySymbol;
						target.Add(collected);
					}
				}
			}
		}
		else
		{
			HasError = true;
			ErrorLog = ErrorLog + "Maybe unfinished hand, no winners";
		}
		// Removes street-level Collected actions for players who already have one on the showdown,
		// so no win is shown twice.
		RemoveStreetCollections();
		if (Seats != null)
		{
			if (PreflopActions == null)
			{
				PreflopActions = new ArrayList();
			}
			foreach (Seat seat in Seats)
			{
				// Dictionary.Add throws if two seats share a name or a seat number.
				contributions.Add(seat.Name, 0f);
				string[] text = new string[3];
				seatTexts.Add(seat.Number, text);
				text[0] = "Seat " + seat.Number;
				if (ButtonSeat == seat.Number)
				{
					text[1] = " (button)";
				}
				// Tiger and TonyBet hands already carry blind posts in their actions, so none are
				// inserted for them.
				bool insertBlinds = Source != ExporterKind.Tiger && Source != ExporterKind.TonyBet;
				// A seat is tagged as a blind when its posted amount equals the blind to the cent
				// after rounding; if the small and big blind are equal a seat gets both tags.
				if (Math.Abs(Math.Round((double)seat.PostedAmount - (double)SmallBlind, 2)) < 0.01)
				{
					text[1] = text[1] + " (small blind)";
					if (insertBlinds)
					{
						ActionItem smallBlind = new ActionItem("");
						smallBlind.PlayerName = seat.Name;
						smallBlind.Kind = ActionKind.SmallBlind;
						smallBlind.Amount = seat.PostedAmount;
						// Each insert goes to index 0, so the last blind inserted ends up first in
						// preflop, for example a big blind from a later seat ahead of an earlier
						// seat's small blind.
						PreflopActions.Insert(0, smallBlind);
					}
				}
				if (Math.Abs(Math.Round((double)seat.PostedAmount - (double)BigBlind, 2)) < 0.01)
				{
					text[1] = text[1] + " (big blind)";
					if (insertBlinds)
					{
						ActionItem bigBlind = new ActionItem("");
						bigBlind.PlayerName = seat.Name;
						bigBlind.Kind = ActionKind.BigBlind;
						bigBlind.Amount = seat.PostedAmount;
						PreflopActions.Insert(0, bigBlind);
					}
				}
			}
		}
		// LimitType must be non-null here. Each check looks at the possibly rewritten value, and
		// none of the new names contains a later token, so at most one rewrite sticks.
		if (LimitType.Contains("NL"))
		{
			LimitType = "No Limit";
		}
		if (LimitType.Contains("PL"))
		{
			LimitType = "Pot Limit";
		}
		if (LimitType.Contains("FL"))
		{
			LimitType = "Fixed Limit";
		}
		float returned = 0f;
		float deadBlinds = 0f;
		if (PreflopActions != null)
		{
			// Streets must be processed in order: ProcessStreet adds each street's totals into
			// contributions after the street, and the fold text for preflop reads those totals.
			ProcessStreet(PreflopActions, contributions, seatTexts, ref returned);
			foreach (ActionParserBase action in PreflopActions)
			{
				// Dead blinds are summed separately because they are money in the pot that no
				// seat's contribution covers.
				if (action != null && action.Kind == ActionKind.DeadBlind)
				{
					deadBlinds += action.Amount;
				}
			}
		}
		if (FlopActions != null)
		{
			ProcessStreet(FlopActions, contributions, seatTexts, ref returned);
		}
		if (TurnActions != null)
		{
			ProcessStreet(TurnActions, contributions, seatTexts, ref returned);
		}
		if (RiverActions != null)
		{
			ProcessStreet(RiverActions, contributions, seatTexts, ref returned);
		}
		if (SummaryActions == null)
		{
			return;
		}
		// Walks the summary once, recomputing the total-pot line and rewriting seat-bearing
		// entries into the tab-separated seat text.
		foreach (ActionParserBase action in SummaryActions)
		{
			// The TotalPot action's Amount holds the rake. For Tiger and TonyBet the line is left
			// unchanged.
			if (action.Kind == ActionKind.TotalPot)
			{
				if (Source == ExporterKind.Tiger || Source == ExporterKind.TonyBet)
				{
					continue;
				}
				float pot = 0f;
				foreach (float contribution in contributions.Values)
				{
					pot += contribution;
				}
				pot += deadBlinds;
				float reportedRake = action.Amount;
				float won = 0f;
				foreach (float winning in winnings.Values)
				{
					won += winning;
				}
				// Rake is everything put in minus everything won. Example: contributions 10.00
				// plus 0.50 dead, winners 10.00, so rake = 0.50. A reported 0.45 differs by more
				// than 0.0098, so the difference is logged and the Amount becomes 0.50.
				float rake = pot - won;
				if (Math.Abs(rake - reportedRake) > 0.0098)
				{
					ErrorLog = ErrorLog + string.Format("Calculated rake = {0:#0.00}, hand history rake = {1:#0.00}", rake, reportedRake);
					action.Amount = rake;
				}
				// The text shows the pot net of rake, so in the example above it reads the symbol
				// followed by 10.00.
				pot -= action.Amount;
				action.Text = string.Format("{0}{1:#0.00}", action.CurrencySymbol, pot);
			}
			else if (IsSummarySeatKind(action.Kind))
			{
				ApplySeatText(action, seatTexts);
			}
		}
	}

	/// <summary>
	/// Turns each raise into the chips newly added by the raiser. The raise text holds the
	/// raised-to total; the raiser's amounts above half a cent on all earlier streets, and before
	/// the raise on this street, are subtracted from it.
	/// </summary>
	public void ComputeStreetContributions()
	{
		ArrayList[] streets = StreetLists();
		for (int street = 0; street < streets.Length; street++)
		{
			ArrayList actions = streets[street];
			if (actions == null)
			{
				continue;
			}
			int raiseIndex = actions.IndexOf(RaiseKind, 0);
			while (raiseIndex > -1)
			{
				ActionParserBase raise = (ActionParserBase)actions[raiseIndex];
				raise.Text = raise.Text.Replace("€", "");
				// float.Parse uses the current culture, so the text, after the euro sign is
				// removed, must parse there.
				float raisedTo = float.Parse(raise.Text);
				float previous = 0f;
				for (int earlier = 0; earlier <= street; earlier++)
				{
					int end = earlier == street ? raiseIndex : streets[earlier].Count;
					for (int i = 0; i < end; i++)
					{
						ActionParserBase action = (ActionParserBase)streets[earlier][i];
						if (action.Amount > 0.005 && !string.IsNullOrEmpty(action.PlayerName) && action.PlayerName.Equals(raise.PlayerName))
						{
							previous += action.Amount;
						}
					}
				}
				// Example: the raiser posted a 2 blind and raises to 6 on the same street, so
				// previous = 2 and Amount = 4.
				raise.Amount = raisedTo - previous;
				raiseIndex = actions.IndexOf(RaiseKind, raiseIndex + 1);
			}
		}
	}

	/// <summary>
	/// Converts each raise from a street total into the increment over what the raiser had already
	/// put in on that street. Blinds count only on preflop. Example: big blind 2, then a raise with
	/// Amount 8 becomes 6, and the running total for that player becomes 8.
	/// </summary>
	public void ComputeNetAmounts()
	{
		ArrayList[] streets = StreetLists();
		for (int street = 0; street < streets.Length; street++)
		{
			if (streets[street] == null)
			{
				continue;
			}
			Dictionary<string, float> totals = new Dictionary<string, float>();
			foreach (ActionParserBase action in streets[street])
			{
				ActionKind kind = action.Kind;
				bool blind = street == 0 && (kind == ActionKind.SmallBlind || kind == ActionKind.BigBlind || kind == ActionKind.PostSmallAndBig);
				if (kind == ActionKind.Call || kind == ActionKind.Bet || blind)
				{
					AddAmount(totals, action.PlayerName, action.Amount);
				}
				else if (kind == ActionKind.Raise)
				{
					action.Text = action.Text.Replace("€", "").Replace("$", "");
					float previous = totals.ContainsKey(action.PlayerName) ? totals[action.PlayerName] : 0f;
					action.Amount = action.Amount - previous;
					AddAmount(totals, action.PlayerName, action.Amount);
				}
			}
			GC.Collect();
		}
	}

	/// <summary>
	/// For each returned uncalled bet on a street, adjusts the first summary entry found for the
	/// same player. A showed-and-won entry gets a refunded entry inserted before it with its cards
	/// and text. A showed-and-lost entry turns into a refund of the returned amount. A collected
	/// entry has the amount added. Any other kind is left as is.
	/// </summary>
	public void MergeActionsIntoSummary()
	{
		foreach (ArrayList street in StreetLists())
		{
			if (street == null || SummaryActions == null)
			{
				continue;
			}
			int index = street.IndexOf(UncalledBetReturnedKind);
			while (index > -1)
			{
				ActionParserBase returned = (ActionParserBase)street[index];
				int summaryIndex = SummaryActions.IndexOf(returned.PlayerName);
				if (summaryIndex > -1)
				{
					ActionParserBase summary = (ActionParserBase)SummaryActions[summaryIndex];
					if (summary.Kind == ActionKind.SummaryShowedAndWon)
					{
						PartyPokerAction refund = new PartyPokerAction(returned);
						refund.Kind = ActionKind.SummaryRefunded;
						refund.Cards = summary.Cards;
						refund.Text = summary.Text;
						SummaryActions.Insert(summaryIndex, refund);
					}
					else if (summary.Kind == ActionKind.SummaryShowedAndLost)
					{
						summary.Kind = ActionKind.SummaryRefunded;
						summary.Amount = returned.Amount;
					}
					else if (summary.Kind == ActionKind.SummaryCollected)
					{
						summary.Amount += returned.Amount;
					}
				}
				index = street.IndexOf(UncalledBetReturnedKind, index + 1);
			}
		}
	}

	/// <summary>
	/// True when at least one seat name is exactly "Player" followed by digits, e.g. "Player12" but
	/// not "Player 12". Each seat name must be non-null for Regex.Match.
	/// </summary>
	public bool HasPlayerNumberSeats()
	{
		if (Seats == null || Seats.Count == 0)
		{
			return false;
		}
		Regex playerNumber = new Regex("^Player\\d+$");
		int count = 0;
		foreach (Seat seat in Seats)
		{
			if (playerNumber.Match(seat.Name).Success)
			{
				count++;
			}
		}
		return count > 0;
	}

	/// <summary>
	/// Win and refund summary texts in the tab-separated "Seat N, position, detail" form are cut to
	/// the third field. Texts with fewer than three fields keep their full value.
	/// </summary>
	public void TrimActionText()
	{
		if (SummaryActions == null)
		{
			return;
		}
		foreach (ActionParserBase action in SummaryActions)
		{
			if (IsSummaryWin(action.Kind) || action.Kind == ActionKind.SummaryRefunded)
			{
				string[] parts = action.Text.Split(new string[] { "\t" }, StringSplitOptions.None);
				if (parts.Length >= 3)
				{
					action.Text = parts[2];
				}
			}
		}
	}

	/// <summary>
	/// Sets the game type from the description's hi/lo or hi tag, or otherwise from any dealt or
	/// showed-and-won hand holding four card tokens. If nothing matches, GameType is left as it
	/// was. Description must be non-null.
	/// </summary>
	public void DetectGameType()
	{
		if (Description.ToLower().Contains("(hi/lo)"))
		{
			GameType = "Omaha Hi/Lo";
		}
		else if (Description.ToLower().Contains("(hi)"))
		{
			GameType = "Omaha";
		}
		else
		{
			Regex word = new Regex("\\w+");
			if (HasFourCards(PreflopActions, ActionKind.Dealt, word) || HasFourCards(SummaryActions, ActionKind.SummaryShowedAndWon, word))
			{
				GameType = "Omaha";
			}
		}
	}

	/// <summary>
	/// Builds a full summary for GG hands, which arrive with results on the streets. It walks the
	/// action lists collecting per-player state. Shows move to the showdown and collects become
	/// summary win entries, then the total-pot line is added, side pots are worked out, and one
	/// summary line is emitted per seat.
	/// </summary>
	public void BuildSummaryActions()
	{
		if (ShowdownActions == null && RiverActions == null && TurnActions == null && FlopActions == null && PreflopActions == null)
		{
			HasError = true;
			ErrorLog = "All action lists are empty";
			return;
		}
		Dictionary<string, PlayerSummary> summaries = new Dictionary<string, PlayerSummary>();
		// Actions to remove from street lists after the walk; removing inside the foreach would
		// make the enumerator throw.
		Dictionary<ArrayList, List<ActionParserBase>> moved = new Dictionary<ArrayList, List<ActionParserBase>>();
		// Lets the walk skip actions already visited or newly created, such as a Shows appended to
		// an existing showdown list that the loop reaches later.
		List<ActionParserBase> handled = new List<ActionParserBase>();
		float totalWon = 0f;
		// This array is taken once, so a showdown list created during the walk is not itself
		// walked.
		foreach (ArrayList list in new ArrayList[] { PreflopActions, FlopActions, TurnActions, RiverActions, ShowdownActions })
		{
			if (list == null)
			{
				continue;
			}
			// Per-list bet totals per player: calls, blinds and bets add, a raise replaces the
			// total with its raised-to Amount, and a returned bet subtracts.
			Dictionary<string, float> bets = new Dictionary<string, float>();
			foreach (ActionParserBase action in list)
			{
				if (handled.Contains(action))
				{
					continue;
				}
				string player = action.PlayerName;
				switch (action.Kind)
				{
				case ActionKind.Call:
				case ActionKind.SmallBlind:
				case ActionKind.BigBlind:
				case ActionKind.Bet:
				{
					PlayerSummary summary = GetSummary(summaries, player);
					AddAmount(bets, player, action.Amount);
					summary.LastKind = action.Kind;
					if (action.Kind == ActionKind.SmallBlind)
					{
						summary.BlindType = 1;
					}
					if (action.Kind == ActionKind.BigBlind)
					{
						summary.BlindType = 2;
					}
					break;
				}
				case ActionKind.Check:
					GetSummary(summaries, player).LastKind = action.Kind;
					break;
				case ActionKind.Fold:
				{
					// The fold's street is chosen by list identity; a fold found on the showdown
					// list gets an empty street text.
					string street = "";
					if (list == PreflopActions)
					{
						street = "before Flop";
					}
					if (list == FlopActions)
					{
						street = "on the Flop";
					}
					if (list == TurnActions)
					{
						street = "on the Turn";
					}
					if (list == RiverActions)
					{
						street = "on the River";
					}
					PlayerSummary summary = GetSummary(summaries, player);
					summary.LastKind = ActionKind.SummaryFolded;
					summary.SummaryText = street;
					break;
				}
				case ActionKind.Raise:
					GetSummary(summaries, player).LastKind = action.Kind;
					bets[player] = action.Amount;
					action.Text = CurrencySymbol + action.Text;
					break;
				case ActionKind.UncalledBetReturned:
					GetSummary(summaries, player);
					AddAmount(bets, player, -action.Amount);
					break;
				case ActionKind.Shows:
				{
					PlayerSummary summary = GetSummary(summaries, player);
					summary.LastKind = ActionKind.Shows;
					summary.Cards = action.Cards;
					summary.SummaryText = action.Text;
					// A show on a street is duplicated into the showdown and the original queued
					// for removal, so cards appear only once.
					if (list != ShowdownActions)
					{
						AddMoved(moved, list, action);
						if (ShowdownActions == null)
						{
							ShowdownActions = new ArrayList();
						}
						NetworkActionParser shows = new NetworkActionParser("");
						shows.Kind = ActionKind.Shows;
						shows.PlayerName = player;
						shows.Cards = action.Cards;
						shows.Text = action.Text;
						shows.CurrencySymbol = CurrencySymbol;
						ShowdownActions.Add(shows);
						handled.Add(shows);
					}
					break;
				}
				case ActionKind.SummaryCollected:
				{
					PlayerSummary summary = GetSummary(summaries, player);
					if (SummaryActions == null)
					{
						SummaryActions = new ArrayList();
					}
					// totalWon feeds the rake stored on the total-pot line below.
					totalWon += action.Amount;
					// A player who showed before collecting becomes showed-and-won with the shown
					// cards and text; otherwise the collect is copied as a plain collected entry.
					if (summary.LastKind == ActionKind.Shows)
					{
						summary.LastKind = ActionKind.SummaryShowedAndWon;
						NetworkActionParser won = new NetworkActionParser("");
						won.Kind = ActionKind.SummaryShowedAndWon;
						won.Amount = action.Amount;
						won.PlayerName = player;
						won.Cards = summary.Cards;
						won.Text = summary.SummaryText;
						won.CurrencySymbol = CurrencySymbol;
						SummaryActions.Add(won);
						handled.Add(won);
					}
					else
					{
						summary.LastKind = ActionKind.SummaryCollected;
						NetworkActionParser collected = new NetworkActionParser(action);
						SummaryActions.Add(collected);
						handled.Add(collected);
					}
					AddMoved(moved, list, action);
					break;
				}
				}
				handled.Add(action);
			}
			// Each list's bets are folded into the players' hand totals once that list is done.
			foreach (string player in bets.Keys)
			{
				if (summaries.ContainsKey(player))
				{
					summaries[player].TotalBet += bets[player];
				}
				else
				{
					Module1.WriteLog(string.Format("HandData::convertGGToStars() - HandId: {0} - cannot find user \"{1}\" in users summaries", HandId, player));
				}
			}
		}
		try
		{
			foreach (ArrayList list in moved.Keys)
			{
				if (moved[list] != null)
				{
					foreach (ActionParserBase action in moved[list])
					{
						list.Remove(action);
					}
				}
			}
		}
		catch (Exception)
		{
		}
		float totalBet = 0f;
		foreach (PlayerSummary summary in summaries.Values)
		{
			totalBet += summary.TotalBet;
		}
		if (SummaryActions == null)
		{
			SummaryActions = new ArrayList();
		}
		NetworkActionParser pot = new NetworkActionParser("");
		pot.Kind = ActionKind.TotalPot;
		// The pot line's Amount is the rake and its text the gross pot. Example: bets 20.00 and
		// winnings 19.00 give Amount 1.00 and text with the symbol and 20.00. It goes to index 0
		// so it leads the summary.
		pot.Amount = totalBet - totalWon;
		pot.Text = string.Format("{0}{1:#0.00}", CurrencySymbol, totalBet);
		pot.CurrencySymbol = CurrencySymbol;
		SummaryActions.Insert(0, pot);
		// If side-pot work fails, the existing win entries are copied as Collected actions into
		// the showdown further down so wins still show there.
		bool sidePotFailed = false;
		try
		{
			SetSidePotInfo();
		}
		catch (Exception ex)
		{
			Module1.WriteLog(string.Format("HandData::convertGGToStars()->setSidePotInfo()(Source == GG) for hand #{0} ended with exception \"{1}\"", HandId, ex.Message));
			sidePotFailed = true;
		}
		if (SummaryActions == null)
		{
			SummaryActions = new ArrayList();
		}
		// Seats must be non-null here. Only seats with a recorded summary get lines; non-winners
		// get a fold, a showed-and-lost or a muck line.
		foreach (Seat seat in Seats)
		{
			if (!summaries.ContainsKey(seat.Name))
			{
				continue;
			}
			PlayerSummary summary = summaries[seat.Name];
			if (!IsSummaryWin(summary.LastKind))
			{
				string seatText = string.Format("Seat {0}\t{1}\t{2}", seat.Number, GetPositionText(seat, summary), summary.SummaryText);
				if (summary.LastKind == ActionKind.SummaryFolded)
				{
					NetworkActionParser folded = new NetworkActionParser("");
					folded.PlayerName = seat.Name;
					folded.Kind = ActionKind.SummaryFolded;
					folded.Text = seatText;
					SummaryActions.Add(folded);
				}
				else if (summary.LastKind == ActionKind.Shows)
				{
					NetworkActionParser lost = new NetworkActionParser("");
					lost.PlayerName = seat.Name;
					lost.Kind = ActionKind.SummaryShowedAndLost;
					lost.Cards = summary.Cards;
					lost.Text = seatText;
					SummaryActions.Add(lost);
				}
				else
				{
					NetworkActionParser mucks = new NetworkActionParser("");
					NetworkActionParser mucked = new NetworkActionParser("");
					mucks.Kind = ActionKind.Mucks;
					mucks.PlayerName = seat.Name;
					mucked.Kind = ActionKind.SummaryMucked;
					mucked.PlayerName = seat.Name;
					mucked.Text = seatText;
					if (ShowdownActions == null)
					{
						ShowdownActions = new ArrayList();
					}
					ShowdownActions.Add(mucks);
					SummaryActions.Add(mucked);
				}
			}
			else
			{
				// For winners, the first summary entry matching the seat's name is either mirrored
				// to the showdown or has its text set from the player's summary.
				int summaryIndex = SummaryActions.IndexOf(seat.Name);
				if (summaryIndex <= -1)
				{
					continue;
				}
				if (sidePotFailed)
				{
					ActionParserBase existing = (ActionParserBase)SummaryActions[summaryIndex];
					if (IsSummaryWin(existing.Kind))
					{
						NetworkActionParser collected = new NetworkActionParser("");
						collected.Kind = ActionKind.Collected;
						collected.PlayerName = seat.Name;
						collected.Amount = existing.Amount;
						collected.CurrencySymbol = existing.CurrencySymbol;
						if (ShowdownActions == null)
						{
							ShowdownActions = new ArrayList();
						}
						ShowdownActions.Add(collected);
					}
				}
				else
				{
					((ActionParserBase)SummaryActions[summaryIndex]).Text = summary.SummaryText;
				}
			}
		}
		// Prefixes every win entry with seat number and position in the same tab-separated form.
		// At the first winner without a seat it logs and returns, leaving later entries
		// unprefixed.
		foreach (ActionParserBase action in SummaryActions)
		{
			if (!IsSummaryWin(action.Kind))
			{
				continue;
			}
			Seat seat = null;
			int seatIndex = Seats.IndexOf(action.PlayerName);
			if (seatIndex > -1)
			{
				seat = (Seat)Seats[seatIndex];
			}
			if (seat == null)
			{
				HasError = true;
				ErrorLog = ErrorLog + string.Format("\nCannot obtain seat info for player \"{0}\"", action.PlayerName);
				return;
			}
			action.Text = string.Format("Seat {0}\t{1}\t{2}", seat.Number, GetPositionText(seat, summaries[seat.Name]), action.Text);
		}
	}

	/// <summary>
	/// Sorts Seats in place with the seat comparer, which changes the order other methods see. It
	/// then records, per seated player, the index of their first preflop action among the counted
	/// kinds, resetting it when they fold.
	/// </summary>
	public bool ValidatePlayers()
	{
		Dictionary<string, int> firstActions = new Dictionary<string, int>();
		if (Seats != null)
		{
			Seats.Sort(new Seat.SeatComparer());
			foreach (Seat seat in Seats)
			{
				firstActions.Add(seat.Name, -1);
			}
		}
		int order = 0;
		if (PreflopActions != null)
		{
			foreach (ActionParserBase action in PreflopActions)
			{
				string player = action.PlayerName;
				switch (action.Kind)
				{
				case ActionKind.Call:
				case ActionKind.Check:
				case ActionKind.SmallBlind:
				case ActionKind.BigBlind:
				case ActionKind.PostSmallAndBig:
				case ActionKind.Bet:
				case ActionKind.Raise:
				case ActionKind.AllIn:
					if (!player.Equals("Unknown player") && firstActions.ContainsKey(player) && firstActions[player] == -1)
					{
						firstActions[player] = order;
					}
					order++;
					break;
				case ActionKind.Fold:
					if (!player.Equals("Unknown player") && firstActions.ContainsKey(player) && firstActions[player] != -1)
					{
						firstActions[player] = -1;
					}
					break;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Over every list, including showdown and summary, rewrites each raise's text as its Amount
	/// minus the highest total any player has put in so far in that list. Example: totals A 2 and B
	/// 1, and a raise with Amount 6, get text "$4"; "#0.##" drops trailing zeros.
	/// </summary>
	public void ComputeStreetAmounts()
	{
		foreach (ArrayList list in AllActionLists())
		{
			if (list == null)
			{
				continue;
			}
			Dictionary<string, float> totals = new Dictionary<string, float>();
			foreach (ActionParserBase action in list)
			{
				if (action == null)
				{
					continue;
				}
				string player = action.PlayerName;
				if (!string.IsNullOrEmpty(player) && !totals.ContainsKey(player))
				{
					totals.Add(player, 0f);
				}
				switch (action.Kind)
				{
				case ActionKind.Call:
				case ActionKind.SmallBlind:
				case ActionKind.BigBlind:
				case ActionKind.Bet:
				case ActionKind.AllIn:
					totals[player] += action.Amount;
					break;
				case ActionKind.Raise:
				{
					float highest = GetMaxAmount(totals);
					action.Text = string.Format("{0}{1:#0.##}", action.CurrencySymbol, action.Amount - highest);
					break;
				}
				case ActionKind.UncalledBetReturned:
					totals[player] -= action.Amount;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Runs only the winner-posting step of BuildHandSummary: posts summary winnings onto the
	/// latest list and removes duplicate street collects. When there are no winners it flags the
	/// hand as unfinished.
	/// </summary>
	public void AddCollectedToShowdown()
	{
		Dictionary<string, float> winnings = CollectSummaryWinnings();
		if (winnings.Count > 0)
		{
			ArrayList target = ShowdownActions ?? RiverActions ?? TurnActions ?? FlopActions ?? PreflopActions;
			if (target != null && (Source != ExporterKind.Tiger || target != ShowdownActions))
			{
				foreach (string player in winnings.Keys)
				{
					if (!SetCollectedAmount(target, player, winnings[player]))
					{
						ActionItem collected = new ActionItem();
						collected.Kind = ActionKind.Collected;
						collected.PlayerName = player;
						collected.Amount = winnings[player];
						target.Add(collected);
					}
				}
			}
		}
		else
		{
			HasError = true;
			ErrorLog = ErrorLog + "Maybe unfinished hand, no winners";
		}
		RemoveStreetCollections();
	}

	/// <summary>
	/// Builds the summary for TonyBet hands. It builds seat texts, normalises the limit name,
	/// processes each street and fixes all-in raise texts. It then adds a returned uncalled bet
	/// when the hand lacks one, writes main and side pot totals into the pot line, and posts
	/// refunds to the showdown.
	/// </summary>
	public void BuildTonyBetSummary()
	{
		Dictionary<string, float> contributions = new Dictionary<string, float>();
		Dictionary<int, string[]> seatTexts = new Dictionary<int, string[]>();
		Dictionary<string, float> winnings = CollectSummaryWinnings();
		if (winnings.Count <= 0)
		{
			HasError = true;
			ErrorLog = ErrorLog + "Maybe unfinished hand, no winners";
		}
		if (Seats != null)
		{
			if (PreflopActions == null)
			{
				PreflopActions = new ArrayList();
			}
			foreach (Seat seat in Seats)
			{
				contributions.Add(seat.Name, 0f);
				string[] text = new string[3];
				seatTexts.Add(seat.Number, text);
				text[0] = "Seat " + seat.Number;
				if (ButtonSeat == seat.Number)
				{
					text[1] = " (button)";
				}
				if (Math.Abs(Math.Round((double)seat.PostedAmount - (double)SmallBlind, 2)) < 0.01)
				{
					text[1] = text[1] + " (small blind)";
				}
				if (Math.Abs(Math.Round((double)seat.PostedAmount - (double)BigBlind, 2)) < 0.01)
				{
					text[1] = text[1] + " (big blind)";
				}
			}
		}
		// Tournament limit names are kept as they are with a trailing space added; cash names are
		// mapped from short or long forms.
		if (!IsTournament)
		{
			if (LimitType.Contains("NL") || LimitType.Contains("No"))
			{
				LimitType = "No Limit";
			}
			if (LimitType.Contains("PL") || LimitType.Contains("Pot"))
			{
				LimitType = "Pot Limit";
			}
			if (LimitType.Contains("FL") || LimitType.Contains("Fix") || LimitType.Contains("Fixed"))
			{
				LimitType = "Fixed Limit";
			}
		}
		else
		{
			LimitType = LimitType + " ";
		}
		float returned = 0f;
		foreach (ArrayList street in StreetLists())
		{
			if (street == null)
			{
				continue;
			}
			ProcessStreet(street, contributions, seatTexts, ref returned);
			Dictionary<string, float> streetTotals = new Dictionary<string, float>();
			float lastTotal = 0f;
			// Per-street pass that turns an all-in raise's Amount into a raised-to total.
			// lastTotal is the total of whoever acted last with money, not necessarily the highest
			// bet.
			foreach (ActionParserBase action in street)
			{
				ActionKind kind = action.Kind;
				string player = action.PlayerName;
				if (kind == ActionKind.Bet || kind == ActionKind.Call || kind == ActionKind.SmallBlind || kind == ActionKind.BigBlind)
				{
					AddAmount(streetTotals, player, action.Amount);
					lastTotal = streetTotals[player];
				}
				else if (kind == ActionKind.Raise)
				{
					if (action.IsAllIn && streetTotals.ContainsKey(player))
					{
						// Example: the player had 2 in this street, all-in Amount 10, lastTotal 6;
						// raisedTo = 12 and the text reads the symbol and 6.00.
						float raisedTo = streetTotals[player] + action.Amount;
						action.Amount = raisedTo;
						action.Text = string.Format("{0}{1:#0.00}", CurrencySymbol, Math.Round((double)raisedTo - (double)lastTotal, 2));
						streetTotals[player] = action.Amount;
					}
					else
					{
						streetTotals[player] = action.Amount;
					}
					lastTotal = streetTotals[player];
				}
			}
		}
		if (SummaryActions != null)
		{
			foreach (ActionParserBase action in SummaryActions)
			{
				if (IsSummarySeatKind(action.Kind))
				{
					ApplySeatText(action, seatTexts);
				}
			}
		}
		// The last street with more than one action is treated as where the hand ended; with every
		// list null lastStreet stays null and the loop below cannot run.
		ArrayList lastStreet = null;
		if (RiverActions != null && RiverActions.Count > 1)
		{
			lastStreet = RiverActions;
		}
		else if (TurnActions != null && TurnActions.Count > 1)
		{
			lastStreet = TurnActions;
		}
		else if (FlopActions != null && FlopActions.Count > 1)
		{
			lastStreet = FlopActions;
		}
		else if (PreflopActions != null)
		{
			lastStreet = PreflopActions;
		}
		int collectedIndex = 0;
		int position = 0;
		bool hasReturnedBet = false;
		Dictionary<string, float> lastBets = new Dictionary<string, float>();
		// Stops at an existing returned bet, since then nothing needs adding. collectedIndex keeps
		// the position of the last Collected seen before that.
		foreach (ActionParserBase action in lastStreet)
		{
			ActionKind kind = action.Kind;
			if (kind == ActionKind.UncalledBetReturned)
			{
				hasReturnedBet = true;
				break;
			}
			if (kind == ActionKind.Bet || kind == ActionKind.Call || kind == ActionKind.SmallBlind || kind == ActionKind.BigBlind)
			{
				AddAmount(lastBets, action.PlayerName, action.Amount);
			}
			else if (kind == ActionKind.Raise)
			{
				lastBets[action.PlayerName] = action.Amount;
			}
			else if (kind == ActionKind.Collected)
			{
				collectedIndex = position;
			}
			position++;
		}
		if (!hasReturnedBet)
		{
			float highest = 0f;
			float second = 0f;
			string leader = "";
			bool uniqueLeader = false;
			// Finds the highest and second-highest final bet with a 0.0001 tolerance; a tie at the
			// top clears uniqueLeader. Example: A 4 then B 10 gives highest 10, second 4, leader B
			// and an uncalled 6.
			foreach (string player in lastBets.Keys)
			{
				float bet = lastBets[player];
				if (highest < bet - 0.0001)
				{
					second = highest;
					highest = bet;
					leader = player;
					uniqueLeader = true;
				}
				else if (highest < bet + 0.0001)
				{
					uniqueLeader = false;
				}
				else if (second < bet - 0.0001)
				{
					second = bet;
				}
			}
			float uncalled = highest - second;
			// Only a single top bettor with a Collected after the first position gets a
			// returned-bet action.
			if (uniqueLeader && collectedIndex > 0)
			{
				TonyBetAction returnedBet = new TonyBetAction("");
				returnedBet.CurrencySymbol = CurrencySymbol;
				returnedBet.PlayerName = leader;
				returnedBet.Kind = ActionKind.UncalledBetReturned;
				returnedBet.Amount = uncalled;
				// The insert pushes the Collected one slot down; it is then replaced by a copy
				// whose amount is cut by the returned part. The pot line and the leader's summary
				// win are cut by the same amount.
				lastStreet.Insert(collectedIndex, returnedBet);
				TonyBetAction reduced = new TonyBetAction((ActionParserBase)lastStreet[collectedIndex + 1]);
				reduced.Amount = reduced.Amount - uncalled;
				lastStreet[collectedIndex + 1] = reduced;
				foreach (ActionParserBase action in SummaryActions)
				{
					if (action.Kind == ActionKind.TotalPot)
					{
						float pot = Module1.ParseAmount(action.Text) - uncalled;
						action.Text = pot.ToString();
					}
					if (IsSummaryWin(action.Kind) && action.PlayerName == leader)
					{
						action.Amount = action.Amount - uncalled;
					}
				}
			}
		}
		// Collected actions whose text holds a pot number mark a hand with split pots; only lists
		// with more than one action are checked.
		ArrayList[] lists = new ArrayList[] { PreflopActions, FlopActions, TurnActions, RiverActions, ShowdownActions };
		bool hasPotIndexes = false;
		foreach (ArrayList list in lists)
		{
			if (list == null || list.Count <= 1)
			{
				continue;
			}
			foreach (ActionParserBase action in list)
			{
				if (action.Kind == ActionKind.Collected && !string.IsNullOrEmpty(action.Text))
				{
					hasPotIndexes = true;
					break;
				}
			}
		}
		Dictionary<int, float> potAmounts = new Dictionary<int, float>();
		if (hasPotIndexes && SummaryActions != null && SummaryActions.Count > 1)
		{
			int potIndex = -1;
			int index = -1;
			foreach (ActionParserBase action in SummaryActions)
			{
				index++;
				if (action.Kind == ActionKind.TotalPot)
				{
					potIndex = index;
					break;
				}
			}
			if (potIndex != -1)
			{
				foreach (ArrayList list in lists)
				{
					if (list == null || list.Count <= 1)
					{
						continue;
					}
					foreach (ActionParserBase action in list)
					{
						if (action.Kind != ActionKind.Collected)
						{
							continue;
						}
						if (string.IsNullOrEmpty(action.Text))
						{
							action.Text = "0";
						}
						// Pot numbers must be integer text, with an empty text treated as pot 0,
						// the main pot. Amounts are summed per pot and the text becomes " main" or
						// " side".
						AddAmount(potAmounts, int.Parse(action.Text), action.Amount);
						action.Text = action.Text == "0" ? " main" : " side";
					}
				}
				ActionParserBase potAction = (ActionParserBase)SummaryActions[potIndex];
				string symbol = potAction.CurrencySymbol;
				// Pot 0 must exist or the lookup throws. Example: pot 0 with 5.5 and pot 1 with 2
				// add " Main pot $5.5. Side pot-1 $2." after the pot text, using default float
				// formatting.
				string potText = symbol + potAction.Text + " Main pot " + symbol + potAmounts[0] + ".";
				potAmounts.Remove(0);
				foreach (int sidePot in potAmounts.Keys)
				{
					potText = potText + " Side pot-" + sidePot + " " + symbol + potAmounts[sidePot] + ".";
				}
				((ActionParserBase)SummaryActions[potIndex]).Text = potText;
			}
		}
		// With refunds, winnings are written onto the showdown, updating a player's Collected or
		// appending one.
		if (HasRefunds && ShowdownActions != null)
		{
			foreach (string player in winnings.Keys)
			{
				if (!SetCollectedAmount(ShowdownActions, player, winnings[player]))
				{
					ActionItem collected = new ActionItem();
					collected.Kind = ActionKind.Collected;
					collected.PlayerName = player;
					collected.Amount = winnings[player];
					collected.CurrencySymbol = CurrencySymbol;
					ShowdownActions.Add(collected);
				}
			}
		}
	}

	/// <summary>
	/// Per street, converts non-all-in raises from a street total to the increment over the
	/// raiser's earlier chips on that street, e.g. big blind 2 and a raise to 8 become 6. All-in
	/// raises keep their Amount but still count toward the total.
	/// </summary>
	public void ApplyStreetAdjustments()
	{
		foreach (ArrayList street in StreetLists())
		{
			if (street == null)
			{
				continue;
			}
			Dictionary<string, float> totals = new Dictionary<string, float>();
			foreach (ActionParserBase action in street)
			{
				ActionKind kind = action.Kind;
				if (kind == ActionKind.Bet || kind == ActionKind.Call || kind == ActionKind.SmallBlind || kind == ActionKind.BigBlind)
				{
					AddAmount(totals, action.PlayerName, action.Amount);
				}
				else if (kind == ActionKind.Raise)
				{
					if (!action.IsAllIn && totals.ContainsKey(action.PlayerName))
					{
						action.Amount = (float)((double)action.Amount - totals[action.PlayerName]);
					}
					AddAmount(totals, action.PlayerName, action.Amount);
				}
			}
		}
	}

	/// <summary>
	/// Per street, reclassifies each AllIn action: with no money in yet it becomes a Bet; if the
	/// player's total after it exceeds the highest total so far it becomes a Raise; otherwise a
	/// Call. Example: highest 4, player had 2, all-in 1 gives 3, so Call.
	/// </summary>
	public void MarkAllInActions()
	{
		Dictionary<string, float> totals = new Dictionary<string, float>();
		float highest = 0f;
		float playerTotal = 0f;
		foreach (ArrayList street in StreetLists())
		{
			if (street == null)
			{
				continue;
			}
			foreach (ActionParserBase action in street)
			{
				ActionKind kind = action.Kind;
				if (kind == ActionKind.Bet || kind == ActionKind.Raise || kind == ActionKind.Call || kind == ActionKind.SmallBlind || kind == ActionKind.BigBlind)
				{
					AddAmount(totals, action.PlayerName, action.Amount);
				}
				if (action.Kind != ActionKind.AllIn)
				{
					continue;
				}
				// highest is the largest running total before this all-in, including the player's
				// own. It is reset only at the end of the street.
				foreach (float total in totals.Values)
				{
					if (highest < total)
					{
						highest = total;
					}
				}
				playerTotal = action.Amount;
				if (totals.ContainsKey(action.PlayerName))
				{
					playerTotal = totals[action.PlayerName] + action.Amount;
				}
				if (highest > -0.0001 && highest < 0.0001)
				{
					action.Kind = ActionKind.Bet;
				}
				else if (playerTotal > highest)
				{
					action.Kind = ActionKind.Raise;
				}
				else
				{
					action.Kind = ActionKind.Call;
				}
				AddAmount(totals, action.PlayerName, action.Amount);
			}
			highest = 0f;
			totals.Clear();
		}
	}

	/// <summary>
	/// Prepends the prefix to every seat name and action player name so the two stay matched; an
	/// empty prefix does nothing and a second call prefixes again.
	/// </summary>
	public void PrefixPlayerNames(string prefix)
	{
		if (string.IsNullOrEmpty(prefix))
		{
			return;
		}
		if (Seats != null)
		{
			foreach (Seat seat in Seats)
			{
				if (!string.IsNullOrEmpty(seat.Name))
				{
					seat.Name = prefix + seat.Name;
				}
			}
		}
		foreach (ArrayList list in AllActionLists())
		{
			if (list == null)
			{
				continue;
			}
			foreach (ActionParserBase action in list)
			{
				if (action != null && !string.IsNullOrEmpty(action.PlayerName))
				{
					action.PlayerName = prefix + action.PlayerName;
				}
			}
		}
	}

	/// <summary>
	/// Sources without an entry get an empty prefix, which makes PrefixPlayerNames return at once.
	/// </summary>
	public void PrefixNamesBySite()
	{
		string prefix = "";
		switch (Source)
		{
		case ExporterKind.Enpp:
		case ExporterKind.EnppAlt:
			prefix = "ENPP_";
			break;
		case ExporterKind.Sta:
			prefix = "STA_";
			break;
		case ExporterKind.Cheq:
			prefix = "CHEQ_";
			break;
		case ExporterKind.GG:
			prefix = "GG_";
			break;
		case ExporterKind.Pd:
			prefix = "PD_";
			break;
		case ExporterKind.Wp:
			prefix = "WP_";
			break;
		case ExporterKind.TonyBet:
			prefix = "TB_";
			break;
		}
		PrefixPlayerNames(prefix);
	}

	/// <summary>
	/// Seats and actions are cleaned the same way so name lookups between them keep matching.
	/// </summary>
	public void SanitizePlayerNames()
	{
		if (Seats != null)
		{
			foreach (Seat seat in Seats)
			{
				if (!string.IsNullOrEmpty(seat.Name))
				{
					seat.Name = TextSanitizer.SanitizeName(seat.Name);
				}
			}
		}
		foreach (ArrayList list in AllActionLists())
		{
			if (list == null)
			{
				continue;
			}
			foreach (ActionParserBase action in list)
			{
				if (action != null && !string.IsNullOrEmpty(action.PlayerName))
				{
					action.PlayerName = TextSanitizer.SanitizeName(action.PlayerName);
				}
			}
		}
	}

	/// <summary>
	/// A hand equals only a boxed long equal to HandId, so an ArrayList of hands can be searched
	/// with IndexOf(id). An int with the same value, or another HandData, is never equal.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (obj.GetType() == typeof(long))
		{
			return HandId == (long)obj;
		}
		return false;
	}

	public override string ToString()
	{
		return HandId.ToString() + " " + Description + " Dealer: " + ButtonSeat;
	}

	public HandData()
	{
	}

	/// <summary>
	/// Deep-copies a hand, leaving the source unchanged, then transforms the copy for the target
	/// format. Names are cleaned before any transform because the transforms match seats and
	/// actions by name.
	/// </summary>
	public HandData(HandData other, ExporterKind target)
	{
		Source = other.Source;
		TableName = other.TableName;
		AnteAmount = other.AnteAmount;
		BigBlind = other.BigBlind;
		CurrencyCode = other.CurrencyCode;
		CurrencySymbol = other.CurrencySymbol;
		ButtonSeat = other.ButtonSeat;
		PlayedAt = other.PlayedAt;
		ErrorLog = other.ErrorLog;
		HandId = other.HandId;
		HasError = other.HasError;
		GameType = other.GameType;
		HasAnte = other.HasAnte;
		LimitType = other.LimitType;
		PlayerCount = other.PlayerCount;
		TableSize = other.TableSize;
		SmallBlind = other.SmallBlind;
		Description = other.Description;
		ReportedTotal = other.ReportedTotal;
		HasRefunds = other.HasRefunds;
		IsTournament = other.IsTournament;
		// Action and seat lists are cloned item by item through ICloneable, so edits below do not
		// reach the source hand.
		Metadata = other.Metadata != null ? new ActionDetails(other.Metadata) : null;
		PreflopActions = CloneList(other.PreflopActions);
		FlopActions = CloneList(other.FlopActions);
		TurnActions = CloneList(other.TurnActions);
		RiverActions = CloneList(other.RiverActions);
		ShowdownActions = CloneList(other.ShowdownActions);
		SummaryActions = CloneList(other.SummaryActions);
		Seats = CloneList(other.Seats);
		Amounts = other.Amounts != null ? new List<float>(other.Amounts) : null;
		SanitizePlayerNames();
		if (Source == ExporterKind.DeadBlindSite)
		{
			FixDeadBlindPosts();
		}
		switch (target)
		{
		case ExporterKind.NetAmountsFormat:
			if (Source == ExporterKind.NetAmountSiteB || Source == ExporterKind.NetAmountSiteA)
			{
				ComputeNetAmounts();
				TrimActionText();
			}
			MergeActionsIntoSummary();
			break;
		case ExporterKind.StarsFormat:
			if (Source == ExporterKind.TonyBet)
			{
				BuildTonyBetSummary();
			}
			if (Source == ExporterKind.Tiger)
			{
				// For Tiger, each step is wrapped so a failure is only logged and the export goes
				// on. SetSidePotInfo runs before BuildHandSummary because BuildHandSummary then
				// skips posting winners onto an existing showdown for Tiger.
				try
				{
					FixDeadBlinds();
				}
				catch (Exception ex)
				{
					Module1.WriteLog(string.Format("HandData::fixTigerDeadBlinds()(Source == Tiger) for hand #{0} ended with exception \"{1}\"", HandId, ex.Message));
				}
				try
				{
					SetSidePotInfo();
				}
				catch (Exception ex)
				{
					Module1.WriteLog(string.Format("HandData::setSidePotInfo()(Source == Tiger) for hand #{0} ended with exception \"{1}\"", HandId, ex.Message));
				}
			}
			if (Source == ExporterKind.AnteSite || Source == ExporterKind.RemappedSeatsSite || Source == ExporterKind.Tiger || Source == ExporterKind.DeadBlindSite)
			{
				BuildHandSummary();
			}
			if (Source == ExporterKind.GG)
			{
				BuildSummaryActions();
			}
			break;
		case ExporterKind.NetOnlyFormat:
			if (Source == ExporterKind.NetAmountSiteA || Source == ExporterKind.NetAmountSiteB)
			{
				ComputeNetAmounts();
			}
			break;
		case ExporterKind.StreetSummaryFormat:
			// Summary sites move shows into the summary, reformat the board, then turn raises into
			// increments over each player's earlier chips on the street.
			if (Source == ExporterKind.SummarySiteA || Source == ExporterKind.SummarySiteB || Source == ExporterKind.SummarySiteC || Source == ExporterKind.SummarySiteD || Source == ExporterKind.SummarySiteE || Source == ExporterKind.SummarySiteF || Source == ExporterKind.SummarySiteG || Source == ExporterKind.SummarySiteH || Source == ExporterKind.SummarySiteI)
			{
				MoveShowsToSummary();
				FormatBoardCards();
				ComputeRaiseIncrements();
			}
			if (Source == ExporterKind.RemappedSeatsSite)
			{
				RemapSeats();
				MoveShowsToSummary();
				FormatBoardCards();
			}
			if (Source == ExporterKind.AllInSite)
			{
				FormatBoardCards();
				MarkAllInActions();
			}
			if (Source == ExporterKind.TonyBet)
			{
				MoveShowsToSummary();
				FormatBoardCards();
				ApplyStreetAdjustments();
			}
			break;
		}
	}

	/// <summary>
	/// Maps 1-based seat numbers for 5-, 6- and 9-handed tables onto other seat numbers, and the
	/// button with them. Example: at TableSize 6, seat 3 uses index 2 and becomes 4. Other table
	/// sizes and out-of-range seats are left unchanged.
	/// </summary>
	public void RemapSeats()
	{
		Dictionary<int, int[]> seatMaps = new Dictionary<int, int[]>();
		seatMaps.Add(5, new int[] { 2, 4, 6, 8, 10 });
		seatMaps.Add(6, new int[] { 1, 2, 4, 6, 7, 9 });
		seatMaps.Add(9, new int[] { 1, 2, 3, 4, 5, 6, 7, 9, 10 });
		if (!seatMaps.ContainsKey(TableSize) || Seats == null)
		{
			return;
		}
		int[] seatMap = seatMaps[TableSize];
		foreach (Seat seat in Seats)
		{
			int index = seat.Number - 1;
			if (index < seatMap.Length && index > -1)
			{
				seat.Number = seatMap[index];
			}
		}
		int buttonIndex = ButtonSeat - 1;
		if (buttonIndex < seatMap.Length && buttonIndex > -1)
		{
			ButtonSeat = seatMap[buttonIndex];
		}
	}

	/// <summary>
	/// Returns the first total-pot text found, in list order from preflop to summary, with the
	/// currency symbol stripped and parsed. Returns 0 when there is none.
	/// </summary>
	public float GetPotAmount()
	{
		foreach (ArrayList list in AllActionLists())
		{
			if (list == null)
			{
				continue;
			}
			foreach (ActionParserBase action in list)
			{
				if (action != null && action.Kind == ActionKind.TotalPot)
				{
					return Module1.ParseAmount(action.Text.Replace(action.CurrencySymbol, ""));
				}
			}
		}
		return 0f;
	}

	/// <summary>
	/// With fromWinnings false, returns rake over gross pot from the first pot line: text 9.50 and
	/// rake 0.50 give 5. With true, uses the last pot line's text and all summary wins: pot 10, won
	/// 9.5 gives 5. A pot of 0 here divides by zero.
	/// </summary>
	public float ComputePercentOfPot(bool fromWinnings)
	{
		float pot = 0f;
		float won = 0f;
		foreach (ArrayList list in AllActionLists())
		{
			if (list == null)
			{
				continue;
			}
			foreach (ActionParserBase action in list)
			{
				if (action != null && action.Kind == ActionKind.TotalPot)
				{
					pot = Module1.ParseAmount(action.Text.Replace(action.CurrencySymbol, ""));
					if (!fromWinnings)
					{
						double rake = action.Amount;
						return (float)(rake / (pot + rake) * 100.0);
					}
				}
				else if (fromWinnings && IsSummaryWin(action.Kind))
				{
					won += action.Amount;
				}
			}
		}
		if (fromWinnings)
		{
			return (float)((double)(pot - won) / (double)pot * 100.0);
		}
		return 0f;
	}

	public string _Deleted
	{
		get
		{
			return DeletedReason;
		}
	}

	/// <summary>
	/// Only for the ante site; otherwise it always passes. Example: winnings 10.00 and bets net of
	/// rake 9.90 give a difference of 0.10, which is logged and fails, as winnings may exceed bets
	/// by at most 0.051. A shortfall fails only beyond 0.99.
	/// </summary>
	private bool CheckTotals(ExporterKind target)
	{
		if (target != ExporterKind.AnteSite)
		{
			return true;
		}
		if (SummaryActions == null)
		{
			HasError = true;
			ErrorLog = ErrorLog + "  Original hand was interrupted" + Environment.NewLine;
			return false;
		}
		bool valid = true;
		float won = GetTotalWon(ExporterKind.AnteSite);
		if (won > 0.001)
		{
			float difference = (float)Math.Round((double)won - (double)ComputeTotalBets(ExporterKind.AnteSite), 3);
			if (Math.Abs(difference) > 0.01001)
			{
				ErrorLog = ErrorLog + string.Format("Difference between calculated rake and handhistory rake is {0:#0.00}", difference);
			}
			if ((Math.Abs(difference) > 0.051 && difference > 0f) || (Math.Abs(difference) > 0.99 && difference < 0f))
			{
				valid = false;
				HasError = true;
				ErrorLog = ErrorLog + "  Original hand total amount is wrong";
			}
		}
		else
		{
			HasError = true;
			ErrorLog = ErrorLog + "  Original hand was interrupted";
			valid = false;
		}
		return valid;
	}

	/// <summary>
	/// Money put in: seat posts, plus calls, bets, raises and all-ins at their Amount, minus
	/// returned bets. The rake from the first total-pot line is then subtracted, and with HasAnte
	/// one ante per distinct preflop player name is added.
	/// </summary>
	private float ComputeTotalBets(ExporterKind target)
	{
		float total = 0f;
		if (Seats != null)
		{
			foreach (Seat seat in Seats)
			{
				total += seat.PostedAmount;
			}
		}
		foreach (ArrayList street in StreetLists())
		{
			if (street == null)
			{
				continue;
			}
			foreach (ActionParserBase action in street)
			{
				switch (action.Kind)
				{
				case ActionKind.Call:
				case ActionKind.Bet:
				case ActionKind.Raise:
				case ActionKind.AllIn:
					total += action.Amount;
					break;
				case ActionKind.UncalledBetReturned:
					total -= action.Amount;
					break;
				}
			}
		}
		float rake = 0f;
		if (SummaryActions != null)
		{
			int potIndex = SummaryActions.IndexOf(TotalPotKind);
			if (potIndex > -1)
			{
				rake = ((ActionParserBase)SummaryActions[potIndex]).Amount;
			}
		}
		float antes = 0f;
		if (HasAnte)
		{
			List<string> players = new List<string>();
			if (PreflopActions != null)
			{
				foreach (ActionParserBase action in PreflopActions)
				{
					if (!string.IsNullOrEmpty(action.PlayerName) && !players.Contains(action.PlayerName))
					{
						players.Add(action.PlayerName);
					}
				}
			}
			if (players.Count > 0)
			{
				antes = players.Count * AnteAmount;
			}
		}
		return (float)((double)antes + (double)total - (double)rake);
	}

	/// <summary>
	/// Works out main and side pots for Tiger and GG hands from each player's total chips and their
	/// shown hands. It then replaces the showdown collects and the summary win entries with
	/// recomputed payouts. All pot math is in integer cents. Failures throw, and the callers catch
	/// them.
	/// </summary>
	private void SetSidePotInfo()
	{
		if (Source != ExporterKind.Tiger && Source != ExporterKind.GG)
		{
			// GG Omaha and Tiger Hi/Lo hands are left unchanged.
			return;
		}
		if (Source == ExporterKind.GG && GameType.ToLower().Contains("omaha"))
		{
			return;
		}
		bool omaha = false;
		if (Source == ExporterKind.Tiger && GameType.ToLower().Contains("omaha"))
		{
			omaha = true;
			if (Description.Contains("Hi/Lo"))
			{
				return;
			}
		}
		// totals holds each player's chips over the hand; folded holds whether their last counted
		// action was a fold. A raise sets the street total to its Amount, so raises must hold
		// raised-to values here.
		Dictionary<string, float> totals = new Dictionary<string, float>();
		Dictionary<string, bool> folded = new Dictionary<string, bool>();
		List<ActionParserBase> pots = new List<ActionParserBase>();
		ArrayList potList = null;
		ActionParserBase potAction = null;
		foreach (ArrayList list in AllActionLists())
		{
			if (list == null)
			{
				continue;
			}
			Dictionary<string, float> streetTotals = new Dictionary<string, float>();
			foreach (ActionParserBase action in list)
			{
				string player = action.PlayerName;
				if (!string.IsNullOrEmpty(player) && !streetTotals.ContainsKey(player))
				{
					streetTotals.Add(player, 0f);
				}
				if (!string.IsNullOrEmpty(player) && !folded.ContainsKey(player))
				{
					folded.Add(player, false);
				}
				switch (action.Kind)
				{
				case ActionKind.Call:
				case ActionKind.SmallBlind:
				case ActionKind.BigBlind:
				case ActionKind.Bet:
					streetTotals[player] += action.Amount;
					folded[player] = false;
					break;
				case ActionKind.Check:
					folded[player] = false;
					break;
				case ActionKind.Fold:
					folded[player] = true;
					break;
				case ActionKind.Raise:
					streetTotals[player] = action.Amount;
					folded[player] = false;
					break;
				case ActionKind.UncalledBetReturned:
					streetTotals[player] -= action.Amount;
					folded[player] = false;
					break;
				case ActionKind.TotalPot:
					pots.Add(action);
					if (list != SummaryActions)
					{
						potList = list;
						potAction = action;
					}
					break;
				}
			}
			foreach (string player in streetTotals.Keys)
			{
				if (!totals.ContainsKey(player))
				{
					totals.Add(player, 0f);
				}
				totals[player] = (float)(totals[player] + (double)streetTotals[player]);
			}
		}
		// Only the last total-pot line found outside the summary is removed from its list; every
		// pot line is kept in pots for the rake.
		if (potList != null && potAction != null)
		{
			potList.Remove(potAction);
		}
		Dictionary<string, float> activeTotals = new Dictionary<string, float>();
		foreach (string player in totals.Keys)
		{
			if (!folded[player])
			{
				activeTotals.Add(player, totals[player]);
			}
		}
		Dictionary<int, List<string>> potPlayers = new Dictionary<int, List<string>>();
		List<int> potSizes = new List<int>();
		Dictionary<string, int> potIndexes = new Dictionary<string, int>();
		// Steps through active players in the order Module1.NextPlayerByAmount returns them. Each
		// new contribution level in cents opens a pot; players at the same level within a cent
		// share its pot index.
		string current = Module1.NextPlayerByAmount(activeTotals, null);
		int previousLevel = 0;
		while (!string.IsNullOrEmpty(current))
		{
			potSizes.Add(0);
			if (potIndexes.ContainsKey(current))
			{
				throw new Exception("Player pot indexes list already contains this player");
			}
			potIndexes.Add(current, potSizes.Count - 1);
			int level = (int)Math.Round(activeTotals[current] * 100.0);
			if (!potPlayers.ContainsKey(level))
			{
				potPlayers.Add(level, new List<string>());
				potPlayers[level].Add(current);
				// The first pot takes from every player, folded ones included, the smaller of
				// their total and the level; later pots take level minus previous level from each
				// player reaching it. Example: A 10, B 30, C folded 5 gives pot 0 = 1000 + 1000 +
				// 500 and pot 1 = 2000.
				foreach (string other in totals.Keys)
				{
					int otherLevel = (int)Math.Round(totals[other] * 100.0);
					if (otherLevel >= level)
					{
						if (potSizes.Count == 1)
						{
							potSizes[0] += level;
						}
						else
						{
							potSizes[potSizes.Count - 1] += level - previousLevel;
						}
					}
					else if (potSizes.Count == 1)
					{
						potSizes[0] += otherLevel;
					}
				}
				foreach (string other in activeTotals.Keys)
				{
					if (Math.Abs((float)((double)activeTotals[current] - activeTotals[other])) < 0.01 && !current.Equals(other))
					{
						potPlayers[level].Add(other);
						if (potIndexes.ContainsKey(other))
						{
							throw new Exception("Player pot indexes list already contains this player");
						}
						potIndexes.Add(other, potSizes.Count - 1);
					}
				}
			}
			else
			{
				Debug.WriteLine(string.Format("Pot size {0} already in list", level));
			}
			previousLevel = level;
			current = Module1.NextPlayerByAmount(activeTotals, current);
		}
		Dictionary<string, HandRank> hands = new Dictionary<string, HandRank>();
		string board = "";
		if (Source == ExporterKind.Tiger && SummaryActions != null)
		{
			foreach (ActionParserBase action in SummaryActions)
			{
				if (action.Kind == ActionKind.SummaryBoard)
				{
					board = action.Cards;
				}
			}
		}
		if (Source == ExporterKind.GG && RiverActions != null)
		{
			foreach (ActionParserBase action in RiverActions)
			{
				if (action.Kind == ActionKind.StreetCards)
				{
					board = action.Cards;
				}
			}
		}
		// A board is required: Tiger reads it from the summary board line, GG from the river's
		// street cards.
		if (string.IsNullOrEmpty(board))
		{
			throw new Exception("Cannot find board cards");
		}
		board = board.Replace("[", "").Replace("]", " ").Replace("  ", " ");
		if (ShowdownActions != null)
		{
			foreach (ActionParserBase action in ShowdownActions)
			{
				if (action.Kind != ActionKind.Shows)
				{
					continue;
				}
				if (hands.ContainsKey(action.PlayerName))
				{
					throw new Exception("Player's nickname already exists in winners cards list");
				}
				if (!omaha)
				{
					hands.Add(action.PlayerName, new HoldemHand(board, action.Cards));
				}
				else
				{
					hands.Add(action.PlayerName, new PocketCombinations(board, action.Cards, HandVariant.Omaha));
				}
			}
		}
		List<string> ranking = new List<string>(hands.Keys);
		Dictionary<string, int> wins = new Dictionary<string, int>();
		bool showdown = hands.Count >= 2;
		// Every pair of shown hands is compared and each player's number of wins is counted; the
		// bubble sort below then orders players by that count, best first. Equal counts mean tied
		// hands.
		for (int i = 0; i < ranking.Count - 1; i++)
		{
			for (int j = i + 1; j < ranking.Count; j++)
			{
				if (!wins.ContainsKey(ranking[i]))
				{
					wins.Add(ranking[i], 0);
				}
				if (!wins.ContainsKey(ranking[j]))
				{
					wins.Add(ranking[j], 0);
				}
				int result = hands[ranking[i]].CompareTo(hands[ranking[j]]);
				if (result > 0)
				{
					wins[ranking[i]]++;
				}
				else if (result < 0)
				{
					wins[ranking[j]]++;
				}
			}
		}
		bool sorted;
		do
		{
			sorted = true;
			for (int i = 0; i < ranking.Count - 1; i++)
			{
				if (wins[ranking[i]] < wins[ranking[i + 1]])
				{
					sorted = false;
					string better = ranking[i + 1];
					ranking.RemoveAt(i + 1);
					ranking.Insert(i, better);
				}
			}
		}
		while (!sorted);
		Dictionary<string, Dictionary<int, int>> payouts = new Dictionary<string, Dictionary<int, int>>();
		float rake = 0f;
		if (pots.Count > 0)
		{
			// Rake is the last pot line's Amount; it comes out of the main pot only, and the text
			// shows the main pot net of it.
			rake = pots[pots.Count - 1].Amount;
		}
		int mainPot = 0;
		int sidePots = 0;
		for (int i = 0; i < potSizes.Count; i++)
		{
			if (i == 0)
			{
				mainPot += potSizes[0];
			}
			else
			{
				sidePots += potSizes[i];
			}
		}
		if (pots.Count == 0)
		{
			ActionItem pot = new ActionItem();
			pot.Kind = ActionKind.TotalPot;
			pot.Amount = rake;
			pot.CurrencySymbol = CurrencySymbol;
			pots.Add(pot);
		}
		ActionParserBase lastPot = pots[pots.Count - 1];
		if (sidePots > 0)
		{
			lastPot.Text = string.Format("{0}{1:#0.00} Main pot {0}{2:#0.00}. Side pot {0}{3:#0.00}.", CurrencySymbol, (float)(sidePots + mainPot) / 100.0, (float)mainPot / 100.0 - rake, (float)sidePots / 100.0);
		}
		else
		{
			lastPot.Text = string.Format("{0}{1:#0.00}", CurrencySymbol, (float)(sidePots + mainPot) / 100.0);
		}
		bool potReplaced = false;
		int boardIndex = -1;
		// The pot line replaces every existing total-pot entry in the summary; without one it is
		// inserted before the last board line.
		for (int i = 0; i < SummaryActions.Count; i++)
		{
			if (((ActionParserBase)SummaryActions[i]).Kind == ActionKind.TotalPot)
			{
				SummaryActions[i] = lastPot;
				potReplaced = true;
			}
			ActionKind kind = ((ActionParserBase)SummaryActions[i]).Kind;
			if (kind == ActionKind.SummaryBoard || kind == ActionKind.StreetCards)
			{
				boardIndex = i;
			}
		}
		if (!potReplaced && boardIndex > -1)
		{
			SummaryActions.Insert(boardIndex, lastPot);
		}
		if (potSizes.Count > 0)
		{
			potSizes[0] -= (int)Math.Round(rake * 100.0);
		}
		// Pots are paid from the last down. Eligible players have a pot index at least this pot's
		// number, and those with the top win count split it. Integer division drops odd cents:
		// 2501 cents between two winners pays 1250 each.
		for (int pot = potSizes.Count - 1; pot >= 0; pot--)
		{
			int best = -1;
			if (ranking.Count == 0)
			{
				throw new Exception(string.Format("Cannot find max pot grade for pot #{0}", pot));
			}
			foreach (string player in ranking)
			{
				if (!potIndexes.ContainsKey(player))
				{
					throw new Exception(string.Format("Cannot find player pot index for player {0}", player));
				}
				if (potIndexes[player] >= pot && wins[player] > best)
				{
					best = wins[player];
				}
			}
			if (best < 0)
			{
				throw new Exception(string.Format("Cannot find max pot grade for pot #{0}", pot));
			}
			List<string> winners = new List<string>();
			foreach (string player in ranking)
			{
				if (potIndexes[player] >= pot && wins[player] == best)
				{
					winners.Add(player);
				}
			}
			if (winners.Count <= 0)
			{
				throw new Exception(string.Format("Winners list for pot #{0} is empty", pot));
			}
			int share = potSizes[pot] / winners.Count;
			foreach (string winner in winners)
			{
				if (!payouts.ContainsKey(winner))
				{
					payouts.Add(winner, new Dictionary<int, int>());
				}
				if (payouts[winner].ContainsKey(pot))
				{
					throw new Exception(string.Format("For nickname '{0}' and pot #{1} win sum already exists", winner, pot));
				}
				payouts[winner].Add(pot, share);
			}
		}
		if (ShowdownActions == null)
		{
			throw new Exception("Error - showdown actions are null");
		}
		// Old collects and pot lines on the showdown, and old win and refund entries in the
		// summary, are removed, iterating backwards so the indexes stay valid.
		for (int i = ShowdownActions.Count - 1; i >= 0; i--)
		{
			ActionKind kind = ((ActionParserBase)ShowdownActions[i]).Kind;
			if (kind == ActionKind.Collected || kind == ActionKind.TotalPot)
			{
				ShowdownActions.RemoveAt(i);
			}
		}
		if (SummaryActions == null)
		{
			throw new Exception("Summary actions cannot be null");
		}
		for (int i = SummaryActions.Count - 1; i >= 0; i--)
		{
			ActionKind kind = ((ActionParserBase)SummaryActions[i]).Kind;
			if (IsSummaryWin(kind) || kind == ActionKind.SummaryRefunded)
			{
				SummaryActions.RemoveAt(i);
			}
		}
		// Per winner, the main pot share becomes one " main" collect and all side shares one "
		// side" collect. A summary entry for the total shows hole cards only when at least two
		// hands were shown.
		foreach (string winner in payouts.Keys)
		{
			int side = 0;
			int total = 0;
			foreach (int pot in payouts[winner].Keys)
			{
				if (pot == 0)
				{
					ActionItem main = new ActionItem("");
					main.Kind = ActionKind.Collected;
					main.PlayerName = winner;
					main.Amount = (float)((float)payouts[winner][0] / 100.0);
					main.CurrencySymbol = CurrencySymbol;
					main.Text = " main";
					ShowdownActions.Add(main);
				}
				else
				{
					side += payouts[winner][pot];
				}
				total += payouts[winner][pot];
			}
			if (side > 0)
			{
				ActionItem sideCollected = new ActionItem("");
				sideCollected.Kind = ActionKind.Collected;
				sideCollected.PlayerName = winner;
				sideCollected.Amount = (float)((float)side / 100.0);
				sideCollected.CurrencySymbol = CurrencySymbol;
				sideCollected.Text = " side";
				ShowdownActions.Add(sideCollected);
			}
			if (total > 0)
			{
				ActionItem summary = new ActionItem("");
				if (showdown)
				{
					summary.Kind = ActionKind.SummaryShowedAndWon;
					HandRank hand = hands[winner];
					if (omaha)
					{
						summary.Cards = hand.Cards[0].ToString() + " " + hand.Cards[1].ToString() + " " + hand.Cards[2].ToString() + " " + hand.Cards[3].ToString();
					}
					else
					{
						summary.Cards = hand.Cards[0].ToString() + " " + hand.Cards[1].ToString();
					}
				}
				else
				{
					summary.Kind = ActionKind.SummaryCollected;
				}
				summary.PlayerName = winner;
				summary.Amount = (float)((float)total / 100.0);
				summary.CurrencySymbol = CurrencySymbol;
				SummaryActions.Add(summary);
			}
		}
	}

	/// <summary>
	/// For ante hands on the ante site, spreads any excess of winnings over bets evenly across
	/// distinct preflop player names, rounded up to the cent. Example: 0.25 over 3 players is
	/// 0.0833, which rounds up to 0.09. HasAnte is set even when there is no excess.
	/// </summary>
	private void DistributeAnte(ExporterKind target)
	{
		if (target != ExporterKind.AnteSite || string.IsNullOrEmpty(Description) || !Description.Contains("(Ante)"))
		{
			return;
		}
		// The bet total here includes antes only if HasAnte was already true, since it is set
		// after this.
		float bets = ComputeTotalBets(ExporterKind.AnteSite);
		float won = GetTotalWon(ExporterKind.AnteSite);
		float difference = won - bets;
		if (difference > 0f)
		{
			List<string> players = new List<string>();
			if (PreflopActions != null)
			{
				foreach (ActionParserBase action in PreflopActions)
				{
					if (!players.Contains(action.PlayerName) && !string.IsNullOrEmpty(action.PlayerName))
					{
						players.Add(action.PlayerName);
					}
				}
			}
			float ante = players.Count > 0 ? (float)((double)difference / (double)players.Count) : 0f;
			ante = (float)(Math.Ceiling(ante * 100.0) / 100.0);
			AnteAmount = ante;
		}
		HasAnte = true;
	}

	private float GetTotalWon(ExporterKind target)
	{
		float won = 0f;
		if (SummaryActions != null)
		{
			foreach (ActionParserBase action in SummaryActions)
			{
				if (IsSummaryWin(action.Kind))
				{
					won += action.Amount;
				}
			}
		}
		return won;
	}

	/// <summary>
	/// Tiger big-blind posts with no amount are given the last non-zero big blind amount seen in
	/// preflop.
	/// </summary>
	private void FixDeadBlinds()
	{
		if (Source != ExporterKind.Tiger || PreflopActions == null)
		{
			return;
		}
		float bigBlind = 0f;
		List<ActionParserBase> emptyBlinds = new List<ActionParserBase>();
		foreach (ActionParserBase action in PreflopActions)
		{
			if (action.Kind != ActionKind.BigBlind)
			{
				continue;
			}
			if (action.Amount > 0.009)
			{
				bigBlind = action.Amount;
			}
			else
			{
				emptyBlinds.Add(action);
			}
		}
		if (bigBlind > 0.009)
		{
			foreach (ActionParserBase action in emptyBlinds)
			{
				action.Amount = bigBlind;
			}
		}
	}

	/// <summary>
	/// Normalises one street's amounts, which are recorded differently depending on the source. It
	/// converts raises and all-ins, fills seat fold texts and formats the board cards. At the end
	/// it adds the street's totals into the hand totals, so the caller must run streets in order.
	/// </summary>
	private void ProcessStreet(ArrayList street, Dictionary<string, float> handTotals, Dictionary<int, string[]> seatTexts, ref float returned)
	{
		if (street == null)
		{
			return;
		}
		Dictionary<string, float> streetTotals = new Dictionary<string, float>();
		foreach (ActionParserBase action in street)
		{
			string player = action.PlayerName;
			switch (action.Kind)
			{
			case ActionKind.Call:
				// Dead-blind-site calls hold the player's street total, so what they already had
				// is subtracted to leave the added chips.
				if (Source == ExporterKind.DeadBlindSite && streetTotals.ContainsKey(player))
				{
					action.Amount = (float)((double)action.Amount - streetTotals[player]);
				}
				AddAmount(streetTotals, player, action.Amount);
				break;
			case ActionKind.Fold:
				UpdateSeatText(street, player, handTotals, streetTotals, seatTexts);
				break;
			case ActionKind.SmallBlind:
			case ActionKind.BigBlind:
			case ActionKind.PostSmallAndBig:
			case ActionKind.Bet:
				AddAmount(streetTotals, player, action.Amount);
				break;
			case ActionKind.Raise:
			{
				float highest = GetMaxAmount(streetTotals);
				float raisedTo;
				if (Source != ExporterKind.Tiger && Source != ExporterKind.TonyBet)
				{
					if (Source == ExporterKind.DeadBlindSite)
					{
						raisedTo = action.Amount;
						action.Text = string.Format("{0}{1:#0.00}", CurrencySymbol, raisedTo - highest);
					}
					else
					{
						// Here a raise's Amount is what the player adds, so it becomes a raised-to
						// total and the text shows the raise over the highest bet. For example, 2
						// in already plus 10 against a highest of 6 gives Amount 12 and text 6.00.
						float previous = streetTotals.ContainsKey(player) ? streetTotals[player] : 0f;
						if (Source == ExporterKind.RemappedSeatsSite && action.IsAllIn && action.Amount + previous < highest)
						{
							action.Kind = ActionKind.Call;
							break;
						}
						raisedTo = action.Amount + previous;
						action.Amount = raisedTo;
						action.Text = string.Format("{0}{1:#0.00}", CurrencySymbol, raisedTo - highest);
					}
				}
				else
				{
					raisedTo = action.Amount;
					action.Text = string.Format("{0}{1:#0.00}", CurrencySymbol, action.Text);
				}
				streetTotals[player] = raisedTo;
				break;
			}
			case ActionKind.AllIn:
			{
				float highest = GetMaxAmount(streetTotals);
				float previous = streetTotals.ContainsKey(player) ? streetTotals[player] : 0f;
				if (Source == ExporterKind.DeadBlindSite)
				{
					action.Amount = action.Amount - previous;
				}
				float total = action.Amount + previous;
				action.IsAllIn = true;
				// An all-in within 0.009 of the highest bet, or short of it, becomes a call. Above
				// it, it becomes a bet when nobody has bet, else a raise to its full total.
				float shortfall = highest - total;
				if (!(Math.Abs(shortfall) < 0.009) && !(shortfall > 0.009))
				{
					if (highest < 0.001)
					{
						action.Kind = ActionKind.Bet;
					}
					else
					{
						action.Kind = ActionKind.Raise;
						float raisedTo = action.Amount + previous;
						action.Amount = raisedTo;
						action.Text = string.Format("{0}{1:#0.00}", CurrencySymbol, raisedTo - highest);
					}
				}
				else
				{
					action.Kind = ActionKind.Call;
				}
				if (!streetTotals.ContainsKey(player))
				{
					streetTotals.Add(player, action.Amount);
				}
				else if (action.Kind != ActionKind.Raise)
				{
					streetTotals[player] += action.Amount;
				}
				else
				{
					streetTotals[player] = action.Amount;
				}
				UpdateSeatText(street, player, handTotals, streetTotals, seatTexts);
				break;
			}
			case ActionKind.UncalledBetReturned:
				returned += action.Amount;
				AddAmount(streetTotals, player, -action.Amount);
				break;
			case ActionKind.StreetCards:
				FormatStreetCards(street, action);
				break;
			}
		}
		foreach (string player in streetTotals.Keys)
		{
			AddAmount(handTotals, player, streetTotals[player]);
		}
		// For Tiger the last total-pot action on the street is removed.
		if (Source == ExporterKind.Tiger)
		{
			ActionParserBase pot = null;
			foreach (ActionParserBase action in street)
			{
				if (action.Kind == ActionKind.TotalPot)
				{
					pot = action;
				}
			}
			if (pot != null)
			{
				street.Remove(pot);
			}
		}
	}

	/// <summary>
	/// Sets the seat's end-of-hand text from the street list it folded on. A preflop fold with
	/// under a cent put in, counting earlier and current street totals, is marked as having no bet.
	/// Players without a seat are ignored.
	/// </summary>
	private void UpdateSeatText(ArrayList street, string player, Dictionary<string, float> handTotals, Dictionary<string, float> streetTotals, Dictionary<int, string[]> seatTexts)
	{
		int seatIndex = Seats.IndexOf(player);
		if (seatIndex <= -1)
		{
			return;
		}
		int seatNumber = ((Seat)Seats[seatIndex]).Number;
		string[] text = seatTexts[seatNumber];
		if (street == PreflopActions)
		{
			text[2] = " before Flop";
			float bet = 0f;
			if (handTotals.ContainsKey(player))
			{
				bet = handTotals[player];
			}
			if (streetTotals.ContainsKey(player))
			{
				bet += streetTotals[player];
			}
			if (Math.Abs(Math.Round((double)bet, 2)) < 0.01)
			{
				text[2] = text[2] + " (didn't bet)";
			}
		}
		if (street == FlopActions)
		{
			text[2] = " on the Flop";
		}
		if (street == TurnActions)
		{
			text[2] = " on the Turn";
		}
		if (street == RiverActions)
		{
			text[2] = " on the River";
		}
	}

	/// <summary>
	/// Reformats street cards from two-character word tokens. "[Ah Kd 7c] [2s]" on the turn has 4
	/// tokens and becomes "[Ah Kd 7c] [2s]". Too few tokens flags an error and leaves the cards as
	/// they were.
	/// </summary>
	private void FormatStreetCards(ArrayList street, ActionParserBase action)
	{
		MatchCollection cards = Regex.Matches(action.Cards, "\\w\\w");
		bool found = cards != null && cards.Count > 0;
		if (street == FlopActions)
		{
			if (found && cards.Count >= 3)
			{
				action.Cards = string.Format("[{0} {1} {2}]", cards[0].Value, cards[1].Value, cards[2].Value);
				action.Text = "FLOP";
			}
			else
			{
				HasError = true;
				ErrorLog = ErrorLog + "Wrong Flop cards" + Environment.NewLine;
			}
		}
		if (street == TurnActions)
		{
			if (found && cards.Count >= 4)
			{
				action.Cards = string.Format("[{0} {1} {2}] [{3}]", cards[0].Value, cards[1].Value, cards[2].Value, cards[3].Value);
				action.Text = "TURN";
			}
			else
			{
				HasError = true;
				ErrorLog = ErrorLog + "Wrong Turn cards" + Environment.NewLine;
			}
		}
		if (street == RiverActions)
		{
			if (found && cards.Count >= 5)
			{
				action.Cards = string.Format("[{0} {1} {2} {3}] [{4}]", cards[0].Value, cards[1].Value, cards[2].Value, cards[3].Value, cards[4].Value);
				action.Text = "RIVER";
			}
			else
			{
				HasError = true;
				ErrorLog = ErrorLog + "Wrong River cards" + Environment.NewLine;
			}
		}
	}

	/// <summary>
	/// Removes every Shows action from streets and showdown and puts them at the front of the
	/// summary in their original order. Indexes are removed from the highest down so earlier ones
	/// stay valid.
	/// </summary>
	private void MoveShowsToSummary()
	{
		List<ActionParserBase> shows = new List<ActionParserBase>();
		foreach (ArrayList list in new ArrayList[] { PreflopActions, FlopActions, TurnActions, RiverActions, ShowdownActions })
		{
			if (list == null)
			{
				continue;
			}
			List<int> indexes = new List<int>();
			for (int i = 0; i < list.Count; i++)
			{
				ActionParserBase action = (ActionParserBase)list[i];
				if (action != null && action.Kind == ActionKind.Shows)
				{
					shows.Add(action);
					indexes.Add(i);
				}
			}
			for (int i = indexes.Count - 1; i >= 0; i--)
			{
				list.RemoveAt(indexes[i]);
			}
		}
		if (SummaryActions == null)
		{
			SummaryActions = new ArrayList();
		}
		for (int i = shows.Count - 1; i >= 0; i--)
		{
			SummaryActions.Insert(0, shows[i]);
		}
	}

	/// <summary>
	/// Text is lowercased first so "FLOP" is recognised. A flop "[Ah Kd 7c]" becomes "Ah, Kd, 7c";
	/// a turn or river keeps only the last card with its leading space, e.g. " 2s". With no space
	/// the cards become empty.
	/// </summary>
	private void FormatBoardCards()
	{
		foreach (ArrayList street in new ArrayList[] { FlopActions, TurnActions, RiverActions })
		{
			if (street == null)
			{
				continue;
			}
			foreach (ActionParserBase action in street)
			{
				if (action.Kind != ActionKind.StreetCards)
				{
					continue;
				}
				action.Text = action.Text.ToLower();
				action.Cards = action.Cards.Replace("[", "").Replace("]", "");
				string cards = "";
				if (!action.Text.Contains("flop"))
				{
					int lastSpace = action.Cards.LastIndexOf(" ");
					if (lastSpace > -1)
					{
						cards = action.Cards.Substring(lastSpace);
					}
				}
				else
				{
					cards = action.Cards.Replace(" ", ", ");
				}
				action.Cards = cards;
			}
		}
	}

	/// <summary>
	/// Like ApplyStreetAdjustments, but it also counts combined small-and-big posts and converts
	/// all-in raises too.
	/// </summary>
	private void ComputeRaiseIncrements()
	{
		foreach (ArrayList street in StreetLists())
		{
			if (street == null)
			{
				continue;
			}
			Dictionary<string, float> totals = new Dictionary<string, float>();
			foreach (ActionParserBase action in street)
			{
				switch (action.Kind)
				{
				case ActionKind.Call:
				case ActionKind.SmallBlind:
				case ActionKind.BigBlind:
				case ActionKind.PostSmallAndBig:
				case ActionKind.Bet:
					AddAmount(totals, action.PlayerName, action.Amount);
					break;
				case ActionKind.Raise:
					if (totals.ContainsKey(action.PlayerName))
					{
						action.Amount = (float)((double)action.Amount - totals[action.PlayerName]);
					}
					AddAmount(totals, action.PlayerName, action.Amount);
					break;
				}
			}
		}
	}

	/// <summary>
	/// A combined dead post is set to the sum of both blinds.
	/// </summary>
	private void FixDeadBlindPosts()
	{
		if (PreflopActions == null)
		{
			return;
		}
		foreach (ActionParserBase action in PreflopActions)
		{
			if (action != null && action.Kind == ActionKind.PostSmallAndBig)
			{
				action.Amount = BigBlind + SmallBlind;
			}
		}
	}

	/// <summary>
	/// Returns a fresh array of the current street fields; null entries are kept, so callers skip
	/// them.
	/// </summary>
	private ArrayList[] StreetLists()
	{
		return new ArrayList[] { PreflopActions, FlopActions, TurnActions, RiverActions };
	}

	private ArrayList[] AllActionLists()
	{
		return new ArrayList[] { PreflopActions, FlopActions, TurnActions, RiverActions, ShowdownActions, SummaryActions };
	}

	/// <summary>
	/// Maps each summary winner to their win amount. Dictionary.Add throws if a player has two win
	/// entries.
	/// </summary>
	private Dictionary<string, float> CollectSummaryWinnings()
	{
		Dictionary<string, float> winnings = new Dictionary<string, float>();
		if (SummaryActions != null)
		{
			foreach (ActionParserBase action in SummaryActions)
			{
				if (IsSummaryWin(action.Kind))
				{
					winnings.Add(action.PlayerName, action.Amount);
				}
			}
		}
		return winnings;
	}

	/// <summary>
	/// For each Collected on the showdown, removes every street Collected that matches that player.
	/// After a removal the search resumes at the same index, since the next item has shifted into
	/// it.
	/// </summary>
	private void RemoveStreetCollections()
	{
		if (ShowdownActions == null)
		{
			return;
		}
		int index = ShowdownActions.IndexOf(CollectedKind);
		while (index > -1)
		{
			string player = ((ActionParserBase)ShowdownActions[index]).PlayerName;
			foreach (ArrayList list in new ArrayList[] { RiverActions, TurnActions, FlopActions, PreflopActions })
			{
				if (list == null)
				{
					continue;
				}
				int i = list.IndexOf(CollectedKind);
				while (i > -1)
				{
					if (list[i].Equals(player))
					{
						list.RemoveAt(i);
						i = list.IndexOf(CollectedKind, i);
					}
					else
					{
						i = list.IndexOf(CollectedKind, i + 1);
					}
				}
			}
			index = ShowdownActions.IndexOf(CollectedKind, index + 1);
		}
	}

	/// <summary>
	/// Builds "Seat N\tposition\tdetail" from the seat's three parts; showed-and-won or
	/// showed-and-lost entries put their own text in the detail. The string[] is taken as the
	/// params array, so its three parts fill {0} to {2}.
	/// </summary>
	private void ApplySeatText(ActionParserBase action, Dictionary<int, string[]> seatTexts)
	{
		int seatIndex = Seats.IndexOf(action.PlayerName);
		if (seatIndex <= -1)
		{
			HasError = true;
			ErrorLog = ErrorLog + "Cannot find seat number for summary action Username=" + action.PlayerName + Environment.NewLine;
			return;
		}
		string[] text = seatTexts[((Seat)Seats[seatIndex]).Number];
		if (action.Kind == ActionKind.SummaryShowedAndWon || action.Kind == ActionKind.SummaryShowedAndLost)
		{
			text[2] = action.Text;
		}
		action.Text = string.Format("{0}\t{1}\t{2}", text);
	}

	private string GetPositionText(Seat seat, PlayerSummary summary)
	{
		string position = "";
		if (seat.Number == ButtonSeat)
		{
			position = " (button)";
		}
		if (summary.BlindType == 1)
		{
			position = position + " (small blind)";
		}
		if (summary.BlindType == 2)
		{
			position = position + " (big blind)";
		}
		return position;
	}

	private static bool HasFourCards(ArrayList list, ActionKind kind, Regex word)
	{
		if (list == null)
		{
			return false;
		}
		foreach (ActionParserBase action in list)
		{
			if (action.Kind == kind && !string.IsNullOrEmpty(action.Cards) && word.Matches(action.Cards).Count == 4)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Updates the first Collected for the player and reports true; false tells the caller to
	/// append a new one.
	/// </summary>
	private static bool SetCollectedAmount(ArrayList list, string player, float amount)
	{
		int index = list.IndexOf(CollectedKind);
		while (index > -1)
		{
			ActionParserBase action = (ActionParserBase)list[index];
			if (action.PlayerName == player)
			{
				action.Amount = amount;
				return true;
			}
			index = list.IndexOf(CollectedKind, index + 1);
		}
		return false;
	}

	private static bool IsSummaryWin(ActionKind kind)
	{
		return kind == ActionKind.SummaryShowedAndWon || kind == ActionKind.SummaryCollected;
	}

	/// <summary>
	/// Relies on the enum's declared order: every kind between showed-and-won and collected counts
	/// as a seat-bearing summary line.
	/// </summary>
	private static bool IsSummarySeatKind(ActionKind kind)
	{
		return kind >= ActionKind.SummaryShowedAndWon && kind <= ActionKind.SummaryCollected;
	}

	private static PlayerSummary GetSummary(Dictionary<string, PlayerSummary> summaries, string player)
	{
		if (!summaries.ContainsKey(player))
		{
			summaries.Add(player, new PlayerSummary());
		}
		return summaries[player];
	}

	private static void AddMoved(Dictionary<ArrayList, List<ActionParserBase>> moved, ArrayList list, ActionParserBase action)
	{
		if (!moved.ContainsKey(list))
		{
			moved.Add(list, new List<ActionParserBase>());
		}
		moved[list].Add(action);
	}

	/// <summary>
	/// Adds to an existing key in double precision and stores the result as float; a missing key
	/// starts at the amount.
	/// </summary>
	private static void AddAmount<TKey>(Dictionary<TKey, float> totals, TKey key, float amount)
	{
		if (totals.ContainsKey(key))
		{
			totals[key] = (float)((double)totals[key] + (double)amount);
		}
		else
		{
			totals.Add(key, amount);
		}
	}

	/// <summary>
	/// Never returns below 0: an empty or null map gives 0, and negative totals are ignored.
	/// </summary>
	private static float GetMaxAmount(Dictionary<string, float> totals)
	{
		float highest = 0f;
		if (totals != null)
		{
			foreach (float amount in totals.Values)
			{
				if (amount > highest)
				{
					highest = amount;
				}
			}
		}
		return highest;
	}

	/// <summary>
	/// Every non-null item must implement ICloneable or the cast throws; null items are dropped
	/// from the copy.
	/// </summary>
	private static ArrayList CloneList(ArrayList source)
	{
		if (source == null)
		{
			return null;
		}
		ArrayList copy = new ArrayList();
		foreach (object item in source)
		{
			ICloneable cloneable = (ICloneable)item;
			if (cloneable != null)
			{
				copy.Add(cloneable.Clone());
			}
		}
		return copy;
	}
}
