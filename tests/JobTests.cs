using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test per job of the game, each played through the example's scene and the frame loop.
public class JobTests
{
    // Games of earlier tests stay subscribed to the share plug-in's static event; each test
    // starts without them, so only its own game answers a screenshot.
    public JobTests()
    {
        // The event's handlers live in a private static field named OnScreenshotTaken, and setting
        // it to null drops every handler at once. If that field is renamed, GetField returns null
        // and the constructor throws, failing every test.
        typeof(TalroDor.SharingSystem.VSSHARE).GetField("OnScreenshotTaken", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    [Fact]
    public void StartShowsTheSavedBests()
    {
        // This first game only gives a started scene; the prefs are written afterwards, and
        // Scene.Build then makes the game under test, which shows them.
        Game game = TestScene.Start();
        // Distinct values tie each text to its key: 345 under hhh appears as the best, 7 under aaa
        // as the attempts and 4 under lll as the level, shown out of 6.
        PlayerPrefs.SetInt("hhh", 345);
        PlayerPrefs.SetInt("aaa", 7);
        PlayerPrefs.SetInt("lll", 4);
        Game.doTimer = true;
        UnityEngine.Random.InitState(1);
        game = Scene.Build();
        Engine.Frame();

        Assert.Equal(Game.GameState.MENU, game.CurrentState);
        Assert.Equal("7", game.gameHighScore.MenuAttemptsText.text);
        Assert.Equal("4/6", game.gameHighScore.MenuLevelText.text);
        Text[] texts = game.menuHighScoreText.texts;
        for (int i = 0; i < texts.Length; i++)
        {
            Assert.Equal(i == 2, texts[i].gameObject.activeSelf);
        }
        Assert.Equal("345", texts[2].text);
    }

    [Fact]
    public void PlayScrollsLevelsAndCountsUp()
    {
        Game game = TestScene.Start();
        Assert.Null(Floor(game, "2"));
        float floorY = Floor(game, "1").transform.position.y;

        game.MenuPlayPressed();
        Input.Hold(540f, 500f);
        Engine.Run(4.7f);
        Assert.Equal(Game.GameState.GAME, game.CurrentState);
        int score = int.Parse(game.GameScoreText.text);
        Assert.InRange(score, 10, 99);
        Assert.Equal("0/6", game.GameLevelText.text);
        Assert.True(Floor(game, "1").transform.position.y < floorY - 5f);
        Assert.True(Floor(game, "2").transform.position.y < 7.5f);

        // Within the next 0.2 s the first level is passed: the score gains 100, or 101 with one
        // more point, and the level text moves from 0/6 to 1/6.
        Engine.Run(0.2f);
        Assert.InRange(int.Parse(game.GameScoreText.text), score + 100, score + 101);
        Assert.Equal("1/6", game.GameLevelText.text);
    }

    [Fact]
    public void TouchSteersTheShield()
    {
        Game game = TestScene.Start();
        game.MenuPlayPressed();
        Input.Hold(810f, 960f);
        Engine.Run(0.1f);
        // Each expected spot is where the shield stands 0.1 s after its hold begins; the second
        // hold, at 1080 by 1920, moves it right and up from (1.41, 5.70) to (2.59, 6.78).
        AssertNear(1.40625f, 5.7f, game.Shield.transform.position);

        Input.Hold(1080f, 1920f);
        Engine.Run(0.1f);
        AssertNear(2.5875f, 6.775f, game.Shield.transform.position);

        // The tutorial's circle comes down the centre line; the shield waits beside it, then
        // strikes it from the left: it is pushed aside and falls below its scrolled path.
        ObstacleObject circle = Obstacles(game, SHAPE.CIRCLE)[0];
        Input.Hold(348f, 500f);
        Engine.Run(1.4f);
        AssertNear(0f, 2f, circle.transform.position);
        Input.Hold(492f, 500f);
        Engine.Run(0.3f);
        Assert.True(circle.transform.position.x > 0.2f);
        Assert.True(circle.transform.position.y < 1.4f);
        Assert.Equal(Game.GameState.GAME, game.CurrentState);
    }

    [Fact]
    public void ObstacleReachingThePlayerEndsTheRun()
    {
        Game game = TestScene.Start();
        game.MenuPlayPressed();
        Hit(game);
        Assert.Equal(Game.GameState.DEATH, game.CurrentState);
        Assert.Equal(0.4f, Time.timeScale);
        Assert.False(game.MyPlayer.gameObject.activeSelf);
        // The -1 defaults tell an unwritten key from a saved 0, so lll must have been written as 0
        // for a run that passed no level, while aaa counts this first attempt.
        Assert.Equal(1, PlayerPrefs.GetInt("aaa", -1));
        Assert.Equal(int.Parse(game.GameScoreText.text), PlayerPrefs.GetInt("hhh", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("lll", -1));

        ExplodeObject[] parts = (ExplodeObject[])Field(Field(game, "explodeManager"), "pool");
        Assert.Equal(50, parts.Length);
        Vector3[] starts = new Vector3[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            Assert.True(parts[i].ALIVE);
            starts[i] = parts[i].transform.position;
        }
        Engine.Run(0.1f);
        for (int i = 0; i < parts.Length; i++)
        {
            // Vector3 defines no equality of its own, so the default struct comparison of exact
            // field values applies and any movement at all passes.
            Assert.NotEqual(starts[i], parts[i].transform.position);
        }

        // The two runs pin the switch from death to game over between 2.3 s and 2.4 s after the
        // hit, by Engine.Run's clock; the countdown then shows 9.
        Engine.Run(2.3f);
        Assert.Equal(Game.GameState.DEATH, game.CurrentState);
        Engine.Run(0.1f);
        Assert.Equal(Game.GameState.GAME_OVER, game.CurrentState);
        Assert.Equal("9", game.gameOverTimer.timerText.text);
    }

    [Fact]
    public void DeathShowsOneAdAndLoadsTheNext()
    {
        Game game = TestScene.Start();
        game.MenuPlayPressed();
        string output = TestScene.Output(() => Die(game));
        Assert.Equal(1, Count(output, "[Ad] interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown"));
        // 1.5 s after Die returns the countdown reads 8, one below the 9 it shows at its start.
        Engine.Run(1.5f);
        Assert.Equal("8", game.gameOverTimer.timerText.text);

        game.DeathQuitPressed(false);
        game.MenuPlayPressed();
        output = TestScene.Output(() => Die(game));
        // This looser match counts every interstitial line, so the second death must print exactly
        // one, which needs another ad loaded after the first was shown.
        Assert.Equal(1, Count(output, "[Ad] interstitial"));
    }

    [Fact]
    public void ReviveKeepsTheScoreAndStartsOnTheReviveLevel()
    {
        Game game = TestScene.Start();
        DieAfterTheTutorial(game);
        string score = game.GameScoreText.text;
        Assert.Equal("1/6", game.GameLevelText.text);
        // The revive level is moved far off first, so the check after reviving proves the game
        // puts it back at the origin.
        game.ReviveLevel.transform.position = new Vector3(0f, -20f, 0f);

        Input.Press(KeyCode.Space);
        Engine.Frame();
        Assert.Equal(Game.GameState.GAME, game.CurrentState);
        Assert.Equal(score, game.GameScoreText.text);
        Assert.Equal("1/6", game.GameLevelText.text);
        Assert.Equal(1f, Time.timeScale);
        AssertNear(0f, 0f, game.ReviveLevel.transform.position);
        // The level lost is played again above the empty revive level and its gap.
        AssertNear(0f, 5.5f, Floor(game, "1").transform.position);

        Engine.Run(1f);
        Assert.Equal(Game.GameState.GAME, game.CurrentState);
        Assert.True(int.Parse(game.GameScoreText.text) > int.Parse(score));
    }

    [Fact]
    public void EscapeOrTheCountdownsEndReturnsToTheMenu()
    {
        Game game = TestScene.Start();
        game.MenuPlayPressed();
        Die(game);
        string score = game.GameScoreText.text;
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(Game.GameState.MENU, game.CurrentState);
        Assert.Equal("0", game.GameScoreText.text);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("1", game.gameHighScore.MenuAttemptsText.text);
        Assert.True(game.menuHighScoreText.texts[0].gameObject.activeSelf);
        Assert.Equal(score, game.menuHighScoreText.texts[0].text);

        game.MenuPlayPressed();
        Die(game);
        Engine.Run(9.8f);
        Assert.Equal(Game.GameState.GAME_OVER, game.CurrentState);
        Engine.Run(0.2f);
        Assert.Equal(Game.GameState.MENU, game.CurrentState);
        Assert.Equal("0", game.GameScoreText.text);
        Assert.Equal("2", game.gameHighScore.MenuAttemptsText.text);

        // Paused at a time scale of zero, both countdowns still run in real time.
        game.MenuPlayPressed();
        Hit(game);
        Time.timeScale = 0f;
        Engine.Run(2.6f);
        Assert.Equal(Game.GameState.GAME_OVER, game.CurrentState);
        Engine.Run(10f);
        Assert.Equal(Game.GameState.MENU, game.CurrentState);
    }

    [Fact]
    public void LosingFocusHoldsTheCountdown()
    {
        Game game = TestScene.Start();
        game.MenuPlayPressed();
        Die(game);
        Engine.SendFocus(false);
        Engine.Run(3f);
        Assert.Equal(Game.GameState.GAME_OVER, game.CurrentState);
        Assert.Equal("9", game.gameOverTimer.timerText.text);

        Engine.SendFocus(true);
        Engine.Run(1f);
        Assert.Equal("8", game.gameOverTimer.timerText.text);
    }

    [Fact]
    public void RateOpensTheStore()
    {
        Game game = TestScene.Start();
        string output = TestScene.Output(() => game.MenuRatePressed());
        Assert.Equal("[URL opened] http://store.example/rate" + Environment.NewLine, output);
    }

    [Fact]
    public void ShareHandsOverAScreenshotOfTheScreen()
    {
        Game game = TestScene.Start();
        Screen.width = 720;
        Screen.height = 1280;
        string output = TestScene.Output(() => game.MenuSharePressed());
        Assert.Equal("[Share] share sheet opened with a 720x1280 screenshot" + Environment.NewLine, output);
    }

    [Fact]
    public void LeaderboardShowsTheBests()
    {
        Game game = TestScene.Start();
        DieAfterTheTutorial(game);
        string score = game.GameScoreText.text;
        string output = TestScene.Output(() => game.MenuLeaderBoardPressed());
        Assert.Contains("  leaderboard_score: " + score + Environment.NewLine, output);
        Assert.Contains("  leaderboard_attempts: 1" + Environment.NewLine, output);
        Assert.Contains("  leaderboard_level: 1" + Environment.NewLine, output);

        game.DeathQuitPressed(false);
        game.MenuPlayPressed();
        Die(game);
        // This second run is checked to score lower, so an unchanged leaderboard_score shows the
        // board keeps the best value rather than the latest, while attempts rise to 2.
        Assert.True(int.Parse(game.GameScoreText.text) < int.Parse(score));
        output = TestScene.Output(() => game.MenuLeaderBoardPressed());
        Assert.Contains("  leaderboard_score: " + score + Environment.NewLine, output);
        Assert.Contains("  leaderboard_attempts: 2" + Environment.NewLine, output);
        Assert.Contains("  leaderboard_level: 1" + Environment.NewLine, output);
        game.DeathQuitPressed(false);
        Assert.True(game.menuHighScoreText.texts[2].gameObject.activeSelf);
        Assert.Equal(score, game.menuHighScoreText.texts[2].text);
    }

    [Fact]
    public void EditorToolsLayOutTheirLevelsOnlyAfterAChange()
    {
        Game game = TestScene.Start();
        Level[] levels = game.levelGroup.levels;
        ArcMaker arc = levels[0].ObstacleParent.GetComponent<ArcMaker>();
        WallMaker wall = levels[2].ObstacleParent.GetComponent<WallMaker>();
        LayerMaker layer = levels[3].ObstacleParent.GetComponent<LayerMaker>();
        Application.isEditor = true;
        Application.isPlaying = false;

        // Ring: 8 circles 45 degrees apart, 1.5 from the centre; the third sits straight above.
        Transform[] ring = Children(arc.transform);
        Assert.Equal(8, ring.Length);
        AssertNear(0f, 1.5f, ring[2].position - arc.transform.position);
        Assert.Equal(0.4f, ring[2].localScale.x, 4);
        // Grid: 3, 4 and 3 squares, the middle row shifted half a step.
        Transform[] grid = Children(wall.transform);
        Assert.Equal(10, grid.Length);
        // Columns are 1.5 apart and each row is centred: the row of 3 sits at -1.5, 0 and 1.5, the
        // shifted row of 4 at -2.25, -0.75, 0.75 and 2.25, and rows are 1.2 apart.
        AssertNear(-1.5f, 0f, grid[0].position - wall.transform.position);
        AssertNear(-2.25f, 1.2f, grid[3].position - wall.transform.position);
        Assert.Equal(0.4f, grid[3].localScale.y, 4);
        // Layers: a MINUS layer maker skips the first of its 4 layers.
        Transform[] layers = Children(layer.transform);
        Assert.Equal(3, layers.Length);
        AssertNear(0f, -3f, layers[1].localPosition);
        Assert.Equal(0.5f, layers[1].localScale.x, 4);
        Assert.Equal(90f, layers[1].localEulerAngles.z);

        Engine.Frame();
        Assert.Same(ring[0], arc.transform.GetChild(0));
        Assert.Same(grid[0], wall.transform.GetChild(0));
        Assert.Same(layers[0], layer.transform.GetChild(0));

        arc.amount = 4;
        wall.col = 2;
        // With amount 4 the ring holds 4 circles; col 2 gives rows of 2, 3 and 2, seven in all,
        // the first at -0.75; 6 layers less the skipped first leave 5.
        layer.Layers = 6;
        Engine.Frame();
        Assert.Equal(4, arc.transform.childCount);
        Assert.NotSame(ring[0], arc.transform.GetChild(0));
        Assert.Equal(7, wall.transform.childCount);
        Assert.NotSame(grid[0], wall.transform.GetChild(0));
        AssertNear(-0.75f, 0f, wall.transform.GetChild(0).position - wall.transform.position);
        Assert.Equal(5, layer.transform.childCount);
        Assert.NotSame(layers[0], layer.transform.GetChild(0));
    }

    // Runs frames until an obstacle reaches the player.
    static void Hit(Game game)
    {
        // The 1200-frame cap stops the loop even if no obstacle arrives; the state is then still
        // GAME and Die's check fails.
        for (int i = 0; i < 1200 && game.CurrentState == Game.GameState.GAME; i++)
        {
            Engine.Frame();
        }
    }

    // Runs on from the hit to the game over screen.
    static void Die(Game game)
    {
        Hit(game);
        Engine.Run(2.5f);
        Assert.Equal(Game.GameState.GAME_OVER, game.CurrentState);
    }

    // Holds the shield over the player through the tutorial, then lets the next obstacle in.
    static void DieAfterTheTutorial(Game game)
    {
        game.MenuPlayPressed();
        Input.Hold(540f, 500f);
        // 5 s outlasts the 4.9 s by which PlayScrollsLevelsAndCountsUp sees the first level
        // passed, so the death comes with one level passed.
        Engine.Run(5f);
        Die(game);
        Input.Release();
    }

    static Text Floor(Game game, string number)
    {
        Transform canvas = game.CanvasWorld.transform;
        for (int i = 0; i < canvas.childCount; i++)
        {
            FloorTextObject floor = canvas.GetChild(i).GetComponent<FloorTextObject>();
            // Labels that are not ALIVE or not active are skipped, so only a label now shown can
            // match; null means no such label shows that number.
            if (floor != null && floor.ALIVE && floor.gameObject.activeSelf && floor.txt.text == number)
            {
                return floor.txt;
            }
        }
        return null;
    }

    static ObstacleObject[] Obstacles(Game game, SHAPE shape)
    {
        // The private array is indexed by the SHAPE value, so its order must follow that enum; the
        // cast to object[] holds for an array of any reference type.
        object[] managers = (object[])Field(game, "obstacleManagers");
        return (ObstacleObject[])Field(managers[(int)shape], "pool");
    }

    static object Field(object owner, string name)
    {
        // Only non-public instance fields are searched; a wrong name or a public field makes
        // GetField return null and the call throw NullReferenceException.
        return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    static Transform[] Children(Transform parent)
    {
        // The copy keeps the old children for the identity checks after a rebuild, since the
        // transform's own child list changes as children are removed and added.
        Transform[] children = new Transform[parent.childCount];
        for (int i = 0; i < children.Length; i++)
        {
            children[i] = parent.GetChild(i);
        }
        return children;
    }

    static int Count(string text, string part)
    {
        int count = 0;
        // Each search starts one past the last match, so overlapping matches count: Count("aaa",
        // "aa") is 2.
        for (int at = text.IndexOf(part); at >= 0; at = text.IndexOf(part, at + 1))
        {
            count++;
        }
        return count;
    }

    static void AssertNear(float x, float y, Vector3 position)
    {
        // xUnit rounds both values to two decimal places before comparing, so 5.7 passes for
        // 5.696, which rounds to 5.70, but fails for 5.694, which rounds to 5.69.
        Assert.Equal(x, position.x, 2);
        Assert.Equal(y, position.y, 2);
    }
}
