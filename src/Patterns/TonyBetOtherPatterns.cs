using System.Text.RegularExpressions;

namespace TonyBet
{
    /// <summary>
    /// The header, table and seat lines of a TonyBet hand history.
    /// </summary>
    public class OtherPatterns
    {
        /// <summary>
        /// "TonyBet Hand #100001: Hold'em No Limit (€0.05/€0.10) eur - 2026/12/01 20:15:30": 1 hand id, 2 game, 3 limit, 4 small blind, 5 big blind, 6 ante, 7 currency, 8 date and time
        /// </summary>
        public class GameID : Regex
        {
            public GameID()
                : base(@"^TonyBet Hand #(\d+): (.+?) ((?:No|Pot|Fixed) Limit) \([€$]?([\d.,]+)/[€$]?([\d.,]+)(?: ante [€$]?([\d.,]+))?\) (eur|usd) - (.+)$", RegexOptions.Compiled)
            {
            }
        }

        /// <summary>
        /// "TonyBet Hand #200001: Tournament #5001 (Sunday Freeroll) Hold'em No Limit (150/300 ante 25) - 2026/12/01 21:00:00": 1 hand id, 2 tournament id, 3 label, 4 game, 5 limit (No, Pot or Fixed), 6 small blind, 7 big blind, 8 ante, 9 date and time
        /// </summary>
        public class TournamentID : Regex
        {
            public TournamentID()
                : base(@"^TonyBet Hand #(\d+): Tournament #(\d+) \((.*)\) (.+?) (No|Pot|Fixed) Limit \([€$]?([\d.,]+)/[€$]?([\d.,]+)(?: ante [€$]?([\d.,]+))?\) - (.+)$", RegexOptions.Compiled)
            {
            }
        }

        /// <summary>
        /// "Table 'Paris 3' 6-max Seat #1 is the button": 1 table name or tournament table number, 2 table size, 3 button seat
        /// </summary>
        public class TableNameDealSeat : Regex
        {
            public TableNameDealSeat()
                : base(@"^Table '(.+)' (\d+)-max Seat #(\d+) is the button", RegexOptions.Compiled)
            {
            }
        }

        /// <summary>
        /// "Seat 1: Alice (€10.00 in chips)": 1 seat, 2 player, 3 stack
        /// </summary>
        public class UserSeat : Regex
        {
            public UserSeat()
                : base(@"^Seat (\d+): (.+) \([€$]?([\d.,]+) in chips\)", RegexOptions.Compiled)
            {
            }
        }
    }
}
