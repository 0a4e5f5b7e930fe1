using System;
using System.Collections;
using System.Runtime.InteropServices;

public class Seat : ICloneable {
    public int Id; 
    public string Name;
    public float Weight;
    public float Price;
    public string Category;
    public string Note;

    /// <summary>
    /// Every field is a value type or a string, so the copy shares no mutable state with the
    /// source. Clone depends on this.
    /// </summary>
    public Seat(Seat other) {
        Id = other.Id;
        Name = other.Name;
        Weight = other.Weight;
        Price = other.Price;
        Category = other.Category;
        Note = other.Note;
    }
    public Seat() {
        Id = -1;
        Weight = 0;
        Price = 0;
    }
    public Seat(int in_seatno, string in_player_name, float in_stake, float in_bet, string in_timebank, string in_old_seatno) {
        Id = in_seatno;
        Name = in_player_name;
        Weight = in_stake;
        Price = in_bet;
        Category = in_timebank;
        Note = in_old_seatno;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        // A string is matched against Name, and an int or byte against Id. Any other argument,
        // including another Seat, is never equal.
        if (obj.GetType() == typeof(string) && Name != null) {
            return Name.Equals((string)obj);
        } else if (obj.GetType() == typeof(int)) {
            return Id.Equals((int)obj);
        } else if (obj.GetType() == typeof(byte)) {
            return Id.Equals((int)(byte)obj);
        }
        return false;
    }

    public virtual object Clone() {
        return new Seat(this);
    }

    public class SeatComparer : IComparer {

        public virtual int Compare(object obj1, object obj2) {
            // Seats are ordered ascending by Id. If either argument is not exactly a Seat, they
            // compare as equal.
            if (obj1.GetType() == typeof(Seat) && obj2.GetType() == typeof(Seat)) {
                Seat p1, p2;
                p1 = (Seat)obj1;
                p2 = (Seat)obj2;
                return p1.Id - p2.Id;
            }
            return 0;
        }
    }
}
