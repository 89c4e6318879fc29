/// <summary>
/// What a minigame's play earns.
/// </summary>
public class MiniGameData
{
    public enum MEDAL
    {
        NONE,
        BRONZE,
        SILVER,
        GOLD
    }
}
