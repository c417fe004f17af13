/*
 * Controls the game flow. On Awake it starts platform sign-in, analytics, ads and DOTween, seeds
 * Random and subscribes to game events; when SpawnManager reports InitComplete, it shows the main
 * menu. A run goes NewGame then StartGame; an obstacle hit then freezes time, takes a screenshot
 * and shows the game-over menu. From there Continue plays a rewarded video and resumes the same
 * run. Retry, also the fallback when the video is not finished, returns to the menu and calls
 * GameOver, which logs the result and reports the best score.
 */
using System.Collections;
using Analytics;
using CandyBear;
using DG.Tweening;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

public class Main : MonoBehaviour
{
    [SerializeField] private UIPlaySound _gameOverSound;
    [SerializeField] private UIPlaySound _powerUpSound;
    [SerializeField] private MuteButton _muteButton;
    [SerializeField] private Transform _player;
    private PlayerAnimation _playerAnimation;
    [SerializeField] private UILabel _pauseLabel;
    [SerializeField] private UILabel _exitLabel;
    [SerializeField] private GameObject _continueLabel;
    [SerializeField] private CurrentScoreLbl _currentScoreLbl;
    [SerializeField] private ParticleSystem _bgStars;

    [SerializeField] private GameObject _mainMenu;
    [SerializeField] private GameObject _gameMenu;
    [SerializeField] private GameObject _gameOverMenu;
    [SerializeField] private GameObject _tutorialMenu;
    [SerializeField] private GameObject _infoMenu;

    [SerializeField] private Vector2 _menuPlayerPos;
    [SerializeField] private Vector2 _gamePlayerPos;
    
    private const float _playerTransitionTime = 2.0f;

    private int _dieCount;
    private Texture2D _lastScreenshot;
    private StarsController _starsController;
    private string _killerName;
    private System.DateTime _gameStartTime;

    protected void Awake()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(Process);

        InitFlurry();

        Advertisement.Initialize("YOUR_ADS_GAME_ID", true);
        Advertisement.allowPrecache = true;
        Advertisement.debugLevel = Advertisement.DebugLevel.Error;

        // Reserves room for 200 tweeners and no sequences; tweens are recyclable and auto-killed
        // by default.
        DOTween.Init(true, true).SetCapacity(200, 0);
        DOTween.defaultRecyclable = true;
        DOTween.defaultAutoKill = true;

        // The explicit cast keeps only the low 32 bits of the tick count.
        Random.seed = (int)System.DateTime.Now.Ticks;

        _playerAnimation = _player.GetComponent<PlayerAnimation>();
        _starsController = new StarsController(_bgStars);
        _starsController.PlayStars(false);

