public static class GameConstants
{
    /// <summary>
    /// Indexed by the bought tier: 0 none, 1 x2, 2 x3, 3 x5.
    /// </summary>
    public static readonly int[] ScoreMultipliers = { 1, 2, 3, 5 };

    public const string ShareMessage = "I scored [CURRENT_SCORE] points. Can you beat that?";
    /// <summary>
    /// Used for a score of 0.
    /// </summary>
    public const string ShareMessageEasterEgg = "[CURRENT_SCORE] points: the very first piece got me.";
}
