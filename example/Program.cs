/*
 * Builds a sample unit catalog and alliance list, runs them through the trainer's roster,
 * structure, placement, side-picking and experience helpers, and prints each result to the
 * console. Each printed line shows one rule at work on a small input, so the output can be checked
 * by hand against the rules the tests pin down.
 */
using StarshipTroopersTrainer;

// A small catalog as the trainer would read it from the game: units of each tab, a hidden row,
// a timed effect row and a few listed structures.
UnitDef[] catalog =
[
    new("Light_Trooper", "", "infantry", "ground", "legs", ["federation"]),
    new("Marauder", "Marauder Suit", "vehicle", "ground", "legs", ["federation"]),
    new("Dropship", "Dropship", "aircraft", "air", "wing", ["federation"]),
    new("Warrior_Bug", "Warrior", "horde", "ground", "legs", ["arachnid"]),
    new("Hopper", "Hopper", "swarm", "air", "wing", ["arachnid"]),
    new("Merc_Rifleman", "", "infantry", "ground", "legs", ["gaia"]),
    new("Test_Trooper", "", "infantry", "ground", "legs", ["federation"]),
    new("Nuke_Blast", "", "infantry", "ground", "none", ["federation"], Lifetime: 3),
    new("MG_Turret", "", "structure", "ground", "none", [], TileWidth: 2, TileDepth: 2),
    new("Gate_Closed", "", "structure", "ground", "none", [], TileWidth: 3, TileDepth: 1),
    new("Bug_Lair", "Lair", "structure", "ground", "none", [], TileWidth: 0)
];
// Each alliance row carries an id, four flags, a count and an optional faction; PickHostile below
// weighs that faction against the spawn tab.
AllianceInfo[] alliances =
[
    new(0, true, false, false, false, 12, "federation"),
    new(1, false, true, false, false, 40, "federation"),
    new(2, false, true, false, false, 25, "arachnid"),
    new(3, false, false, false, true, 90)
];

// Renders entries as tab/kind/label triples, so the output shows how each helper grouped and named
// the rows.
string Rows(IEnumerable<SpawnEntry> rows) => string.Join(", ", rows.Select(entry => $"{entry.Tab}/{entry.Kind}/{entry.Label}"));
// Prints offsets as (X,Z) pairs, in the order the helper returned them.
string Cells(IEnumerable<(float X, float Z)> cells) => string.Join(" ", cells.Select(cell => $"({cell.X},{cell.Z})"));

// The structure rows have no faction, and the roster tests expect a row with an empty faction list
// to be left out, so they appear only in the separate structure list.
var roster = RosterRules.Build(catalog);
var structures = StructureRules.Build(catalog);
Console.WriteLine($"Roster: {Rows(roster)}");
Console.WriteLine($"By type: {Rows(RosterRules.Sort(roster, SpawnSort.Type))}");
Console.WriteLine($"By name: {Rows(RosterRules.Sort(roster, SpawnSort.Name))}");
// Only Arachnids rows, such as Warrior and Hopper, are expected here, because the search is blank.
Console.WriteLine($"Arachnids tab: {Rows(RosterRules.Filter(roster, SpawnTab.Arachnids, ""))}");
// A non-blank search ignores the tab argument and matches labels or names in every tab, so
// arachnid rows such as Warrior also show up despite the Federation tab.
Console.WriteLine($"Search \"er\": {Rows(RosterRules.Filter(roster, SpawnTab.Federation, "er"))}");
// With structures: true only structure rows in the given tab pass, so MG Turret is expected while
// Lair sits under Arachnids.
Console.WriteLine($"Federation structures: {Rows(RosterRules.Filter(structures, SpawnTab.Federation, "", structures: true))}");
// Bug_Lair's width of 0 is expected to print as 1, and the gate's label loses its trailing Closed.
Console.WriteLine($"Structures: {string.Join(", ", structures.Select(entry => $"{entry.Tab}/{entry.Kind}/{entry.Label} {entry.TileWidth}x{entry.TileDepth}"))}");
// The longer side, 3, plus the spacing, 2, gives a step of 5, so this prints (0,0) (5,0) (10,0).
Console.WriteLine($"Three 3x1 gates at spacing 2: {Cells(StructureRules.RowOffsets(3, 3, 1, 2))}");
// Turning N one step left wraps to facing 3, which is 270° W, and the 3x1 footprint swaps to (1,
// 3).
var facing = StructureFacing.Rotate(0, -1);
Console.WriteLine($"One turn left from N: {facing}, {StructureFacing.Degrees(facing)} degrees, {StructureFacing.Label(facing)}, 3x1 covers {StructureFacing.Footprint(3, 1, facing)}");
// Five offsets fill a row along X at 0 to 8, then the sixth and seventh start a second row at Z 2.
Console.WriteLine($"Seven units at spacing 2: {Cells(SpawnPlacement.FormationOffsets(7, 2))}");
// Only the first two digits are kept, giving "12"; ParseAmount then clamps to 1..20.
var amount = SpawnPlacement.AmountText("a1b23");
Console.WriteLine($"Amount \"a1b23\" reads \"{amount}\" and spawns {SpawnPlacement.ParseAmount(amount)}");
// Alliance 2 is picked for Arachnids even though alliance 1 has the larger count, because its
// faction matches the tab.
Console.WriteLine($"Arachnids fight for alliance {SpawnSides.PickHostile(alliances, SpawnSides.FactionOf(SpawnTab.Arachnids))}, Other for {SpawnSides.PickHostile(alliances, SpawnSides.FactionOf(SpawnTab.Other))}");
// With a leading 0 cap, the tests read rank 3 as index 3, so this prints 500.
Console.WriteLine($"Rank 3 of caps 0,100,250,500,900,1400 with max level 5: {ExperienceMath.ForRank([0, 100, 250, 500, 900, 1400], 5, 3)} experience");
