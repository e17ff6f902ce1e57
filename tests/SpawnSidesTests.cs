/*
 * Pins how PickHostile chooses an alliance for spawned units. A row whose faction matches the tab
 * wins first; otherwise the eligible row with the largest count is picked, with ties going to the
 * lower id. Rogue rows are the fallback, and null is the result when nothing qualifies.
 */
using StarshipTroopersTrainer;

namespace Trainer.Tests;

public class SpawnSidesTests
{
    [Fact]
    public void PickHostile_PrefersTheTabsFaction()
    {
        AllianceInfo[] alliances = [new(1, false, true, false, false, 40, "federation"), new(2, false, true, false, false, 10, "arachnid")];

        // Arachnids get alliance 2 despite its lower count, because its faction matches;
        // Federation gets 1.
        Assert.Equal(2, SpawnSides.PickHostile(alliances, SpawnSides.FactionOf(SpawnTab.Arachnids)));
        Assert.Equal(1, SpawnSides.PickHostile(alliances, SpawnSides.FactionOf(SpawnTab.Federation)));
    }

    [Fact]
    public void PickHostile_NeverPicksThePlayerOrGaia()
    {
        AllianceInfo[] alliances = [new(1, true, true, false, false, 90), new(2, false, true, false, true, 80), new(3, false, true, false, false, 5)];

        // Counts 90 and 80 are passed over because those rows are the player and Gaia, leaving 3.
        Assert.Equal(3, SpawnSides.PickHostile(alliances));
    }

    [Fact]
    public void PickHostile_EqualCountsGoToTheLowerId()
    {
        AllianceInfo[] alliances = [new(5, false, true, false, false, 10), new(3, false, true, false, false, 10)];

        // On a tie at 10 the lower id, 3, wins regardless of list order.
        Assert.Equal(3, SpawnSides.PickHostile(alliances));
    }

    [Fact]
    public void PickHostile_FallsBackToTheLowestRogueElseNull()
    {
        AllianceInfo[] alliances = [new(1, true, false, true, false, 5), new(4, false, false, true, false, 5), new(2, false, false, true, false, 5), new(0, false, false, false, false, 5)];

        // No row has the second flag, so the lowest-id rogue that is not the player, 2, is picked;
        // the slice holding only alliance 0 has no candidate and gives null.
        Assert.Equal(2, SpawnSides.PickHostile(alliances));
        Assert.Null(SpawnSides.PickHostile(alliances[3..]));
    }
}
