using StarshipTroopersTrainer;

namespace Trainer.Tests;

public class SpawnSidesTests
{
    [Fact]
    public void PickHostile_PrefersTheTabsFaction()
    {
        AllianceInfo[] alliances = [new(1, false, true, false, false, 40, "federation"), new(2, false, true, false, false, 10, "arachnid")];

        Assert.Equal(2, SpawnSides.PickHostile(alliances, SpawnSides.FactionOf(SpawnTab.Arachnids)));
        Assert.Equal(1, SpawnSides.PickHostile(alliances, SpawnSides.FactionOf(SpawnTab.Federation)));
    }
}
