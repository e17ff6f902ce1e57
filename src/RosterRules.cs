/*
 * Turns unit definitions into a sorted spawn roster and then re-sorts and filters it for display.
 * Build skips rows that match the hidden-name pattern or count as effects. It gives each remaining
 * row a tab from its factions and class, plus a label and a kind. Labels that repeat within a tab
 * then get the unit name appended. Sort orders by kind rank or by label, and Filter picks
 * structure or non-structure rows either from one tab or, when a search is given, from every tab.
 */
using System.Text.RegularExpressions;

namespace StarshipTroopersTrainer;

/// <summary>
/// Pure roster rules, split out of PlaySpawn so they can be unit-tested without Unity or native unit data.
/// </summary>
internal static class RosterRules
{
    /// <summary>
    /// Class names accepted for federation rows; like every set and map here, lookups ignore case.
    /// </summary>
    private static readonly HashSet<string> FederationClasses = new(StringComparer.OrdinalIgnoreCase)
    {
        "infantry",
        "vehicle",
        "aircraft"
    };

    private static readonly HashSet<string> ArachnidClasses = new(StringComparer.OrdinalIgnoreCase)
    {
        "horde",
        "behemoth",
        "swarm",
        "overseer",
        "infantry"
    };

    // Classes accepted for rows that carry only the gaia faction.
    private static readonly HashSet<string> OtherClasses = new(StringComparer.OrdinalIgnoreCase)
    {
        "infantry",
        "vehicle"
    };

    private static readonly Dictionary<string, string> BugKinds = new(StringComparer.OrdinalIgnoreCase)
    {
        ["horde"] = "Horde",
        ["swarm"] = "Flyer",
        ["behemoth"] = "Behemoth",
        ["overseer"] = "Overseer",
        ["infantry"] = "Infested"
    };

