/*
 * Holds one table seat: its number, player name, posted amount, chip count and currency symbol and
 * code. Clone builds a new Seat through the copy constructor, and the nested comparer sorts seats
 * by Number.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

public class Seat : ICloneable {
    public int Number; 
    public string Name;
    public float PostedAmount;
    public float Chips;
    public string CurrencySymbol;
    public string CurrencyCode;

    /// <summary>
    /// Copies all six fields; Clone relies on this, so any field added to Seat must be copied here
    /// too.
    /// </summary>
    public Seat(Seat other) {
        Number = other.Number;
        Name = other.Name;
        PostedAmount = other.PostedAmount;
        Chips = other.Chips;
        CurrencySymbol = other.CurrencySymbol;
        CurrencyCode = other.CurrencyCode;
    }
    public Seat() {
        // Number starts at -1 rather than 0, so a default seat does not match Equals(0); Name and
        // both currency strings stay null.
        Number = -1;
        PostedAmount = 0;
        Chips = 0;
    }
    public Seat(int in_seatno, string in_player_name, float in_posted, float in_chips, string in_currency_symbol, string in_currency_code) {
        Number = in_seatno;
        Name = in_player_name;
        PostedAmount = in_posted;
        Chips = in_chips;
        CurrencySymbol = in_currency_symbol;
        CurrencyCode = in_currency_code;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        // A string is matched against Name, and an int or byte against Number. Any other argument,
        // including another Seat, is never equal.
        if (obj.GetType() == typeof(string) && Name != null) {
            return Name.Equals((string)obj);
        } else if (obj.GetType() == typeof(int)) {
            return Number.Equals((int)obj);
        } else if (obj.GetType() == typeof(byte)) {
            return Number.Equals((int)(byte)obj);
        }
        return false;
    }

    public virtual object Clone() {
        return new Seat(this);
    }

    public class SeatComparer : IComparer {

        public virtual int Compare(object obj1, object obj2) {
            // Seats are ordered ascending by Number. If either argument is not exactly a Seat, they
            // compare as equal.
            if (obj1.GetType() == typeof(Seat) && obj2.GetType() == typeof(Seat)) {
                Seat p1, p2;
                p1 = (Seat)obj1;
                p2 = (Seat)obj2;
                // For seats 3 and 7 this gives -4, so seat 3 sorts first.
                return p1.Number - p2.Number;
            }
            return 0;
        }
    }
}
