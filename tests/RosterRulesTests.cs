/*
 * Specifies how RosterRules turns catalog definitions into spawn entries, then sorts and filters
 * them. The tests cover which rows are dropped, which tab and kind each row gets, and how labels
 * are shown and made unique. They also cover how sort orders and searches behave. Def and Entry
 * fill in defaults, so each test spells out only the fields it varies.
 */
using StarshipTroopersTrainer;

namespace Trainer.Tests;

public class RosterRulesTests
{
    /// <summary>
    /// A comma-separated faction string becomes the faction array; an empty string gives an empty
    /// array rather than one blank faction, which Build_PicksTheTab relies on.
    /// </summary>
    private static UnitDef Def(string name, string className = "infantry", string faction = "federation", string label = "", string category = "ground", string propulsion = "legs", float lifetime = 0) =>
        new(name, label, className, category, propulsion, faction.Length == 0 ? [] : faction.Split(','), lifetime);

    /// <summary>
    /// Expected entries use the positional form with the same two fixed flags and a 1x1 size; Kind
    /// defaults to Infantry and the tab to Federation.
    /// </summary>
    private static SpawnEntry Entry(string name, string label, string kind = "Infantry", SpawnTab tab = SpawnTab.Federation, bool structure = false) =>
        new(tab, label, name, kind, false, true, structure, 1, 1);

    [Fact]
    public void Build_ListsUnitsByTabThenLabel()
    {
        // Input order is mixed, so the test shows Build ordering by tab (Federation, Arachnids,
        // Other) before label, and showing Light_Trooper's blank label as its name with spaces.
        var roster = RosterRules.Build([Def("Warrior_Bug", "horde", "arachnid", "Warrior"), Def("Light_Trooper"), Def("Merc", "vehicle", "gaia")]);

        Assert.Equal(
            [Entry("Light_Trooper", "Light Trooper"), Entry("Warrior_Bug", "Warrior", "Horde", SpawnTab.Arachnids), Entry("Merc", "Merc", "Vehicle", SpawnTab.Other)],
            roster);
    }

    [Fact]
    public void Sort_ByTypeThenLabel_OrByLabel()
    {
        var roster = RosterRules.Build([Def("Zed"), Def("Tank", "vehicle"), Def("Bug", "horde", "arachnid"), Def("Ace")]);

        // Type order ranks kinds by a fixed list (here Infantry, then Vehicle, then Horde) with
        // the label inside a kind; Name order ignores kind.
        Assert.Equal(["Ace", "Zed", "Tank", "Bug"], RosterRules.Sort(roster, SpawnSort.Type).Select(entry => entry.Name));
        Assert.Equal(["Ace", "Bug", "Tank", "Zed"], RosterRules.Sort(roster, SpawnSort.Name).Select(entry => entry.Name));
    }

    [Fact]
    public void Filter_ListsTheTab_OrSearchesEveryTab()
    {
        var roster = RosterRules.Build([Def("Trooper"), Def("Bug_Trooper", "infantry", "arachnid"), Def("Tank", "vehicle")]);

        // A blank search lists only the given tab by label, while a search ignores the tab and
        // keeps roster order, so the arachnid Bug_Trooper follows Trooper and Tank is dropped.
        Assert.Equal(["Tank", "Trooper"], RosterRules.Filter(roster, SpawnTab.Federation, "").Select(entry => entry.Name));
        Assert.Equal(["Trooper", "Bug_Trooper"], RosterRules.Filter(roster, SpawnTab.Federation, "troop").Select(entry => entry.Name));
    }

    [Fact]
    public void Build_DropsHiddenNames()
    {
        // Test_Trooper and Trooper_Dying are both treated as hidden, so neither reaches the
        // roster.
        Assert.Empty(RosterRules.Build([Def("Test_Trooper"), Def("Trooper_Dying")]));
    }

    /// <summary>
    /// Only the two rows in category air with wing propulsion are kept; a lifetime of 3, a ground
    /// aircraft with rotor and legged infantry marked air are all dropped.
    /// </summary>
    [Theory]
    [InlineData("infantry", "federation", "ground", "legs", 3f, false)]
    [InlineData("aircraft", "federation", "ground", "rotor", 0f, false)]
    [InlineData("aircraft", "federation", "air", "wing", 0f, true)]
    [InlineData("infantry", "federation", "air", "legs", 0f, false)]
    [InlineData("swarm", "arachnid", "air", "wing", 0f, true)]
    public void Build_DropsEffectRows(string className, string faction, string category, string propulsion, float lifetime, bool kept)
    {
        Assert.Equal(kept, RosterRules.Build([Def("Unit", className, faction, "", category, propulsion, lifetime)]).Count == 1);
    }

