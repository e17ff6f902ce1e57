/*
 * Checks that ForRank turns a rank into experience by reading one cap from the list.
 */
using StarshipTroopersTrainer;

namespace Trainer.Tests;

public class ExperienceMathTests
{
    [Fact]
    public void ForRank_ReadsTheRanksCap()
    {
        Assert.Equal(250f, ExperienceMath.ForRank([100, 250, 500], 3, 2));
    }

    /// <summary>
    /// Rank 0 and an empty list give 0, a leading 0 cap lets the rank index the list directly, rank
    /// is held to maxLevel, and maxLevel 0 with rank 5 gives the last cap.
    /// </summary>
    [Theory]
    [InlineData(new[] { 100, 250, 500 }, 3, 0, 0f)]
    [InlineData(new int[0], 3, 2, 0f)]
    [InlineData(new[] { 0, 100, 250, 500 }, 3, 2, 250f)]
    [InlineData(new[] { 0, 100, 250, 500 }, 2, 3, 250f)]
    [InlineData(new[] { 100, 250, 500 }, 0, 5, 500f)]
    public void ForRank_Rules(int[] caps, int maxLevel, int rank, float experience)
    {
        Assert.Equal(experience, ExperienceMath.ForRank(caps, maxLevel, rank));
    }
}
