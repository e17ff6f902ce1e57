namespace StarshipTroopersTrainer;

/// <summary>
/// Pure promotion-point arithmetic, split out of PlayUnits so it unit-tests without a running game.
/// </summary>
internal static class ExperienceMath
{
    /// <summary>Points per kill.</summary>
    public const int Rate = 25;

    /// <summary>
    /// The experience to apply so the unit reads <paramref name="rank"/>: the cap at that rank's index,
    /// with the rank limited to the maximum level.
    /// </summary>
    public static float ForRank(IReadOnlyList<int> caps, int maxLevel, int rank)
    {
        // A rank of zero or less, or an empty cap list, gives 0.
        if (rank <= 0 || caps.Count == 0)
        {
            return 0;
        }

        // A non-positive maxLevel limits the rank to the number of caps instead.
        rank = Math.Min(rank, maxLevel > 0 ? maxLevel : caps.Count);
        // When there are more caps than levels, caps[0] is taken as level 0 and the rank indexes
        // directly. With 6 caps and maxLevel 5, rank 3 reads caps[3]. With 5 caps it reads
        // caps[2].
        var index = caps.Count > maxLevel && maxLevel > 0 ? rank : rank - 1;
        return caps[Math.Clamp(index, 0, caps.Count - 1)];
    }
}