    /// <summary>
    /// Infantry listing arachnid among its factions goes to Arachnids, and gaia alone goes to
    /// Other. A vehicle with two factions or with none is left out, so SingleOrDefault yields null.
    /// </summary>
    [Theory]
    [InlineData("infantry", "federation,arachnid", "Arachnids")]
    [InlineData("vehicle", "arachnid,federation", null)]
    [InlineData("vehicle", "gaia", "Other")]
    [InlineData("vehicle", "gaia,mercenary", null)]
    [InlineData("vehicle", "", null)]
    public void Build_PicksTheTab(string className, string factions, string? tab)
    {
        Assert.Equal(tab, RosterRules.Build([Def("Unit", className, factions)]).SingleOrDefault()?.Tab.ToString());
    }

    [Theory]
    [InlineData("swarm", "arachnid", "Flyer")]
    [InlineData("infantry", "arachnid", "Infested")]
    [InlineData("aircraft", "federation", "Air")]
    [InlineData("vehicle", "federation", "Vehicle")]
    [InlineData("infantry", "gaia", "Infantry")]
    public void Build_NamesTheKind(string className, string faction, string kind)
    {
        // Every row here is ground with wing propulsion, so none is dropped; the kind follows from
        // class and faction, so arachnid infantry shows as Infested and a swarm as Flyer.
        Assert.Equal(kind, RosterRules.Build([Def("Unit", className, faction, "", "ground", "wing")]).Single().Kind);
    }

    /// <summary>
    /// Labels are trimmed, and a blank one falls back to the name with underscores shown as spaces;
    /// a label equal to the name gets the same spacing.
    /// </summary>
    [Theory]
    [InlineData(" ", "Light Trooper")]
    [InlineData("Light_Trooper", "Light Trooper")]
    [InlineData(" Scout ", "Scout")]
    public void Build_ShowsTheLabel(string label, string shown)
    {
        Assert.Equal(shown, RosterRules.Build([Def("Light_Trooper", label: label)]).Single().Label);
    }

    [Fact]
    public void Build_AddsTheNameToLabelsSharedWithinATab()
    {
        // Labels that match ignoring case within one tab get the row name appended, with A ordered
        // before B, while the arachnid trooper in another tab keeps its plain label.
        var roster = RosterRules.Build([Def("B", label: "TROOPER"), Def("A", label: "Trooper"), Def("C", "horde", "arachnid", "trooper")]);

        Assert.Equal(["Trooper (A)", "TROOPER (B)", "trooper"], roster.Select(entry => entry.Label));
    }

    [Fact]
    public void Sort_PutsUnlistedKindsLastAndEqualLabelsByName()
    {
        SpawnEntry[] list = [Entry("Z", "A", "Mystery"), Entry("b", "Same", "Camp"), Entry("B", "Same", "Camp")];

        // Mystery is not a listed kind, so Z sorts last despite its label A, and the tie on Same
        // goes to name order, which puts B before b.
        Assert.Equal(["B", "b", "Z"], RosterRules.Sort(list, SpawnSort.Type).Select(entry => entry.Name));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("  ")]
    public void Filter_BlankSearchListsTheTab(string? search)
    {
        SpawnEntry[] roster = [Entry("Trooper", "Trooper"), Entry("Warrior", "Warrior", "Horde", SpawnTab.Arachnids)];

        // A null or whitespace search counts as no search, so only the Arachnids tab is listed.
        Assert.Equal(["Warrior"], RosterRules.Filter(roster, SpawnTab.Arachnids, search!).Select(entry => entry.Name));
    }

    [Fact]
    public void Filter_SearchIsTrimmedAndMatchesLabelOrNameInAnyTab()
    {
        SpawnEntry[] roster = [Entry("X1", "Trooper"), Entry("Bug_Trooper", "Warrior", "Horde", SpawnTab.Arachnids), Entry("Tank", "Tank")];

        // The search is trimmed and case-insensitive and matches the label (X1 via Trooper) or the
        // name (Bug_Trooper, labelled Warrior), across tabs although Other is passed.
        Assert.Equal(["X1", "Bug_Trooper"], RosterRules.Filter(roster, SpawnTab.Other, " TROOP ").Select(entry => entry.Name));
    }

    [Fact]
    public void Filter_StructuresFlagPicksStructureRows()
    {
        SpawnEntry[] roster = [Entry("Trooper", "Trooper"), Entry("MG_Turret", "MG Turret", "Turret", structure: true)];

        // With structures: true only rows flagged as structures come back, so the trooper in the
        // same tab is skipped.
        Assert.Equal(["MG_Turret"], RosterRules.Filter(roster, SpawnTab.Federation, "", structures: true).Select(entry => entry.Name));
    }
}
