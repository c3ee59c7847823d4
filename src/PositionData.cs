using UnityEngine;

/// <summary>
/// A cell of the level that a tank starts from, or the base's top-left cell. isSpawning marks an
/// enemy spawner whose tank has not left it yet.
/// </summary>
public class PositionData
{
    public bool isSpawning;
    private Vector2 position;

    public PositionData(Vector2 position)
    {
        this.position = position;
    }

    public Vector2 Position
    {
        get { return position; }
    }
}
