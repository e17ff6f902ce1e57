namespace StarshipTroopersTrainer;

/// <summary>One alliance of the current scenario, as the spawn side matching sees it.</summary>
/// <param name="Faction">The faction the alliance belongs to; empty when unknown.</param>
internal sealed record AllianceInfo(int Id, bool IsPlayer, bool HostileToPlayer, bool Rogue, bool Gaia, int UnitCount, string Faction = "");

/// <summary>
/// Pure rules for choosing the side a spawned unit fights for, split out of the plugin so they can be
/// unit-tested without a running game.
/// </summary>
internal static class SpawnSides
{
    /// <summary>
    /// Alliances are per scenario, so the side is read at click time: among hostile alliances, ordered by
    /// unit count, prefer one of the given faction, else the most populated one; failing that a Rogue
    /// alliance; failing that null, meaning leave the side untouched.
    /// </summary>
    public static int? PickHostile(IReadOnlyList<AllianceInfo> alliances, string? faction = null)
    {
        // Gaia and the player's own alliance are left out even when flagged hostile. Equal unit
        // counts go to the lower id.
        var populated = alliances
            .Where(alliance => alliance.HostileToPlayer && !alliance.Gaia && !alliance.IsPlayer)
            .OrderByDescending(alliance => alliance.UnitCount)
            .ThenBy(alliance => alliance.Id)
            .ToList();
        // The faction match is taken from the count-ordered list, so the most populated matching
        // alliance wins. A null faction goes straight to the most populated.
        var chosen = populated.FirstOrDefault(alliance => faction is not null &&
                string.Equals(alliance.Faction, faction, StringComparison.OrdinalIgnoreCase))
            ?? populated.FirstOrDefault();
        if (chosen is not null)
        {
            return chosen.Id;
        }

        // The Rogue fallback does not require hostility, and takes the lowest id.
        return alliances.Where(alliance => alliance.Rogue && !alliance.IsPlayer)
            .OrderBy(alliance => alliance.Id)
            .FirstOrDefault()?.Id;
    }

    /// <summary>The faction that goes with a roster tab.</summary>
    public static string FactionOf(SpawnTab tab) =>
        tab == SpawnTab.Arachnids ? "arachnid" : "federation";
}
