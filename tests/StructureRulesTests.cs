/*
 * Specifies StructureRules and StructureFacing. Build keeps only catalog rows whose names are on a
 * known structure list, matched ignoring case. Each kept row becomes a structure entry with a tab,
 * a kind, a cleaned label and a tile size of at least one. RowOffsets lays copies along one row,
 * stepping by the longer side plus the spacing. StructureFacing turns, names and sizes a structure
 * in quarter turns, wrapping the facing.
 */
using StarshipTroopersTrainer;

namespace Trainer.Tests;

public class StructureRulesTests
{
    /// <summary>
    /// Every definition is a faction-less structure row, so only the name decides whether Build
    /// lists it.
    /// </summary>
    private static UnitDef Def(string name, string label = "", int width = 1, int depth = 1) =>
        new(name, label, "structure", "ground", "none", [], TileWidth: width, TileDepth: depth);

    [Fact]
    public void Build_ListsCatalogStructuresByTabThenLabel()
    {
        // MG_Turret goes to Federation as a Turret, keeping its 2x3 size and showing its name as
        // the label; Bug_Lair follows under Arachnids as a Nest.
        var structures = StructureRules.Build([Def("Bug_Lair", "Lair"), Def("MG_Turret", "", 2, 3)]);

        Assert.Equal(
            [new(SpawnTab.Federation, "MG Turret", "MG_Turret", "Turret", false, true, true, 2, 3),
             new SpawnEntry(SpawnTab.Arachnids, "Lair", "Bug_Lair", "Nest", false, true, true, 1, 1)],
            structures);
    }

    [Fact]
    public void RowOffsets_StepAlongOneRow()
    {
        // With width 3, depth 2 and spacing 2, each step is 3 + 2 = 5 along X.
        Assert.Equal([(0f, 0f), (5f, 0f), (10f, 0f)], StructureRules.RowOffsets(3, 3, 2, 2));
    }

    [Fact]
    public void Facing_TurnsAStructure()
    {
        // Rotate(0, 1) gives facing 1, which is 90 degrees and labelled E, and the 3x2 footprint
        // swaps to 2x3.
        var facing = StructureFacing.Rotate(0, 1);

        Assert.Equal(1, facing);
        Assert.Equal(90f, StructureFacing.Degrees(facing));
        Assert.Equal("90° E", StructureFacing.Label(facing));
        Assert.Equal((2, 3), StructureFacing.Footprint(3, 2, facing));
    }

    [Fact]
    public void Build_MatchesListedNamesIgnoringCaseAndKeepsTheFirst()
    {
        var structures = StructureRules.Build([Def("mg_turret", "First"), Def("MG_TURRET", "Second"), Def("Random_Hut")]);

        // Both spellings of MG_Turret match one listed name, and only the first row is kept, with
        // its own casing and label; Random_Hut is not listed and is dropped.
        Assert.Equal(["mg_turret First"], structures.Select(entry => entry.Name + " " + entry.Label));
    }

    [Theory]
    [InlineData("", "Gate")]
    [InlineData("Iron Gate closed", "Iron Gate")]
    public void Build_CutsClosedFromTheLabel(string label, string shown)
    {
        // A trailing closed is cut whether the label comes from the name (Gate Closed) or from the
        // row.
        Assert.Equal(shown, StructureRules.Build([Def("Gate_Closed", label)]).Single().Label);
    }

    [Fact]
    public void Build_MakesTileSizesAtLeastOne()
    {
        var entry = StructureRules.Build([Def("MG_Turret", "", 0, -2)]).Single();

        // Zero and negative sizes are raised to 1.
        Assert.Equal((1, 1), (entry.TileWidth, entry.TileDepth));
    }

    [Theory]
    [InlineData(0, 1, 0f)]
    [InlineData(9, 5, 20f)]
    public void RowOffsets_ClampTheCountAndStepByTheLongerSide(int count, int placed, float lastX)
    {
        // With width 1 and depth 3 the longer side is 3, so each step is 3 + 2 = 5. A count of 0
        // places one copy, and 9 is cut to 5, ending at X 20.
        var offsets = StructureRules.RowOffsets(count, 1, 3, 2);

        Assert.Equal(placed, offsets.Count);
        Assert.Equal(lastX, offsets[^1].X);
    }

    [Theory]
    [InlineData(0, -1, 3)]
    [InlineData(3, 6, 1)]
    public void Facing_RotateWraps(int facing, int steps, int turned)
    {
        // Facings wrap modulo four: 0 turned by -1 is 3, and 3 turned by 6 is 1.
        Assert.Equal(turned, StructureFacing.Rotate(facing, steps));
    }

    [Fact]
    public void Facing_DegreesAndLabelNormalizeTheFacing()
    {
        // Out-of-range facings are normalized first, so 5 reads as 1 (90 degrees) and -1 as 3
        // (270° W).
        Assert.Equal(90f, StructureFacing.Degrees(5));
        Assert.Equal("270° W", StructureFacing.Label(-1));
    }

    [Theory]
    [InlineData(2, 3, 2)]
    [InlineData(3, 2, 3)]
    public void Facing_FootprintTransposesAtEastAndWest(int facing, int width, int depth)
    {
        // At facing 2 the 3x2 footprint is unchanged; at facing 3 it swaps to 2x3, as at facing 1.
        Assert.Equal((width, depth), StructureFacing.Footprint(3, 2, facing));
    }
}
