namespace StarshipTroopersTrainer;

/// <summary>The roster tabs, in the order both Build methods list them.</summary>
internal enum SpawnTab
{
    Federation,
    Arachnids,
    Other
}

/// <summary>The roster orders: by label, or by kind and then label.</summary>
internal enum SpawnSort
{
    Name,
    Type
}

/// <summary>One row of the spawn list, a unit or a structure; value equality keeps duplicate labels apart.</summary>
internal sealed record SpawnEntry(SpawnTab Tab, string Label, string Name, string Kind, bool Dlc, bool Loaded, bool Structure, int TileWidth, int TileDepth);
