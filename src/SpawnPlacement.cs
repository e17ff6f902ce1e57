namespace StarshipTroopersTrainer;

/// <summary>
/// Pure rules for where a spawned group lands, split out of PlaySpawn so they can be unit-tested.
/// </summary>
internal static class SpawnPlacement
{
    public const int MaxAmount = 20;
    private const int PerRow = 5;

    /// <summary>Cell offsets for a count of units: five per row, so a group stays visible.</summary>
    public static IReadOnlyList<(float X, float Z)> FormationOffsets(int count, float spacing)
    {
        // A count of zero or less still yields one offset, and more than 20 yields 20.
        var n = Math.Clamp(count, 1, MaxAmount);
        var offsets = new (float X, float Z)[n];
        for (var i = 0; i < n; i++)
        {
            // With spacing 2, unit 7 sits in column 2 of row 1, at (4, 2).
            offsets[i] = (i % PerRow * spacing, i / PerRow * spacing);
        }

        return offsets;
    }

    /// <summary>The Amount field keeps at most two digits.</summary>
    public static string AmountText(string text)
    {
        var digits = new string((text ?? string.Empty).Where(c => c >= '0' && c <= '9').ToArray());
        // Only the first two digits are kept, so "a1b23" becomes "12".
        return digits.Length <= 2 ? digits : digits[..2];
    }

    /// <summary>
    /// Text that does not parse gives 1.
    /// </summary>
    public static int ParseAmount(string text) =>
        int.TryParse(text, out var n) ? Math.Clamp(n, 1, MaxAmount) : 1;
}
