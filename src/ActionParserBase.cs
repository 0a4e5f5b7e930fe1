using System;
using System.Runtime.InteropServices;

/// <summary>
/// Represents single action class.
/// </summary>
public abstract class ActionParserBase : ICloneable {
    /// <summary>
    /// Player name
    /// </summary>
    public string PlayerName;

    /// <summary>
    /// type of action
    /// </summary>
    public ActionKind Kind;

    /// <summary>
    /// Amount of bet
    /// </summary>
    public float Amount;

    public string Cards;

    public string CurrencySymbol;

    public string Text;

    public bool IsAllIn;



    public abstract string Describe();



    public abstract object Clone();


    /// <summary>
    /// copying constructor
    /// </summary>
    public ActionParserBase(ActionParserBase a) {
        this.PlayerName = a.PlayerName;
        this.Kind = a.Kind;
        this.Amount = a.Amount;
        this.Cards = a.Cards;
        this.CurrencySymbol = a.CurrencySymbol;
        this.Text = a.Text;
        
        this.IsAllIn = a.IsAllIn;
    }

    /// <summary>
    /// default constructor
    /// </summary>
    public ActionParserBase() {
        IsAllIn = false;
        Kind = ActionKind.Unknown;
        Amount = 0f;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        Type objtype = obj.GetType();
        // A string is matched against PlayerName, and a boxed int against the numeric Kind. A boxed
        // ActionKind is not an int, so it falls through to the last check.
        if (objtype == typeof(string)) {
            return ((string)obj).Equals(this.PlayerName);
        } else if (objtype == typeof(int)) {
            return (int)obj == (int)this.Kind;
        } else if (objtype == typeof(ActionParserBase) || objtype.BaseType == typeof(ActionParserBase)) {
            return ((ActionParserBase)obj).Kind == this.Kind && ((ActionParserBase)obj).PlayerName == this.PlayerName;
        }
        return obj == this;
    }
}
