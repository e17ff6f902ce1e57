namespace StarshipTroopersTrainer;

/// <summary>One row of the game's unit catalog, as the roster and structure rules read it.</summary>
/// <param name="Lifetime">Seconds a timed row lasts; 0 when it stays.</param>
internal sealed record UnitDef(string Name, string Label, string ClassName, string Category, string Propulsion, IReadOnlyList<string> Factions, float Lifetime = 0, bool Dlc = false, bool Loaded = true, int TileWidth = 1, int TileDepth = 1);
