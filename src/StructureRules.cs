namespace StarshipTroopersTrainer;

/// <summary>Pure placement rules for combat structures, split out of the plugin so they stay testable.</summary>
internal static class StructureRules
{
    /// <summary>The cap on how many of one kind to spawn at once.</summary>
    public const int MaxAmount = 5;

    // The curated set of structures, each with its tab and kind.
    private static readonly (string Name, SpawnTab Tab, string Kind)[] Listed =
    [
        ("MG_Turret", SpawnTab.Federation, "Turret"),
        ("Rocket_Turret", SpawnTab.Federation, "Turret"),
        ("Grenade_Turret", SpawnTab.Federation, "Turret"),
        ("Shock_Turret", SpawnTab.Federation, "Turret"),
        ("Heavy_Turret", SpawnTab.Federation, "Turret"),
        ("Jungle_MG_Turret", SpawnTab.Federation, "Turret"),
        ("MG_Tower", SpawnTab.Federation, "Tower"),
        ("Jungle_MG_Tower", SpawnTab.Federation, "Tower"),
        ("Electro_MG", SpawnTab.Federation, "Tower"),
        ("Electro_Mortar", SpawnTab.Federation, "Tower"),
        ("Electro_Cannon", SpawnTab.Federation, "Tower"),
        ("Electro_Launcher", SpawnTab.Federation, "Tower"),
        ("Electro_Sniper", SpawnTab.Federation, "Tower"),
        ("Electro_Flamer", SpawnTab.Federation, "Tower"),
        ("Steel_Bunker", SpawnTab.Federation, "Bunker"),
        ("Heavy_Turret_AA", SpawnTab.Federation, "Anti-air"),
        ("AA_Battery", SpawnTab.Federation, "Anti-air"),
        ("Wavebreaker", SpawnTab.Federation, "Artillery"),
        ("Missile_Battery", SpawnTab.Federation, "Artillery"),
        ("Bastion_Railgun", SpawnTab.Federation, "Artillery"),
        ("Gas_Perimeter", SpawnTab.Federation, "Support"),
        ("Healing_Perimeter", SpawnTab.Federation, "Support"),
        ("Searchlight", SpawnTab.Federation, "Support"),
        ("Gate_Closed", SpawnTab.Federation, "Gate"),
        ("Bug_Lair", SpawnTab.Arachnids, "Nest"),
        ("Bug_Vent", SpawnTab.Arachnids, "Nest"),
        ("Brood_Chamber", SpawnTab.Arachnids, "Nest"),
        ("Spawn_Pit", SpawnTab.Arachnids, "Nest"),
        ("Stinger_Nest", SpawnTab.Arachnids, "Nest"),
        ("Hornet_Nest", SpawnTab.Arachnids, "Nest"),
        ("Buzzer_Nest", SpawnTab.Arachnids, "Nest"),
        ("Bug_Tunnel", SpawnTab.Arachnids, "Tunnel"),
        ("Bug_Shaft", SpawnTab.Arachnids, "Tunnel"),
        ("Bombardier_Tunnel", SpawnTab.Arachnids, "Tunnel"),
        ("Cave", SpawnTab.Arachnids, "Hive"),
        ("Tunnel", SpawnTab.Arachnids, "Hive"),
        ("Hive_Concrete", SpawnTab.Arachnids, "Hive"),
        ("Thorn_Hedge", SpawnTab.Other, "Barrier"),
        ("Thorn_Bush", SpawnTab.Other, "Barrier"),
        ("Plant_Spiker", SpawnTab.Other, "Plant"),
        ("Plant_Spitter", SpawnTab.Other, "Plant"),
        ("Merc_Camp", SpawnTab.Other, "Camp")
    ];

