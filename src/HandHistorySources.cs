using System.Collections.Generic;

/// <summary>
/// Where the hand trackers found on this machine import hand histories from.
/// </summary>
public class HandHistorySources
{
    /// <summary>
    /// Poker Tracker import paths by room
    /// </summary>
    public Dictionary<string, List<string>> PokerTrackerPaths;
    public string HoldemManager1Path;
    public string HoldemManager2Path;
}
