/// <summary>
/// Lists the kinds of networked objects that can be spawned.
/// </summary>
public enum ObjectType
{
    Character,
    EVA,
    LargeSpaceShip
}
