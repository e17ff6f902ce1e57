using StarshipTroopersTrainer;

namespace Trainer.Tests;

public class ExperienceMathTests
{
    [Fact]
    public void ForRank_ReadsTheRanksCap()
    {
        Assert.Equal(250f, ExperienceMath.ForRank([100, 250, 500], 3, 2));
    }
}
