using StarshipTroopersTrainer;

namespace Trainer.Tests;

public class RosterRulesTests
{
    internal static UnitDef Def(string name, string className = "infantry", string faction = "federation", string label = "", string category = "ground", string propulsion = "legs", float lifetime = 0) =>
        new(name, label, className, category, propulsion, faction.Length == 0 ? [] : faction.Split(','), lifetime);

    [Fact]
    public void Build_ListsUnitsByTabThenLabel()
    {
        var roster = RosterRules.Build([Def("Warrior_Bug", "horde", "arachnid", "Warrior"), Def("Light_Trooper"), Def("Merc", "vehicle", "gaia")]);

        Assert.Equal(
            [new(SpawnTab.Federation, "Light Trooper", "Light_Trooper", "Infantry", false, true, false, 1, 1),
             new(SpawnTab.Arachnids, "Warrior", "Warrior_Bug", "Horde", false, true, false, 1, 1),
             new SpawnEntry(SpawnTab.Other, "Merc", "Merc", "Vehicle", false, true, false, 1, 1)],
            roster);
    }

    [Fact]
    public void Sort_ByTypeThenLabel_OrByLabel()
    {
        var roster = RosterRules.Build([Def("Zed"), Def("Tank", "vehicle"), Def("Bug", "horde", "arachnid"), Def("Ace")]);

        Assert.Equal(["Ace", "Zed", "Tank", "Bug"], RosterRules.Sort(roster, SpawnSort.Type).Select(entry => entry.Name));
        Assert.Equal(["Ace", "Bug", "Tank", "Zed"], RosterRules.Sort(roster, SpawnSort.Name).Select(entry => entry.Name));
    }

    [Fact]
    public void Filter_ListsTheTab_OrSearchesEveryTab()
    {
        var roster = RosterRules.Build([Def("Trooper"), Def("Bug_Trooper", "infantry", "arachnid"), Def("Tank", "vehicle")]);

        Assert.Equal(["Tank", "Trooper"], RosterRules.Filter(roster, SpawnTab.Federation, "").Select(entry => entry.Name));
        Assert.Equal(["Trooper", "Bug_Trooper"], RosterRules.Filter(roster, SpawnTab.Federation, "troop").Select(entry => entry.Name));
    }
}