    // Unfinished and editor-only rows, plus cutscene props, rig holders, static chairs, effect rows.
    private static readonly Regex Hidden = new(
        "^Test_|Tester|^Cutscene_|_Cutscene$|^Chair_|Invisible|_Deployed|_Dying$|_Doomed$|_Building$|^Drop_Pod|^Character_",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

    /// <summary>
    /// Order used by the Type sort; KindRank places any kind missing from this list after all
    /// listed ones.
    /// </summary>
    private static readonly string[] KindOrder =
    [
        "Infantry", "Vehicle", "Air", "Horde", "Flyer", "Behemoth", "Overseer", "Infested",
        "Turret", "Tower", "Bunker", "Anti-air", "Artillery", "Support", "Gate", "Nest",
        "Tunnel", "Hive", "Barrier", "Plant", "Camp"
    ];

    public static IReadOnlyList<SpawnEntry> Build(IEnumerable<UnitDef> defs)
    {
        var baseEntries = new List<SpawnEntry>();
        foreach (var def in defs)
        {
            if (Hidden.IsMatch(def.Name) || IsEffect(def))
            {
                continue;
            }

            var tab = TabOf(def);
            if (tab is null)
            {
                continue;
            }

            // A blank label, or one equal to the name, is replaced by the name with underscores as
            // spaces, so name "A_B" shows as "A B".
            var label = string.IsNullOrWhiteSpace(def.Label) || def.Label == def.Name
                ? def.Name.Replace('_', ' ')
                : def.Label.Trim();
            // Every row built here is a non-structure with a 1 by 1 footprint.
            baseEntries.Add(new SpawnEntry(tab.Value, label, def.Name, KindOf(tab.Value, def.ClassName), def.Dlc, def.Loaded, false, 1, 1));
        }

        // Rows sharing a label within a tab are kept apart by showing the unit name.
        var duplicates = baseEntries
            .GroupBy(entry => (entry.Tab, Label: entry.Label.ToUpperInvariant()))
            .Where(group => group.Count() > 1)
            .SelectMany(group => group)
            .ToHashSet();
        // The duplicate grouping compares labels in upper case, so "Drone" and "DRONE" in one tab
        // both get the name suffix before ordering by tab, label ignoring case, then name.
        return baseEntries
            .Select(entry => duplicates.Contains(entry) ? entry with { Label = entry.Label + " (" + entry.Name + ")" } : entry)
            .OrderBy(entry => entry.Tab)
            .ThenBy(entry => entry.Label, StringComparer.OrdinalIgnoreCase)
            .ThenBy(entry => entry.Name, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Both orders end on an ordinal name comparison, so rows with equal labels still come out in a
    /// fixed order.
    /// </summary>
    public static IReadOnlyList<SpawnEntry> Sort(IReadOnlyList<SpawnEntry> list, SpawnSort sort) =>
        (sort == SpawnSort.Type
            ? list.OrderBy(entry => KindRank(entry.Kind)).ThenBy(entry => entry.Label, StringComparer.OrdinalIgnoreCase)
            : list.OrderBy(entry => entry.Label, StringComparer.OrdinalIgnoreCase))
        .ThenBy(entry => entry.Name, StringComparer.Ordinal)
        .ToList();

    private static int KindRank(string kind)
    {
        var found = Array.IndexOf(KindOrder, kind);
        return found >= 0 ? found : KindOrder.Length;
    }

    /// <summary>
    /// The checks run in order: a positive lifetime or the air transport class excludes a row
    /// outright, and aircraft-class rows are then settled by propulsion alone.
    /// </summary>
    private static bool IsEffect(UnitDef def)
    {
        // Timed rows are transient effects, and air transport rows are left out.
        if (def.Lifetime > 0 || string.Equals(def.ClassName, "transport_air", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (string.Equals(def.ClassName, "aircraft", StringComparison.OrdinalIgnoreCase))
        {
            // Winged aircraft are kept even when their category is air, because this return comes
            // before the category check.
            return !string.Equals(def.Propulsion, "wing", StringComparison.OrdinalIgnoreCase);
        }

        // Any other row with category air counts as an effect unless one of its factions is
        // arachnid, so arachnid air rows stay.
        return !def.Factions.Any(faction => string.Equals(faction, "arachnid", StringComparison.OrdinalIgnoreCase)) &&
               string.Equals(def.Category, "air", StringComparison.OrdinalIgnoreCase);
    }

    public static IReadOnlyList<SpawnEntry> Filter(IReadOnlyList<SpawnEntry> roster, SpawnTab tab, string search, bool structures = false)
    {
        // A null or all-blank search is treated as no search.
        var trimmed = search?.Trim() ?? string.Empty;
        var rows = roster.Where(entry => entry.Structure == structures);
        if (trimmed.Length == 0)
        {
            return rows.Where(entry => entry.Tab == tab).ToList();
        }

        // With a search the tab is ignored, so matches on label or name come from all tabs.
        return rows
            .Where(entry => entry.Label.Contains(trimmed, StringComparison.OrdinalIgnoreCase) ||
                            entry.Name.Contains(trimmed, StringComparison.OrdinalIgnoreCase))
            .ToList();
    }

    private static SpawnTab? TabOf(UnitDef def)
    {
        bool Has(string faction) => def.Factions.Any(candidate => string.Equals(candidate, faction, StringComparison.OrdinalIgnoreCase));
        // Arachnid is tested first, so a row carrying both arachnid and federation is placed only
        // by the arachnid class set, or dropped.
        if (Has("arachnid"))
        {
            return ArachnidClasses.Contains(def.ClassName) ? SpawnTab.Arachnids : null;
        }

        if (Has("federation"))
        {
            return FederationClasses.Contains(def.ClassName) ? SpawnTab.Federation : null;
        }

        // Rows that carry only the gaia faction go to the Other tab.
        return def.Factions.Count > 0 &&
               def.Factions.All(faction => string.Equals(faction, "gaia", StringComparison.OrdinalIgnoreCase)) &&
               OtherClasses.Contains(def.ClassName)
            ? SpawnTab.Other
            : null;
    }

    /// <summary>
    /// Arachnid classes map through BugKinds with Horde as fallback; on other tabs aircraft gives
    /// Air, vehicle gives Vehicle, anything else Infantry.
    /// </summary>
    private static string KindOf(SpawnTab tab, string className) =>
        tab == SpawnTab.Arachnids ? (BugKinds.TryGetValue(className, out var kind) ? kind : "Horde")
        : string.Equals(className, "aircraft", StringComparison.OrdinalIgnoreCase) ? "Air"
        : string.Equals(className, "vehicle", StringComparison.OrdinalIgnoreCase) ? "Vehicle"
        : "Infantry";
}