    /// <summary>
    /// Only listed names found in the catalog become entries, matched ignoring case. The hidden and
    /// effect filters are not applied here. Entries are structures with a footprint of at least
    /// 1x1.
    /// </summary>
    public static IReadOnlyList<SpawnEntry> Build(IEnumerable<UnitDef> defs)
    {
        var byName = new Dictionary<string, UnitDef>(StringComparer.OrdinalIgnoreCase);
        foreach (var def in defs)
        {
            // TryAdd keeps the first def of a name repeated in any case, so duplicates never
            // throw.
            byName.TryAdd(def.Name, def);
        }

        var entries = new List<SpawnEntry>();
        foreach (var (name, tab, kind) in Listed)
        {
            if (!byName.TryGetValue(name, out var def))
            {
                continue;
            }

            var label = string.IsNullOrWhiteSpace(def.Label) || def.Label == def.Name
                ? def.Name.Replace('_', ' ')
                : def.Label.Trim();

            // Labels ending in " Closed" lose that trailer.
            const string ClosedTrailer = " Closed";
            // "Gate_Closed" falls back to "Gate Closed" and is shown as "Gate".
            if (label.EndsWith(ClosedTrailer, StringComparison.OrdinalIgnoreCase))
            {
                label = label[..^ClosedTrailer.Length];
            }

            // A zero or negative tile size becomes 1, so footprints and row spacing stay positive.
            entries.Add(new SpawnEntry(tab, label, def.Name, kind, def.Dlc, def.Loaded, true, Math.Max(1, def.TileWidth), Math.Max(1, def.TileDepth)));
        }

        // No name tie-break is used, and labels shared by two structures are not given the name
        // suffix.
        return entries.OrderBy(entry => entry.Tab)
            .ThenBy(entry => entry.Label, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    /// <summary>
    /// Cell offsets for a count of structures, spaced along the row by the footprint's long axis so
    /// a run's bodies never overlap.
    /// </summary>
    public static IReadOnlyList<(float X, float Z)> RowOffsets(int count, int tileWidth, int tileDepth, float spacing)
    {
        // Counts outside 1 to 5 are clamped.
        var n = Math.Clamp(count, 1, MaxAmount);
        // Using the longer side keeps the row clear at any facing. A 3x2 footprint at spacing 2
        // gives a step of 2 + 3 * 2 / 2 = 5.
        var step = spacing + Math.Max(tileWidth, tileDepth) * spacing / 2f;
        var offsets = new (float X, float Z)[n];
        for (var i = 0; i < n; i++)
        {
            // All structures sit on one row, so Z is always 0.
            offsets[i] = (i * step, 0f);
        }

        return offsets;
    }
}

/// <summary>Quarter-turn facings of a structure.</summary>
internal static class StructureFacing
{
    /// <summary>North, East, South, West, in quarter turns.</summary>
    public static readonly string[] Names = ["N", "E", "S", "W"];

    /// <summary>
    /// C# % keeps the dividend's sign, so adding 4 before the second % keeps results in 0 to 3:
    /// Rotate(0, -1) gives 3, West.
    /// </summary>
    public static int Rotate(int facing, int steps) => ((facing + steps) % 4 + 4) % 4;

    /// <summary>
    /// Any facing is normalized first, so facing 5 gives 90.
    /// </summary>
    public static float Degrees(int facing) => Rotate(facing, 0) * 90f;

    public static string Label(int facing) => Labels[Rotate(facing, 0)];

    /// <summary>
    /// Reads Names, so this field must stay declared after it, since static initializers run in
    /// textual order. Produces labels like "90° E".
    /// </summary>
    private static readonly string[] Labels = Enumerable.Range(0, 4).Select(facing => $"{facing * 90}° {Names[facing]}").ToArray();

    /// <summary>
    /// The footprint a structure occupies at a facing, since a rotated footprint is the catalog width and
    /// depth transposed.
    /// </summary>
    public static (int Width, int Depth) Footprint(int tileWidth, int tileDepth, int facing) =>
        Rotate(facing, 0) % 2 == 0 ? (tileWidth, tileDepth) : (tileDepth, tileWidth);
}
