using StarshipTroopersTrainer;

namespace Trainer.Tests;

public class SpawnPlacementTests
{
    [Fact]
    public void FormationOffsets_FivePerRow()
    {
        Assert.Equal([(0f, 0f), (2f, 0f), (4f, 0f), (6f, 0f), (8f, 0f), (0f, 2f), (2f, 2f)], SpawnPlacement.FormationOffsets(7, 2));
    }

    [Fact]
    public void Amount_KeepsDigitsAndParses()
    {
        Assert.Equal("12", SpawnPlacement.AmountText("a1b2"));
        Assert.Equal(12, SpawnPlacement.ParseAmount("12"));
    }
}
