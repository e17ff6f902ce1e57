using StarshipTroopersTrainer;

namespace Trainer.Tests;

public class StructureRulesTests
{
    private static UnitDef Def(string name, string label = "", int width = 1, int depth = 1) =>
        new(name, label, "structure", "ground", "none", [], TileWidth: width, TileDepth: depth);

    [Fact]
    public void Build_ListsCatalogStructuresByTabThenLabel()
    {
        var structures = StructureRules.Build([Def("Bug_Lair", "Lair"), Def("MG_Turret", "", 2, 3)]);

        Assert.Equal(
            [new(SpawnTab.Federation, "MG Turret", "MG_Turret", "Turret", false, true, true, 2, 3),
             new SpawnEntry(SpawnTab.Arachnids, "Lair", "Bug_Lair", "Nest", false, true, true, 1, 1)],
            structures);
    }

    [Fact]
    public void RowOffsets_StepAlongOneRow()
    {
        Assert.Equal([(0f, 0f), (5f, 0f), (10f, 0f)], StructureRules.RowOffsets(3, 3, 2, 2));
    }

    [Fact]
    public void Facing_TurnsAStructure()
    {
        var facing = StructureFacing.Rotate(0, 1);

        Assert.Equal(1, facing);
        Assert.Equal(90f, StructureFacing.Degrees(facing));
        Assert.Equal("90° E", StructureFacing.Label(facing));
        Assert.Equal((2, 3), StructureFacing.Footprint(3, 2, facing));
    }
}