        EventManager.Subscribe(GameEvent.ObstacleTriggeredByPlayer, ObstacleTriggeredByPlayer);
        EventManager.Subscribe(GameEvent.ScoreUpdated, _currentScoreLbl.ScoreUpdated);
        EventManager.Subscribe(GameEvent.PowerUpCollected, PowerUpCollected);
        EventManager.Subscribe(GlobalEvent.InitComplete, Init);
    }

    protected void LateUpdate()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    private void InitFlurry()
    {
        FlurryAndroid.SetLogEnabled(false);

        FlurryIOS.SetDebugLogEnabled(false);

        Flurry.Instance.StartSession("YOUR_FLURRY_ANDROID_KEY", "YOUR_FLURRY_IOS_KEY");

        Flurry.Instance.LogUserID(SystemInfo.deviceUniqueIdentifier);

        TrackedBundleVersion version = new TrackedBundleVersion();

        Flurry.Instance.LogAppVersion(version.current.version);
    }

    void Process(bool success)
    {

    }

    private void Init(params object[] args)
    {
        _playerAnimation.ShowLightAnimation();

        // The main menu appears one second after the light animation starts.
        DOVirtual.DelayedCall(1f, () => GuiManager.instance.ShowGui(_mainMenu));
    }

    public void NewGame()
    {
        ScoreManager.instance.NewGame();
        EventManager.Invoke(GameEvent.NewGame);
        _dieCount = 0;

        GuiManager.instance.HideGui(_mainMenu, _tutorialMenu);
        UpdatePauseLabels();
        _gameStartTime = System.DateTime.Now;

        // The move takes two seconds and only then swaps the tutorial for the game menu, but
        // StartGame below runs at once without waiting for it.
        SetPlayerPosition(_gamePlayerPos, () =>
        {
            GuiManager.instance.HideGui(_tutorialMenu, _gameMenu);
        });

        StartGame();
    }

    public void StartGame()
    {
        if (_playerAnimation._sizeFactor < 1)
        {
            _playerAnimation.ShowLightAnimation();
        }

        _starsController.PlayStars(true);
        EventManager.Invoke(GameEvent.GameStart);
    }

    public void GameOver()
    {
        // A game over while paused would otherwise leave time frozen.
        if (Time.timeScale < 0.1f)
        {
            Time.timeScale = 1.0f;
        }

        int currentScore = ScoreManager.instance.GetLastScore();
        int maxScore = ScoreManager.instance.GetMaxScore();

        var gameResult = new System.Collections.Generic.Dictionary<string, string>();
        gameResult["currentScore"] = currentScore.ToString();
        gameResult["maxScore"] = maxScore.ToString();
        // Elapsed minutes as a decimal; for example, 90 seconds gives 1.5.
        gameResult["gameTime"] = string.Empty + ((System.DateTime.Now - _gameStartTime).TotalSeconds / 60.0);
        gameResult["averageFps"] = QualityController.AverageFps.ToString();
        gameResult["isLowQuality"] = QualityController.IsLowQualityMode.ToString();
        gameResult["killerLevel"] = _killerName;
        gameResult["scoreMultiplier"] = ScoreManager.instance.GetScoreMultiplier() + string.Empty;
        // True once the player has died more than once in this run, meaning a continue was used.
        gameResult["IsContinueUsed"] = (_dieCount > 1) + string.Empty;

        Flurry.Instance.LogEvent("GameResult", gameResult);

        Social.ReportScore(maxScore, "YOUR_LEADERBOARD_ID", Process);

        EventManager.Invoke(GameEvent.GameOver);
    }

    public void PlayerDied()
    {
        _playerAnimation.SetLightColorFactor(0);
        _playerAnimation.ShowDieAnimation();
        _starsController.PlayStars(false);
        EventManager.Invoke(GameEvent.PlayerLose);
        // Counted after the event, so the first death leaves 1 and a death after a continue leaves
        // 2.
        _dieCount++;
    }

    public void Continue()
    {
        _continueLabel.SetActive(false);

        // If no rewarded video is ready, the continue label is hidden and nothing else happens.
        if (Advertisement.isReady("rewardedVideoZone"))
        {
            var options = new ShowOptions();
            options.pause = false;
            options.resultCallback = showResult => 
            {
                if (showResult == ShowResult.Finished)
                {
                    GuiManager.instance.HideLast();

                    SetPlayerPosition(_gamePlayerPos, () =>
                    {
                        GuiManager.instance.ShowGui(_gameMenu);
                    });

                    // The run resumes without resetting the score; SpawnManager reads the last
                    // score on GameStart.
                    StartGame();
                }
                else
                {
                    Retry();
                }
            };
            Advertisement.Show("rewardedVideoZone", options);
        }
    }

    public void Retry()
    {
        // A multiplier of 0 triggers the picture-ad attempt before the return to the menu.
        if (ScoreManager.instance.GetScoreMultiplier() == 0)
        {
            ShowBanner();
        }

        GuiManager.instance.HideLast();
        _playerAnimation.ShowLightAnimation();

        SetPlayerPosition(_menuPlayerPos, () =>
        {
            GuiManager.instance.ShowGui(_mainMenu);
        });

        GameOver();
    }

    public void ShowInfo()
    {
        GuiManager.instance.HideGui(_mainMenu, _infoMenu);
    }

    public void BackFromInfo()
    {
        GuiManager.instance.HideGui(_infoMenu, _mainMenu);
    }

    private void ShowBanner()
    {
        if (Advertisement.isReady("pictureZone"))
        {
            Advertisement.Show("pictureZone");
        }
    }

    public void PauseGame()
    {
        // Toggles between 1 and 0: 1 - 1 = 0 pauses and 1 - 0 = 1 resumes.
        Time.timeScale = 1.0f - Time.timeScale;
        UpdatePauseLabels();
    }

    private void UpdatePauseLabels()
    {
        // Any scale below 0.1 counts as paused, matching the check in GameOver.
        bool isPaused = Time.timeScale < 0.1f;
        _pauseLabel.gameObject.SetActive(isPaused);
        _exitLabel.gameObject.SetActive(isPaused);
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=com.example.astra");
    }

    public void Share()
    {
        if (_lastScreenshot != null)
        {
            int score = ScoreManager.instance.GetLastScore();
            // A score of 0 picks the alternate message; in either case the [CURRENT_SCORE] token
            // is replaced with the score.
            string message = score == 0 ? GameConstants.ShareMessageEasterEgg : GameConstants.ShareMessage;
            SPShareUtility.ShareMedia(
                "astra", 
                message.Replace("[CURRENT_SCORE]", score.ToString()), 
                _lastScreenshot);
        }
    }

    private void SetPlayerPosition(Vector2 pos, System.Action onComplete)
    {
        // onComplete is called without a null check, so every caller must pass one.
        _player.DOMove(pos, _playerTransitionTime).SetEase(Ease.InOutQuart).OnComplete(() =>
        {
            _player.hasChanged = true;
            onComplete();
        });
    }

    public void ShowScores()
    {
        Social.ShowLeaderboardUI();
    }

    public void ObstacleTriggeredByPlayer(params object[] args)
    {
        // Time stays frozen until the screenshot callback sets it back to 1.
        Time.timeScale = 0.0f;
        bool isAuto = false;

        // A call with no collision controller is treated as the exit button: the kill is recorded
        // that way and continuing is not offered.
        if (args == null || args.Length == 0 || args[0] == null)
        {
            _killerName = "ExitButton";
            isAuto = true;
        }
        else
        {
            _killerName = ((CollisionController)args[0]).GetLevelName();
        }

        // Continue is offered only on the first death of a run, never in the exit case, and only
        // if a rewarded video is ready.
        _continueLabel.SetActive(_dieCount == 0 && !isAuto && Advertisement.isReady("rewardedVideoZone"));
        StartCoroutine(MakeScreenshot((Texture2D tex) => {
            // The previous screenshot is destroyed before it is replaced, so textures do not pile
            // up across deaths.
            if (_lastScreenshot != null)
            {
                Destroy(_lastScreenshot);
            }
            _lastScreenshot = tex;
            GuiManager.instance.HideGui(_gameMenu, _gameOverMenu);
            PlayerDied();
            Time.timeScale = 1.0f;
        }));

        if (!_muteButton.IsMuted)
        {
            _gameOverSound.Play();
        }
    }

    private void PowerUpCollected(params object[] args)
    {
        _playerAnimation.ShowPowerUpAnimation();

        if (!_muteButton.IsMuted)
        {
            _powerUpSound.Play();
        }
    }

    IEnumerator MakeScreenshot(System.Action<Texture2D> resultCallback)
    {
        // Waits for the end of the frame so ReadPixels reads the fully rendered frame; this wait
        // is not scaled by timeScale, so it completes while the game is frozen.
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        // An RGB24 texture without mipmaps, sized to the current screen; the callback takes
        // ownership, and Main destroys the previous one.
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        if (resultCallback != null)
        {
            resultCallback(tex);
        }
    }
}
