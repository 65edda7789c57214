/// <summary>
/// The player's settings that last through the game. Level says which mission runs; the start sets
/// it and the scripts read it.
/// </summary>
public class Preferences
{
    public static readonly Preferences Instance = new Preferences();

    public int Level;
}
