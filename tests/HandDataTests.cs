/*
 * These tests check HandData.MarkAllInActions on action lists built by hand. Each all-in must be
 * rewritten as Raise, Call or Bet according to what came before it on its own street. The
 * assertions read the items back by position, so the lists must keep their order.
 */
using System.Collections;
using Xunit;

public class HandDataTests
{
    private static ActionItem Action(ActionKind kind, string player, float amount)
    {
        return new ActionItem { Kind = kind, PlayerName = player, Amount = amount };
    }

    [Fact]
    public void AllInsAreMarkedAsBetsRaisesOrCallsOnTheirStreet()
    {
        // Carol's all-in tops the big blind, Dave's does not, and Alice's opens the flop.
        HandData hand = new HandData
        {
            PreflopActions = new ArrayList { Action(ActionKind.SmallBlind, "Alice", 1f), Action(ActionKind.BigBlind, "Bob", 2f), Action(ActionKind.AllIn, "Carol", 10f), Action(ActionKind.AllIn, "Dave", 5f) },
            FlopActions = new ArrayList { Action(ActionKind.AllIn, "Alice", 20f) }
        };
        hand.MarkAllInActions();
        Assert.Equal(new[] { ActionKind.Raise, ActionKind.Call }, new[] { ((ActionItem)hand.PreflopActions[2]).Kind, ((ActionItem)hand.PreflopActions[3]).Kind });
        Assert.Equal(ActionKind.Bet, ((ActionItem)hand.FlopActions[0]).Kind);
    }
}
