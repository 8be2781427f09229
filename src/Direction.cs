/// <summary>
/// The four compass facings in clockwise order; North is the default.
/// </summary>
public enum Direction {
    North,
    East,
    South,
    West,
}
