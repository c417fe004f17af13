public enum GameEvent
{
    NewGame,
    GameStart,
    PlayerLose,
    GameOver,
    ScoreUpdated,
    SpawnLevelRequest,
    DestroyLevelRequest,
    DifficultyUpdated,
    ObstacleTriggeredByPlayer,
    PowerUpCollected
}
