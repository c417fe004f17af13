using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One entry of SpawnManager's obstacle sets: the score band it serves (a negative one is the
/// fallback set) and its piece prefabs.
/// </summary>
[System.Serializable]
public class ObstacleLevel
{
    public int SpawnDifficulty;
    public List<Transform> LevelReferences;
}
