/*
 * Spawns obstacle levels from pooled prefabs and picks the set to draw from by score, with the
 * level index rising by one every _scoreBorder points. Each spawned level carries a
 * LevelController whose spawn border requests the next block, so levels chain while the shared
 * LevelEngine moves them down. Destroy requests and player loss return levels to the pool after
 * undoing any random mirror flip.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    [SerializeField] private int _scoreBorder = 100;
    [SerializeField] private List<ObstacleLevel> _levels;
    [SerializeField] private Vector2 _levelSpeed = new Vector2(30, 10);
    [SerializeField] private float _firstSpawnDelta = 5;

    private List<Transform> _currentObstacles;
    private int _currentScore;
    private int _currentLevel;
    private Transform _spawnRoot;
    private LevelEngine _engine;
    private bool _isSpawnAny;

    private const int _scoreBonus = 1;
    private const float _spawnInterval = 10f;

    /// <summary>
    /// x is the spawn height and y is the height at which a level is destroyed.
    /// </summary>
    private readonly Vector2 _levelPos = new Vector2(15, -15);
    private const string NoFlipFlag = "NO_FLIP";
    private const string ObstaclesMoveAnimID = "ObstaclesMoveAnimID";
    /// <summary>
    /// Starts at 1 and grows to the largest SpawnDifficulty in _levels; it sets the score range
    /// over which the speed changes.
    /// </summary>
    private int _maxLevel = 1;

    protected void Awake()
    {
        EventManager.Subscribe(GameEvent.NewGame, NewGame);
        EventManager.Subscribe(GameEvent.GameStart, GameStart);
        EventManager.Subscribe(GameEvent.PlayerLose, PlayerLose);
        EventManager.Subscribe(GameEvent.GameOver, GameOver);
        EventManager.Subscribe(GameEvent.ScoreUpdated, ScoreUpdated);
        EventManager.Subscribe(GameEvent.SpawnLevelRequest, SpawnBlock);
        EventManager.Subscribe(GameEvent.DestroyLevelRequest, DestroyCallback);

        _spawnRoot = GetComponent<Transform>();
        _engine = new LevelEngine();
        Init();
    }

    protected void Start()
    {
        // Runs GameOver first, so the difficulty and obstacle set follow the stored best score
        // before InitComplete lets Main show the menu.
        GameOver();
        EventManager.Invoke(GlobalEvent.InitComplete);
    }

    private void Init()
    {
        foreach (ObstacleLevel obstacleLevel in _levels)
        {
            foreach (Transform obstacleComponent in obstacleLevel.LevelReferences)
            {
                obstacleComponent.CreatePool();
            }

            if (obstacleLevel.SpawnDifficulty > _maxLevel)
            {
                _maxLevel = obstacleLevel.SpawnDifficulty;
            }
        }
    }

    private void NewGame(params object[] args)
    {
        _currentLevel = 0;
    }

    private void GameStart(params object[] args)
    {
        _isSpawnAny = false;
        ScoreUpdated(ScoreManager.instance.GetLastScore());
        // Needed because ScoreUpdated reloads only when the level changes: after NewGame sets
        // _currentLevel to 0, a score of 0 also gives index 0, so no set would be loaded.
        UpdateObstacles();
        SpawnBlock();
    }

    private void PlayerLose(params object[] args)
    {
        foreach (Transform tr in _engine.GetTargets())
        {
            RemoveObstacle(tr);
        }

        _engine.Clear();
    }

    private void GameOver(params object[] args)
    {
        ScoreUpdated(ScoreManager.instance.GetMaxScore());
    }

    private void ScoreUpdated(params object[] args)
    {
        _currentScore = (int) args[0];
        // For example, a score of 250 with _scoreBorder 100 gives difficulty 2.5 and level index
        // 2.
        float difficulty = (float) _currentScore/_scoreBorder;
        EventManager.Invoke(GameEvent.DifficultyUpdated, difficulty);

        int levelIndex = Mathf.FloorToInt(difficulty);
        if (levelIndex != _currentLevel)
        {
            _currentLevel = levelIndex;

            UpdateObstacles();
        }
    }

    private void UpdateObstacles()
    {
        _currentObstacles = null;
        foreach (ObstacleLevel obstacleLevel in _levels)
        {
            if (obstacleLevel.SpawnDifficulty == _currentLevel)
            {
                _currentObstacles = obstacleLevel.LevelReferences;
                break;
            }
        }

        // Falls back to the first set with a negative SpawnDifficulty; if there is none, the field
        // stays null.
        if (_currentObstacles == null)
        {
            foreach (ObstacleLevel obstacleLevel in _levels)
            {
                if (obstacleLevel.SpawnDifficulty < 0)
                {
                    _currentObstacles = obstacleLevel.LevelReferences;
                    break;
                }
            }
        }
    }

    private void SpawnBlock(params object[] args)
    {
        int index = Random.Range(0, _currentObstacles.Count);
        Transform obstacleReference = _currentObstacles[index];

        // With the defaults, the first block of a run starts at 10 (15 - 5) and later blocks at
        // 15.
        float yPosition = !_isSpawnAny ? _levelPos.x - _firstSpawnDelta : _levelPos.x;

        Transform level = obstacleReference.Spawn(_spawnRoot, new Vector3(0, yPosition, 0));
        GameObject levelGo = level.gameObject;

        // Half the blocks are mirrored: the root is turned by hand, FlipX runs only on its
        // children, and the Flip tag lets RemoveFlip undo the flip before pooling.
        if (Random.value > 0.5f)
        {
            var rotation = level.localRotation.eulerAngles;
            rotation.y += 180;
            level.localRotation = Quaternion.Euler(rotation);

            foreach (Transform child in level)
            {
                child.FlipX();
            }

            levelGo.tag = "Flip";
        }

        var levelController = levelGo.GetComponent<LevelController>();
        // The borders are score at -5, next spawn at 15 - 10 = 5 and destruction at -15, so a
        // block spawned at 15 requests the next one after moving 10 units.
        levelController.Setup(-5, _levelPos.x - _spawnInterval, _levelPos.y, !_isSpawnAny);

        // Mathf.Lerp clamps its factor to 0..1, so with the defaults the speed goes from 30 down
        // to 10 as the score rises from 0 to _maxLevel * _scoreBorder, then stays at 10.
        var speed = Mathf.Lerp(_levelSpeed.x, _levelSpeed.y, (float) _currentScore/(_maxLevel*_scoreBorder));
        // SetSpeed gets this distance divided by speed; for example, 15 to -15 at speed 30 gives
        // 1, which LevelEngine applies as the downward velocity of all tracked levels.
        var duration = (yPosition - _levelPos.y)/speed;

        _engine.AddTarget(level);
        _engine.SetSpeed(duration);

        _isSpawnAny = true;
    }

    private void DestroyCallback(params object[] args)
    {
        var target = (Transform) args[0];
        RemoveObstacle(target);
    }

    private void RemoveObstacle(Transform t)
    {
        RemoveFlip(t);
        t.Recycle();
    }

    private void RemoveFlip(Transform t)
    {
        if (t.gameObject.CompareTag("Flip"))
        {
            var rotation = t.localRotation.eulerAngles;
            // Setting Y to 0 and running FlipX on the children again returns the normals and
            // radial lights to their unflipped state, because a second flip cancels the first.
            rotation.y = 0;
            t.localRotation = Quaternion.Euler(rotation);

            foreach (Transform child in t)
            {
                child.FlipX();
            }

            t.gameObject.tag = "Untagged";
        }
    }
}
