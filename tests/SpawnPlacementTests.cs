/*
 * Checks the placement helpers: formation offsets are laid out five to a row at the given spacing,
 * with the count held to a range. Amount text is cut to digits and parsed into a clamped spawn
 * count.
 */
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

    [Theory]
    [InlineData(0, 1, 0f, 0f)]
    [InlineData(25, 20, 8f, 6f)]
    public void FormationOffsets_ClampTheCount(int count, int placed, float lastX, float lastZ)
    {
        // A count of 0 still yields one offset at the origin, and 25 is cut to 20, whose last
        // offset is column five of row four: (8, 6).
        var offsets = SpawnPlacement.FormationOffsets(count, 2);

        Assert.Equal(placed, offsets.Count);
        Assert.Equal((lastX, lastZ), offsets[^1]);
    }

    [Theory]
    [InlineData("a1b23", "12")]
    [InlineData(null, "")]
    public void AmountText_KeepsTheFirstTwoDigits(string? text, string kept)
    {
        // Only the first two digits survive, and null yields an empty string.
        Assert.Equal(kept, SpawnPlacement.AmountText(text!));
    }

    [Theory]
    [InlineData("0", 1)]
    [InlineData("25", 20)]
    [InlineData("x", 1)]
    public void ParseAmount_ClampsOrGivesOne(string text, int amount)
    {
        // Parsed counts are clamped to 1..20, and unreadable text gives 1.
        Assert.Equal(amount, SpawnPlacement.ParseAmount(text));
    }
}
