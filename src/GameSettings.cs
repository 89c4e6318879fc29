/// <summary>
/// Game-wide switches.
/// </summary>
public class GameSettings
{
    public static bool polljoyInit = false;
}
