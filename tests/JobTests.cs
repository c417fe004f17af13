using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PicoGames.VLS2D;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// One test for each job of ../shared/jobs.md, through the example's scene and commands, then the rules they rest on.
/// </summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Menus are taken by index, so Scene.Menus must list main, tutorial, game, game over and info
    /// in that order.
    /// </summary>
    private GameObject MainMenu => Scene.Menus[0];
    private GameObject TutorialMenu => Scene.Menus[1];
    private GameObject GameMenu => Scene.Menus[2];
    private GameObject GameOverMenu => Scene.Menus[3];
    private GameObject InfoMenu => Scene.Menus[4];
    /// <summary>
    /// Read again on every use, so it reflects pieces added to or removed from the spawner since
    /// the last read.
    /// </summary>
    private LevelController[] Pieces => Scene.Spawner.GetComponentsInChildren<LevelController>();
    private int Score => ScoreManager.instance.GetLastScore();

    [Fact]
    public void LaunchClearsTheFadeThenShowsTheMainMenu()
    {
        Scene = Scene.Build();
        Commands = new Commands(Scene);
        // At 0.95 s the fade is nearly clear but the main menu is not up yet; one more second
        // brings it.
        Commands.Run(0.95f);
        Assert.True(Scene.Fade.mainPanel.alpha < 0.2f);
        Assert.False(Shown(MainMenu));
        Commands.Run(1f);
        Assert.True(Shown(MainMenu));
        // With PlayerPrefs emptied by GameTest, a first launch shows a best of 0 and the offer of
        // the first tier.
        Assert.Equal("best score 0", Label("BestScore").text);
        Assert.Equal("get ads free\n& x2 score", Label("buy").text);
        Assert.True(Scene.Buttons["restore"].activeInHierarchy);
        Assert.Contains("flurry: session", Output);
        Assert.Contains("flurry: user " + SystemInfo.deviceUniqueIdentifier, Output);
        Assert.Contains("flurry: version 1.0", Output);
        Assert.Contains("sign-in:", Output);
    }

    [Fact]
    public void NewGameMovesThePlayerAndSwapsTheMenus()
    {
        Launch();
        Run("play");
        // The score is zeroed as soon as play is tapped, before the menus swap.
        Assert.Equal(0, Score);
        Commands.Run(0.5f);
        Assert.False(Shown(MainMenu));
        Assert.True(Shown(TutorialMenu));
        Assert.Equal(1f, Scene.Stars.playbackSpeed);
        Assert.NotEmpty(Pieces);
        // 2.5 s after play the tutorial has given way to the game menu, with the player at y -6.
        Commands.Run(2f);
        Assert.False(Shown(TutorialMenu));
        Assert.True(Shown(GameMenu));
        Assert.Equal(new Vector3(0, -6, 0), Scene.Player.transform.position);
    }

    [Fact]
    public void FallingPiecesScoreRecycleAndMirror()
    {
        StartRun();
        // A fixed seed keeps the share of mirrored pieces the same on every run.
        Random.seed = 1;
        var seen = new Dictionary<int, bool>();
        // 30 s of play at 60 frames a second.
        for (int frame = 0; frame < 60 * 30; frame++)
        {
            Engine.Frame(1f / 60);
            foreach (LevelController piece in Pieces)
            {
                seen[piece.GetInstanceID()] = piece.gameObject.CompareTag("Flip");
                // No piece may go below y -16 while under the spawner, and none may carry the
                // all-zero default Quaternion.
                Assert.True(piece.transform.localPosition.y > -16f);
                Assert.NotEqual(new Quaternion(), piece.transform.localRotation);
            }
        }
        Assert.True(Score > 5);
        Assert.Equal(Score.ToString(), Label("Score").text);
        // Between a fifth and four fifths of the distinct pieces must carry the Flip tag; with 40
        // seen, that is 8 to 32.
        Assert.InRange(seen.Values.Count(flipped => flipped), seen.Count / 5, seen.Count * 4 / 5);
        // Distinct instances must stay below the pieces scored plus those still on screen, with a
        // margin of two.
        Assert.True(seen.Count < Score + Pieces.Length + 2);
        Assert.True(ObjectPool.cachedTransform.childCount > 0);
    }

    [Fact]
    public void ScoreBandPicksTheSetTheLightAndTheSpeed()
    {
        StartRun();
        var names = new Dictionary<int, HashSet<string>>();
        var speeds = new Dictionary<int, float>();
        // On each spawn request, files the newest piece's name and falling speed under the
        // five-point score band; score 12 is band 2.
        EventManager.Subscribe(GameEvent.SpawnLevelRequest, args =>
        {
            int band = Score / 5;
            // The highest local y is taken to be the piece just spawned.
            LevelController newest = Pieces.OrderBy(piece => piece.transform.localPosition.y).Last();
            names.TryAdd(band, new HashSet<string>());
            names[band].Add(newest.name);
            // Pieces fall, so velocity.y is negative and its negation is the speed.
            speeds[band] = -newest.GetComponent<Rigidbody2D>().velocity.y;
        });
        Color bandZeroLight = Light(Scene.Player).Color;
        // Reaching 17 enters band 3 (17 / 5 = 3).
        while (Score < 17)
        {
            Engine.Frame(1f / 60);
        }
        // Subset fails if a band spawned anything outside the given pair; band 3 must spawn gates
        // only.
        Assert.Subset(new HashSet<string> { "Gate(Clone)", "Bars(Clone)" }, names[0]);
        Assert.Subset(new HashSet<string> { "Bars(Clone)", "Zigzag(Clone)" }, names[1]);
        Assert.Subset(new HashSet<string> { "Zigzag(Clone)", "Cross(Clone)" }, names[2]);
        Assert.Equal(new HashSet<string> { "Gate(Clone)" }, names[3]);
        Assert.True(speeds[0] < speeds[1] && speeds[1] < speeds[2]);
        Color light = Light(Scene.Player).Color;
        Assert.True(light.r > bandZeroLight.r && light.b < bandZeroLight.b);
    }

    [Fact]
    public void ObstacleHitStopsTimeForAFrameAndEndsTheRun()
    {
        StartRun();
        Run("wait 1");
        // An obstacle contact sets the time scale to 0 at once; the next frame brings it back to
        // 1.
        Commands.Contact(false);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("sound: GameOverSound played", Output);
        Engine.Frame(1f / 60);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Field<Texture2D>(Scene.Main, "_lastScreenshot"));
        Assert.Empty(Pieces);
        Assert.Equal(0f, Scene.Stars.playbackSpeed);
        Assert.Equal(0f, Scene.Player._sizeFactor);
        // 1.2 s after the hit the game-over menu is up, still offering a continue.
        Commands.Run(1.2f);
        Assert.False(Shown(GameMenu));
        Assert.True(Shown(GameOverMenu));
        Assert.True(Scene.Buttons["continue"].activeInHierarchy);

        Texture2D first = Field<Texture2D>(Scene.Main, "_lastScreenshot");
        // A continue and a second hit must drop the first screenshot while a new one is held.
        Run("continue", "wait 2.5", "hit");
        Engine.Frame(1f / 60);
        Assert.True(first == null);
        Assert.NotNull(Field<Texture2D>(Scene.Main, "_lastScreenshot"));
    }

    [Fact]
    public void PowerUpHidesAndFlashesThePlayersLight()
    {
        StartRun();
        // Waits for a power-up below y 12 so the contact happens with it in play.
        CollisionController powerUp = WaitForPowerUp();
        Color normal = Light(Scene.Player).Color;
        Commands.Contact(true);
        Assert.False(powerUp.GetComponent<CircleCollider2D>().enabled);
        Assert.Empty(powerUp.GetComponentsInChildren<VLSRadial>());
        Assert.Contains("sound: PowerUpSound played", Output);
        Color flash = Light(Scene.Player).Color;
        // The flash must at least nearly double the red of the normal light.
        Assert.True(flash.r > normal.r * 1.9f);
        Commands.Run(2.5f);
        // Back to normal brightness, in the colour of the score band reached meanwhile.
        Color band = Field<Color>(Scene.Player, "_lightColor");
        // Normal brightness is 0.235 of the band colour's red, within 20 percent; for red 1 that
        // is 0.188 to 0.282.
        Assert.InRange(Light(Scene.Player).Color.r, band.r * 0.235f * 0.8f, band.r * 0.235f * 1.2f);
    }

    [Fact]
    public void ContinueAfterAFinishedVideoResumesTheRun()
    {
        // Dies after 4 s of play and keeps the score held at death.
        int score = PlayAndDie(4);
        Run("continue");
        Assert.Contains("ads: show rewardedVideoZone", Output);
        // A finished rewarded video keeps the score and puts pieces back at once.
        Assert.Equal(score, Score);
        Assert.NotEmpty(Pieces);
        Commands.Run(2.5f);
        Assert.False(Shown(GameOverMenu));
        Assert.True(Shown(GameMenu));
        Assert.Equal(new Vector3(0, -6, 0), Scene.Player.transform.position);
    }

    [Fact]
    public void ContinueWithAnUnfinishedVideoRetries()
    {
        PlayAndDie(1);
        // With a skipped video, the continue ends the run instead: the result is logged and the
        // main menu returns.
        Advertisement.nextResult = ShowResult.Skipped;
        Run("continue", "wait 2.5");
        Assert.Contains("flurry: event GameResult", Output);
        Assert.True(Shown(MainMenu));
    }

    [Fact]
    public void RetryLogsTheResultAndShowsTheNewBest()
    {
        int score = PlayAndDie(4);
        Run("retry");
        Assert.Contains("ads: show pictureZone", Output);
        // On the first death the best equals the score, so both fields carry the same number.
        Assert.Contains("flurry: event GameResult {currentScore=" + score + ", maxScore=" + score + ", gameTime=", Output);
        Assert.Contains("isLowQuality=False, killerLevel=", Output);
        // A multiplier of 0 means no tier is bought.
        Assert.Contains("(Clone), scoreMultiplier=0, IsContinueUsed=False}", Output);
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: reported " + score, Output);
        Run("wait 2");
        Assert.False(Shown(GameOverMenu));
        Assert.True(Shown(MainMenu));
        // Retry puts the player back at the origin, not at the in-run y -6.
        Assert.Equal(new Vector3(0, 0, 0), Scene.Player.transform.position);
        Assert.Equal("best score " + score, Label("BestScore").text);
    }

    [Fact]
    public void PauseStopsTimeAndShowsItsLabels()
    {
        StartRun();
        Run("pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Label("PauseLabel").gameObject.activeInHierarchy);
        Assert.True(Label("exit").gameObject.activeInHierarchy);
        // With the time scale at 0, a second of frames must leave the piece where it was.
        float y = Pieces[0].transform.localPosition.y;
        Run("wait 1");
        Assert.Equal(y, Pieces[0].transform.localPosition.y);
        Run("pause");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Label("PauseLabel").gameObject.activeInHierarchy);
        Assert.False(Label("exit").gameObject.activeInHierarchy);
    }

    [Fact]
    public void ExitEndsThePausedRunWithNoContinue()
    {
        StartRun();
        // Exit is refused outside a pause; once paused, it ends the run with no continue offered
        // and ExitButton logged as the killer.
        Run("exit");
        Assert.Contains("the button exit is not on screen", Output);
        Run("pause", "exit", "wait 1");
        Assert.True(Shown(GameOverMenu));
        Assert.False(Scene.Buttons["continue"].activeInHierarchy);
        Run("retry");
        Assert.Contains("killerLevel=ExitButton", Output);
    }

    [Fact]
    public void BackKeyQuits()
    {
        Launch();
        Run("escape");
        Assert.True(Application.isQuitRequested);
    }

    [Fact]
    public void InfoPanelTakesTheMainMenusPlaceAndGivesItBack()
    {
        Launch();
        Run("info", "wait 0.5");
        Assert.False(Shown(MainMenu));
        Assert.True(Shown(InfoMenu));
        Run("back", "wait 0.5");
        Assert.True(Shown(MainMenu));
        Assert.False(Shown(InfoMenu));
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Launch();
        Run("rate");
        Assert.Contains("open url: market://details?id=", Output);
    }

    [Fact]
    public void ShareSendsTheScreenshotWithTheScore()
    {
        Launch();
        Run("share");
        Assert.DoesNotContain("x1280", Output);
        // A score of 0 shares the easter-egg message and a later run's score shares the normal
        // one, each with the stub screen's 720x1280 shot.
        Run("play", "wait 2.5", "hit", "wait 1", "retry", "wait 2.5", "share");
        Assert.Contains("| " + GameConstants.ShareMessageEasterEgg.Replace("[CURRENT_SCORE]", "0") + " | 720x1280", Output);
        Run("play", "wait 6", "hit", "wait 1", "retry", "wait 2.5", "share");
        Assert.Contains("| " + GameConstants.ShareMessage.Replace("[CURRENT_SCORE]", Score.ToString()) + " | 720x1280", Output);
    }

    [Fact]
    public void LeaderboardShowsTheReportedBest()
    {
        int score = PlayAndDie(4);
        Run("retry", "wait 2.5", "scores");
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: best " + score, Output);
    }

    [Fact]
    public void BuyAsksTheStoreForTheNextTierOnly()
    {
        Launch();
        Run("buy");
        // The buy command leaves the payment unpaid, so the multiplier stays 0; Purchase fires the
        // store's success event instead.
        Assert.Contains("store: purchase of x2_scores for 1.99 not paid", Output);
        Assert.Contains("flurry: event BuyInappClicked {inappName=x2_scores}", Output);
        Assert.Equal(0, ScoreManager.instance.GetScoreMultiplier());

        Purchase("x2_scores");
        Assert.Equal(1, ScoreManager.instance.GetScoreMultiplier());
        Assert.Contains("flurry: event InappSucceed {inappName=x2_scores}", Output);
        Assert.Equal("get\nx3 score", Label("buy").text);
        Run("buy");
        Assert.Contains("BuyInappClicked {inappName=x3_scores}", Output);

        // Buying the same tier again changes nothing; splitting Output on InappSucceed and
        // skipping the first part must leave a single piece.
        Purchase("x2_scores");
        Assert.Equal(1, ScoreManager.instance.GetScoreMultiplier());
        Assert.Single(Output.Split("InappSucceed").Skip(1));

        // Buying x5 sets the multiplier to 3 and hides the buy button, and a lower tier bought
        // later does not lower it.
        Purchase("x5_scores");
        Assert.Equal(3, ScoreManager.instance.GetScoreMultiplier());
        Assert.False(Scene.Buttons["buy"].activeInHierarchy);
        Purchase("x3_scores");
        Assert.Equal(3, ScoreManager.instance.GetScoreMultiplier());
    }

    [Fact]
    public void BoughtTierMultipliesTheScoreAndStopsTheBanner()
    {
        Launch();
        Purchase("x2_scores");
        Run("play", "wait 2.5");
        // Plays until the first point, for at most 10 s; with the x2 tier, that point counts 2.
        for (int frame = 0; frame < 60 * 10 && Score == 0; frame++)
        {
            Engine.Frame(1f / 60);
        }
        Assert.Equal(2, Score);
        Assert.Equal("2", Label("Score").text);
        Run("hit", "wait 1", "retry");
        Assert.DoesNotContain("pictureZone", Output);
        Assert.Contains("scoreMultiplier=1", Output);
    }

    [Fact]
    public void RestoreLabelsItsProgressAndHidesOnceRestored()
    {
        Launch();
        UILabel label = Label("restore");
        var during = new List<string>();
        System.Action<bool> finished = StoreEvents.OnRestoreTransactionsFinished;
        // Wraps the store's restore-finished handler so the label is read just before the game's
        // own handler runs.
        StoreEvents.OnRestoreTransactionsFinished = success =>
        {
            during.Add(label.text);
            finished(success);
        };
        Run("restore");
        // The label reads "restoring..." during the restore and "restored" after it; a second
        // restore never reaches the handler.
        Assert.Equal(new[] { "restoring..." }, during);
        Assert.Equal("restored", label.text);
        Run("restore");
        Assert.Single(during);
        Run("info", "wait 0.5", "back", "wait 0.5");
        Assert.True(Shown(MainMenu));
        Assert.False(Scene.Buttons["restore"].activeInHierarchy);
    }

    [Fact]
    public void MuteSilencesBothSoundsUntilTappedAgain()
    {
        Launch();
        Run("mute", "play", "wait 2.5");
        WaitForPowerUp();
        // While muted, neither the power-up sound nor the game-over sound is printed; a second
        // mute tap brings sound back.
        Run("power", "hit", "wait 1");
        Assert.DoesNotContain("sound:", Output);
        Run("retry", "wait 2.5", "mute", "play", "wait 2.5", "hit");
        Assert.Contains("sound: GameOverSound played", Output);
    }

    [Fact]
    public void LowFrameRateSwitchesToLowQualityForGood()
    {
        StartRun();
        // Two seconds at 10 fps is not yet enough to switch.
        Run("fps 10", "wait 2");
        Assert.False(QualityController.IsLowQualityMode);
        // The lowest piece is destroyed first, so its lights can show that the switch leaves them
        // alone.
        LevelController gone = Pieces.OrderBy(piece => piece.transform.localPosition.y).First();
        VLSLight[] goneLights = gone.GetComponentsInChildren<VLSLight>();
        Object.Destroy(gone.gameObject);
        Run("wait 2");
        Assert.True(QualityController.IsLowQualityMode);
        Assert.Equal(1, PlayerPrefs.GetInt("QualityControllerSerializeKey"));
        // Lights of the pieces left get shadow layer 0, while the destroyed piece's lights keep
        // theirs.
        Assert.All(Pieces.SelectMany(piece => piece.GetComponentsInChildren<VLSLight>()), light => Assert.Equal(0, light.ShadowLayer));
        Assert.All(goneLights, light => Assert.NotEqual(0, light.ShadowLayer));
        Run("hit", "wait 1", "retry");
        Assert.Matches("averageFps=(9|10|11)[.0-9]*, isLowQuality=True", Output);
    }

    [Fact]
    public void SavedDataIsThereAtTheNextStart()
    {
        // GetTempFileName creates the file, so it is deleted to start PlayerPrefs with no file.
        string file = Path.GetTempFileName();
        File.Delete(file);
        PlayerPrefs.UseFile(file);
        int score = PlayAndDie(4);
        Purchase("x2_scores");
        Run("retry");
        Assert.Contains("\"ScoreManagerData\"", File.ReadAllText(file));

        Engine.Clear();
        // The file is deleted before Launch, so the values checked next must already have been
        // read by UseFile.
        PlayerPrefs.UseFile(file);
        File.Delete(file);
        Launch();
        Assert.Equal("best score " + score, Label("BestScore").text);
        Assert.Equal("get\nx3 score", Label("buy").text);

        // New JSON plus RestoreDataRequest makes the ScoreManager reload: MaxScore 42 and
        // multiplier 2.
        PlayerPrefs.SetString("ScoreManagerData", "{\"MaxScore\":42,\"ScoreMultiplier\":2}");
        EventManager.Invoke(DataEvent.RestoreDataRequest);
        Assert.Equal(42, ScoreManager.instance.GetMaxScore());
        Assert.Equal(2, ScoreManager.instance.GetScoreMultiplier());
        File.Delete(file);
    }

    /// <summary>
    /// Starts a run, plays the given seconds and reads the score, then hits and waits a second for
    /// the game-over menu.
    /// </summary>
    private int PlayAndDie(float seconds)
    {
        StartRun();
        Run("wait " + seconds);
        int score = Score;
        Run("hit", "wait 1");
        return score;
    }

    /// <summary>
    /// Before each frame, for at most 20 s, looks under the spawner for a PowerUp-tagged part below
    /// y 12, and throws if none comes.
    /// </summary>
    private CollisionController WaitForPowerUp()
    {
        for (int frame = 0; frame < 60 * 20; frame++)
        {
            foreach (CollisionController part in Scene.Spawner.GetComponentsInChildren<CollisionController>())
            {
                if (part.gameObject.CompareTag("PowerUp") && part.transform.position.y < 12)
                {
                    return part;
                }
            }
            Engine.Frame(1f / 60);
        }
        throw new Xunit.Sdk.XunitException("no power-up came");
    }

    /// <summary>
    /// Fires the purchase event with the catalogue good of that id and an empty payload; First
    /// throws if no good has the id.
    /// </summary>
    private static void Purchase(string itemId)
    {
        StoreEvents.OnItemPurchased(new StoreAssets().GetGoods().First(good => good.ItemId == itemId), string.Empty);
    }

    private UILabel Label(string name)
    {
        // The true argument includes inactive labels, so labels in hidden menus are found; the
        // first label with that name wins.
        return Scene.Menus.SelectMany(menu => menu.GetComponentsInChildren<UILabel>(true)).First(label => label.name == name);
    }

    private static VLSRadial Light(PlayerAnimation player)
    {
        return Field<VLSRadial>(player, "_light");
    }

    private static T Field<T>(object target, string name)
    {
        // A misspelt name makes GetField return null, so the call throws NullReferenceException.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
