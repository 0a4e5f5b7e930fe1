using System;
using System.Collections;
using System.Collections.Generic;

using System.Text.RegularExpressions;
using TonyBet;

public class HandHistoryParser : HandParserBase
{
	private HandData ParseHand(List<string> lines)
	{
		if (lines != null && lines.Count > 0)
		{
			HandData result = new HandData
			{
				TableName = "TonyBet Poker",
				Source = ExporterKind.TonyBet,
				HasRefunds = false,
				HandId = -1L
			};
			// The first line decides the hand kind: a cash-game header is tried first, then a
			// tournament header; if neither matches the hand is dropped with null.
			MatchCollection matchCollection = new OtherPatterns.GameID().Matches(lines[0]);
			if (matchCollection != null && matchCollection.Count > 0)
			{
				// Euro is the default currency; group 7 only overrides it when it reads exactly
				// "eur" or "usd".
				result.CurrencyCode = "EUR";
				result.CurrencySymbol = "€";
				result.HandId = long.Parse(matchCollection[0].Groups[1].Value);
				result.GameType = matchCollection[0].Groups[2].Value;
				result.LimitType = matchCollection[0].Groups[3].Value;
				result.SmallBlind = Module1.ParseAmount(matchCollection[0].Groups[4].Value);
				result.BigBlind = Module1.ParseAmount(matchCollection[0].Groups[5].Value);
				if (!string.IsNullOrEmpty(matchCollection[0].Groups[6].Value))
				{
					result.HasAnte = true;
					result.AnteAmount = Module1.ParseAmount(matchCollection[0].Groups[6].Value);
				}
				if (matchCollection[0].Groups[7].Value == "eur")
				{
					result.CurrencyCode = "EUR";
					result.CurrencySymbol = "€";
				}
				if (matchCollection[0].Groups[7].Value == "usd")
				{
					result.CurrencyCode = "USD";
					result.CurrencySymbol = "$";
				}
				// DateTime.Parse uses the current culture and throws on text it cannot read, which
				// aborts the whole file.
				result.PlayedAt = DateTime.Parse(matchCollection[0].Groups[8].Value);
			}
			else
			{
				matchCollection = new OtherPatterns.TournamentID().Matches(lines[0]);
				if (matchCollection == null || matchCollection.Count <= 0)
				{
					return null;
				}
				result.CurrencyCode = "";
				result.CurrencySymbol = "";
				result.IsTournament = true;
				// Tournament hands carry no currency; the extra details live in Metadata instead.
				result.Metadata = new ActionDetails
				{
					IsFreeroll = true,
					Fee = 0f,
					BuyIn = 0f
				};
				result.HandId = long.Parse(matchCollection[0].Groups[1].Value);
				result.Metadata.TournamentId = long.Parse(matchCollection[0].Groups[2].Value);
				result.Description = matchCollection[0].Groups[2].Value;
				result.Metadata.TournamentName = matchCollection[0].Groups[3].Value;
				result.GameType = matchCollection[0].Groups[4].Value;
				result.LimitType = matchCollection[0].Groups[5].Value;
				result.SmallBlind = Module1.ParseAmount(matchCollection[0].Groups[6].Value);
				result.BigBlind = Module1.ParseAmount(matchCollection[0].Groups[7].Value);
				if (!string.IsNullOrEmpty(matchCollection[0].Groups[8].Value))
				{
					result.HasAnte = true;
					float ante = Module1.ParseAmount(matchCollection[0].Groups[8].Value);
					result.AnteAmount = ante;
					// Blinds are rounded to whole chips before the lookup, so 25.9 is looked up
					// as 26.
					result.Metadata.Level = this.GetBlindLevel((int)System.Convert.ToInt64(result.SmallBlind), (int)System.Convert.ToInt64(ante));
				}
				else
				{
					result.Metadata.Level = this.GetBlindLevel((int)System.Convert.ToInt64(result.SmallBlind), 0);
				}
				result.PlayedAt = DateTime.Parse(matchCollection[0].Groups[9].Value);
			}
			// Line 1 must hold the table name, table size and button seat; if it is missing or does
			// not match, the whole hand is null even when the header matched.
			matchCollection = lines.Count > 1 ? new OtherPatterns.TableNameDealSeat().Matches(lines[1]) : null;
			if (matchCollection != null && matchCollection.Count > 0)
			{
				if (result.IsTournament)
				{
					// For tournaments the table number is appended to the tournament id text, e.g.
					// "12345 7".
					result.Description = result.Description + " " + matchCollection[0].Groups[1].Value;
					result.Metadata.TableNumber = int.Parse(matchCollection[0].Groups[1].Value);
				}
				else
				{
					result.Description = TextNormalizer.NormalizeText(matchCollection[0].Groups[1].Value);
				}
				result.TableSize = int.Parse(matchCollection[0].Groups[2].Value);
				result.ButtonSeat = int.Parse(matchCollection[0].Groups[3].Value);
				int lineIndex = 2;
				Regex regex = new OtherPatterns.UserSeat();
				result.Seats = new ArrayList();
				// Seat lines are read from line 2 onward until one fails to match or the hand's
				// lines end.
				while (lineIndex < lines.Count)
				{
					matchCollection = regex.Matches(lines[lineIndex]);
					if (matchCollection == null || matchCollection.Count <= 0)
					{
						break;
					}
					int seat = int.Parse(matchCollection[0].Groups[1].Value);
					string name = matchCollection[0].Groups[2].Value;
					float stack = Module1.ParseAmount(matchCollection[0].Groups[3].Value);
					// Every seat starts with zero posted; blind posts below fill it in.
					result.Seats.Add(new Seat(seat, name, 0f, stack, result.CurrencySymbol, result.CurrencyCode));
					lineIndex++;
				}
				result.PlayerCount = result.Seats.Count;
				result.PreflopActions = new ArrayList();
				// currentList points to the street now being filled; every later line goes into it
				// until the next section header switches it.
				ArrayList currentList = result.PreflopActions;
				for (int lineNumber = lineIndex; lineNumber < lines.Count; lineNumber++)
				{
					TonyBetAction action = new TonyBetAction(lines[lineNumber]);
					// Lines already marked as hole-card or section markers are skipped here;
					// sections re-marked below are still added to their list.
					if (action == null || action.Kind == ActionKind.HOLDERCARDS)
					{
						continue;
					}
					switch (action.Kind)
					{
					case ActionKind.PostSmallBlind:
					case ActionKind.PostBigBlind:
					{
						// IndexOf relies on the Seat equality matching whatever PlayerName holds; a
						// miss just leaves the seat's post unset.
						int seatIndex = result.Seats.IndexOf(action.PlayerName);
						if (seatIndex > -1)
						{
							((Seat)result.Seats[seatIndex]).PostedAmount = action.Amount;
						}
						if (action.Kind == ActionKind.PostSmallBlind)
						{
							float posted = action.Amount;
							float smallBlind = result.SmallBlind;
							// Posts are compared with a 0.001 tolerance because amounts are
							// floats; any other amount flags the hand as in error.
							if (posted < smallBlind - 0.001 || posted > smallBlind + 0.001)
							{
								result.HasError = true;
							}
						}
						if (action.Kind == ActionKind.PostBigBlind)
						{
							float posted = action.Amount;
							float bigBlind = result.BigBlind;
							if (posted < bigBlind - 0.001 || posted > bigBlind + 0.001)
							{
								result.HasError = true;
							}
						}
						break;
					}
					case ActionKind.Section:
						if (action.Text.Contains("HOLE CARDS"))
						{
							action.Kind = ActionKind.HOLDERCARDS;
						}
						if (action.Text.Contains("FLOP"))
						{
							// A second FLOP, TURN or RIVER header (for example a run-twice board)
							// sets HasRefunds and replaces the earlier street list.
							if (result.FlopActions != null)
							{
								result.HasRefunds = true;
							}
							result.FlopActions = new ArrayList();
							currentList = result.FlopActions;
						}
						if (action.Text.Contains("TURN"))
						{
							if (result.TurnActions != null)
							{
								result.HasRefunds = true;
							}
							result.TurnActions = new ArrayList();
							currentList = result.TurnActions;
						}
						if (action.Text.Contains("RIVER"))
						{
							if (result.RiverActions != null)
							{
								result.HasRefunds = true;
							}
							result.RiverActions = new ArrayList();
							currentList = result.RiverActions;
						}
						if (action.Text.Contains("SHOW DOWN"))
						{
							result.ShowdownActions = new ArrayList();
							currentList = result.ShowdownActions;
							action.Kind = ActionKind.HOLDERCARDS;
						}
						if (action.Text.Contains("SUMMARY"))
						{
							result.SummaryActions = new ArrayList();
							currentList = result.SummaryActions;
							action.Kind = ActionKind.HOLDERCARDS;
						}
						if (action.Text.Contains("HAND CANCELLED"))
						{
							result.HasError = true;
						}
						break;
					case ActionKind.TotalPot:
						result.ReportedTotal = action.Amount;
						break;
					}
					action.CurrencySymbol = result.CurrencySymbol;
					currentList.Add(action);
				}
				// Cancellation is polled once per parsed hand; ParseFile stops after the hand that
				// saw it.
				_Deleted = this.IsCancelled();
				return result;
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// Maps a tournament small blind and ante pair to a level number from 1 to 38; any pair not
	/// listed, including a known blind with the wrong ante, gives 0. For example 150 with ante 25
	/// is level 6.
	/// </summary>
	private int GetBlindLevel(int smallBlind, int ante)
	{
		switch (smallBlind)
		{
		case 0:
			return 0;
		case 25:
			if (ante == 0)
			{
				return 1;
			}
			return 0;
		case 50:
			if (ante == 0)
			{
				return 2;
			}
			return 0;
		case 75:
			if (ante == 0)
			{
				return 3;
			}
			return 0;
		case 100:
			if (ante == 0)
			{
				return 4;
			}
			return 0;
		case 150:
			if (ante == 0)
			{
				return 5;
			}
			if (ante == 25)
			{
				return 6;
			}
			return 0;
		case 200:
			if (ante == 30)
			{
				return 7;
			}
			return 0;
		case 250:
			if (ante == 40)
			{
				return 8;
			}
			return 0;
		case 300:
			if (ante == 60)
			{
				return 9;
			}
			return 0;
		case 400:
			if (ante == 75)
			{
				return 10;
			}
			return 0;
		case 500:
			if (ante == 100)
			{
				return 11;
			}
			return 0;
		case 600:
			if (ante == 150)
			{
				return 12;
			}
			return 0;
		case 800:
			if (ante == 180)
			{
				return 13;
			}
			return 0;
		case 1000:
			if (ante == 240)
			{
				return 14;
			}
			return 0;
		case 1250:
			if (ante == 320)
			{
				return 15;
			}
			return 0;
		case 1500:
			if (ante == 430)
			{
				return 16;
			}
			return 0;
		case 2000:
			if (ante == 500)
			{
				return 17;
			}
			return 0;
		case 2500:
			if (ante == 620)
			{
				return 18;
			}
			return 0;
		case 3000:
			if (ante == 820)
			{
				return 19;
			}
			return 0;
		case 4000:
			if (ante == 950)
			{
				return 20;
			}
			return 0;
		case 5000:
			if (ante == 1250)
			{
				return 21;
			}
			return 0;
		case 6000:
			if (ante == 1700)
			{
				return 22;
			}
			return 0;
		case 8000:
			if (ante == 2000)
			{
				return 23;
			}
			return 0;
		case 10000:
			if (ante == 2500)
			{
				return 24;
			}
			return 0;
		case 12500:
			if (ante == 3200)
			{
				return 25;
			}
			return 0;
		case 15000:
			if (ante == 4300)
			{
				return 26;
			}
			return 0;
		case 20000:
			if (ante == 5000)
			{
				return 27;
			}
			return 0;
		case 25000:
			if (ante == 6200)
			{
				return 28;
			}
			return 0;
		case 30000:
			if (ante == 8200)
			{
				return 29;
			}
			return 0;
		case 40000:
			if (ante == 9500)
			{
				return 30;
			}
			return 0;
		case 50000:
			if (ante == 12500)
			{
				return 31;
			}
			return 0;
		case 60000:
			if (ante == 17000)
			{
				return 32;
			}
			return 0;
		case 80000:
			if (ante == 20000)
			{
				return 33;
			}
			return 0;
		case 100000:
			if (ante == 25000)
			{
				return 34;
			}
			return 0;
		case 125000:
			if (ante == 32000)
			{
				return 35;
			}
			return 0;
		case 150000:
			if (ante == 43000)
			{
				return 36;
			}
			return 0;
		case 200000:
			if (ante == 50000)
			{
				return 37;
			}
			return 0;
		case 250000:
		{
			if (ante == 62000)
			{
				return 38;
			}
			return 0;
		}
		default:
		{
			return 0;
		}
		}
	}

	public override List<HandData> ParseFile(string path)
	{
		if (!System.IO.File.Exists(path))
		{
			return null;
		}
		System.IO.FileStream fileStream;
		System.IO.StreamReader streamReader;
		try
		{
			// FileShare.ReadWrite lets the file be read while another process is still writing it.
			fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
			streamReader = new System.IO.StreamReader(fileStream, System.Text.Encoding.UTF8);
		}
		catch (System.IO.IOException)
		{
			// Only IOException is caught; access or path errors still throw.
			return null;
		}
		List<string> list = new List<string>();
		if (!streamReader.EndOfStream)
		{
			do
			{
				list.Add(streamReader.ReadLine());
			}
			while (!streamReader.EndOfStream);
		}
		streamReader.Close();
		fileStream.Close();
		System.GC.Collect();
		Regex gameIdRegex = new OtherPatterns.GameID();
		Regex tournamentIdRegex = new OtherPatterns.TournamentID();
		List<List<string>> handLines = new List<List<string>>();
		int index = -1;
		// A hand starts at each cash or tournament header line; lines before the first header are
		// discarded.
		for (int i = 0; i < list.Count; i++)
		{
			MatchCollection gameMatches = gameIdRegex.Matches(list[i]);
			MatchCollection tournamentMatches = tournamentIdRegex.Matches(list[i]);
			if (gameMatches != null && gameMatches.Count > 0)
			{
				handLines.Add(new List<string>());
				index++;
				handLines[index].Add(list[i]);
			}
			else if (tournamentMatches != null && tournamentMatches.Count > 0)
			{
				handLines.Add(new List<string>());
				index++;
				handLines[index].Add(list[i]);
			}
			else if (handLines.Count > 0)
			{
				handLines[index].Add(list[i]);
			}
		}
		List<HandData> hands = new List<HandData>();
		if (index > -1)
		{
			for (int j = 0; j <= index; j++)
			{
				// A null from ParseHand is still added, so callers must expect null entries.
				hands.Add(this.ParseHand(handLines[j]));
				if (_Deleted)
				{
					break;
				}
			}
		}
		System.GC.Collect();
		return hands;
	}

	public HandHistoryParser(CancelCheck cancelCheck)
		: base(cancelCheck)
	{
	}

	public HandHistoryParser()
		: base(null)
	{
	}
}
