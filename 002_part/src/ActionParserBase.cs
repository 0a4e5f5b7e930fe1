using System;
using System.Runtime.InteropServices;

/// <summary>
/// Represents single action class.
/// </summary>
public abstract class ActionParserBase : ICloneable {
    /// <summary>
    /// Player name
    /// </summary>
    public string Symbol;

    /// <summary>
    /// type of action
    /// </summary>
    public ActionKind Rank;

    /// <summary>
    /// Amount of bet
    /// </summary>
    public float Value;

    public string Label;

    public string Color;

    public string Text;

    public bool IsFaceUp;



    public abstract string Describe();



    public abstract object Clone();


    /// <summary>
    /// copying constructor
    /// </summary>
    public ActionParserBase(ActionParserBase a) {
        this.Symbol = a.Symbol;
        this.Rank = a.Rank;
        this.Value = a.Value;
        this.Label = a.Label;
        this.Color = a.Color;
        this.Text = a.Text;
        
        this.IsFaceUp = a.IsFaceUp;
    }

    /// <summary>
    /// default constructor
    /// </summary>
    public ActionParserBase() {
        IsFaceUp = false;
        Rank = ActionKind.Unknown;
        Value = 0f;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        Type objtype = obj.GetType();
        // A string is matched against Symbol, and a boxed int against the numeric Rank. A boxed
        // ActionKind is not an int, so it falls through to the last check.
        if (objtype == typeof(string)) {
            return ((string)obj).Equals(this.Symbol);
        } else if (objtype == typeof(int)) {
            return ((int)obj == (int)this.Rank) ? true : false;
        } else if (objtype == typeof(ActionParserBase) || objtype.BaseType == typeof(ActionParserBase)) {
            bool eq1, eq2, eq3;
            eq1 = ((ActionParserBase)obj).Rank == this.Rank;
            eq2 = ((ActionParserBase)obj).Symbol == this.Symbol;
            eq3 = eq1 && eq2;
            return eq3 ? true : false;
        }
        return (obj == this) ? true : false;
    }
}
