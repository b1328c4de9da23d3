/*
 * Runs xUnit checks against game rules: HSB colour conversion, cached number strings, level list
 * cleanup and shuffling, high-score display and storage, obstacle and wall motion within the scene
 * bounds, floor text pooling, the countdown timer and edge pinning of UI elements. Most tests call
 * Engine.Reset first to get a fresh scene, then drive components directly or through Engine.Frame
 * and Engine.Run. Static state such as Game bounds, Game.doTimer, Util's level strings and
 * PlayerPrefs.path is shared across tests, so each test sets what it relies on. Obstacles must be
 * armed with InitWall or InitObstacle, then Copy, before Offset is called.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
    // One colour per hue sector of FromColor and ToColor, then grey and black.
    [Theory]
    [InlineData(0.2f, 0.6f, 0.4f, 150f)]
    [InlineData(0.6f, 0.8f, 0.2f, 80f)]
    [InlineData(0.2f, 0.4f, 0.8f, 220f)]
    [InlineData(0.6f, 0.2f, 0.8f, 280f)]
    [InlineData(0.8f, 0.4f, 0.2f, 20f)]
    [InlineData(0.8f, 0.2f, 0.4f, 340f)]
    [InlineData(0.5f, 0.5f, 0.5f, 0f)]
    [InlineData(0f, 0f, 0f, 0f)]
    public void HSBColorRoundTripsAColour(float r, float g, float b, float hue)
    {
        Color color = new Color(r, g, b);
        HSBColor hsb = HSBColor.FromColor(color);
        Color back = hsb.ToColor();
        float max = Mathf.Max(r, Mathf.Max(g, b));
        float min = Mathf.Min(r, Mathf.Min(g, b));
        // Brightness is the largest channel and saturation is (max - min) / max, or 0 for black;
        // for (0.2, 0.6, 0.4) that gives h 150/360, s 0.4 / 0.6 ≈ 0.6667 and b 0.6.
        AssertHsb(hue / 360f, max > 0f ? (max - min) / max : 0f, max, hsb);
        // Converting back must restore each channel to four decimal places.
        Assert.Equal(color.r, back.r, 4);
        Assert.Equal(color.g, back.g, 4);
        Assert.Equal(color.b, back.b, 4);
    }

    /// <summary>
    /// Compares all three components to four decimal places, so one helper serves both the
    /// conversion and the Lerp tests.
    /// </summary>
    static void AssertHsb(float h, float s, float b, HSBColor c)
    {
        Assert.Equal(h, c.h, 4);
        Assert.Equal(s, c.s, 4);
        Assert.Equal(b, c.b, 4);
    }

    [Fact]
    public void HSBColorLerpKeepsTheHueOfBlackAndGrey()
    {
        HSBColor red = new HSBColor(0.9f, 0.8f, 1f);
        HSBColor black = new HSBColor(0.3f, 0.4f, 0f);
        HSBColor grey = new HSBColor(0.3f, 0f, 0.5f);
        // Black has brightness 0, so its hue and saturation don't count: the result takes red's
        // 0.9 and 0.8, and only brightness moves, 0 to 1 at 0.25 giving 0.25.
        AssertHsb(0.9f, 0.8f, 0.25f, HSBColor.Lerp(black, red, 0.25f));
        // Going the other way, brightness runs from 1 to 0, so a quarter of the way is 0.75, with
        // red's hue and saturation kept.
        AssertHsb(0.9f, 0.8f, 0.75f, HSBColor.Lerp(red, black, 0.25f));
        // Grey has saturation 0, so its hue is ignored and red's 0.9 is used; saturation 0 to 0.8
        // at 0.25 is 0.2 and brightness 0.5 to 1 is 0.625.
        AssertHsb(0.9f, 0.2f, 0.625f, HSBColor.Lerp(grey, red, 0.25f));
        // From red to grey, saturation 0.8 to 0 at 0.25 is 0.6 and brightness 1 to 0.5 is 0.875.
        AssertHsb(0.9f, 0.6f, 0.875f, HSBColor.Lerp(red, grey, 0.25f));
        // 324° to 36° goes the short way, through 0°.
        AssertHsb(0.05f, 0.8f, 1f, HSBColor.Lerp(red, new HSBColor(0.1f, 0.8f, 1f), 0.75f));
    }

    [Fact]
    public void UtilNumberStringsComeFromTheCacheAndBeyondIt()
    {
        // Assert.Same expects two calls for 999 to return one and the same string instance; 1000
        // and -1 must still produce the right text.
        Assert.Same(Util.GetNumberString(999), Util.GetNumberString(999));
        Assert.Equal("999", Util.GetNumberString(999));
        Assert.Equal("1000", Util.GetNumberString(1000));
        Assert.Equal("-1", Util.GetNumberString(-1));
        // Clearing the level strings makes the next call build them for the maxLevel set below,
        // instead of reusing strings made for another maximum.
        Util._str_level = null;
        Util.maxLevel = 6;
        // Level strings take the form value/maxLevel, from "0/6" up to "6/6".
        Assert.Equal("0/6", Util.GetNumberString_LEVEL(0));
        Assert.Equal("6/6", Util.GetNumberString_LEVEL(6));
        Assert.Same(Util.GetNumberString_LEVEL(3), Util.GetNumberString_LEVEL(3));
        // Above maxLevel it is the plain number; 500, since .NET caches its own strings below 300.
        Assert.Same(Util.GetNumberString(500), Util.GetNumberString_LEVEL(500));
        // Cleared again so later code doesn't reuse strings built for a maximum of 6.
        Util._str_level = null;
    }

    /// <summary>
    /// Inactive levels are the ones CleanUP removes, so the active flag is what each test varies.
    /// </summary>
    static Level NewLevel(int uid, bool active)
    {
        Level level = new GameObject("L").AddComponent<Level>();
        level.UID = uid;
        level.gameObject.SetActive(active);
        return level;
    }

    static LevelGroup.LevelMOD Mod(params Level[] levels)
    {
        LevelGroup.LevelMOD mod = new LevelGroup.LevelMOD();
        mod.levels = levels;
        return mod;
    }

    [Fact]
    public void LevelGroupCleansUpAndShuffles()
    {
        Engine.Reset();
        // A fixed seed makes the shuffles below repeat the same way on every run.
        UnityEngine.Random.InitState(1);
        Level a = NewLevel(0, true);
        Level b = NewLevel(1, false);
        Level c = NewLevel(2, true);
        Level d = NewLevel(3, true);
        Level e = NewLevel(4, true);
        LevelGroup group = new GameObject("G").AddComponent<LevelGroup>();
        group.allLevels = Mod(a, b, c);
        group.sepLevels = new LevelGroup.LevelMOD[] { Mod(a, b), Mod(b), Mod(c, d) };
        // CleanUP drops the inactive b everywhere: allLevels becomes [a, c], Mod(b) is left empty
        // and removed, so two groups remain, [a] and [c, d].
        group.CleanUP();
        Assert.Equal(new Level[] { a, c }, group.allLevels.levels);
        Assert.Equal(2, group.sepLevels.Length);
        Assert.Equal(new Level[] { a }, group.sepLevels[0].levels);
        // d is kept although allLevels never held it, so filtering goes by whether a level is
        // active, not by membership in allLevels.
        Assert.Equal(new Level[] { c, d }, group.sepLevels[1].levels);

        LevelGroup.LevelMOD mod = Mod(c, d, e, a);
        int[] firsts = new int[5];
        // Over 200 calls to Randomize(0), the level with UID 0 must never come first, while each
        // of the other three must come first at least once.
        for (int i = 0; i < 200; i++)
        {
            mod.Randomize(0);
            firsts[mod.levels[0].UID]++;
        }
        Assert.Equal(0, firsts[0]);
        Assert.True(firsts[2] > 0 && firsts[3] > 0 && firsts[4] > 0);

        group.sepLevels = new LevelGroup.LevelMOD[] { Mod(a, c), Mod(d, e) };
        // RandomizeStart(0) fills the start from each group in turn: [a, c] gives c then a, since
        // UID 0 may not lead, and [d, e] fills slots 2 and 3 with two different levels.
        Level[] start = group.RandomizeStart(0);
        Assert.Equal(new Level[] { c, a }, new Level[] { start[0], start[1] });
        Assert.True(start[2].UID > 2 && start[3].UID > 2 && start[2] != start[3]);
    }

    [Theory]
    [InlineData(-5, 0, "0")]
    [InlineData(7, 0, "7")]
    [InlineData(42, 1, "42")]
    [InlineData(12345, 2, "12345")]
    public void HighscoreTextPicksTheSlotByDigits(int score, int slot, string text)
    {
        Engine.Reset();
        HighscoreText best = new GameObject("B").AddComponent<HighscoreText>();
        Image image = best.gameObject.AddComponent<Image>();
        // All five button images point to the one Image on the object, so none of them is left
        // unassigned.
        best.playButtonImage = best.rateButtonImage = best.shareButtonImage = image;
        best.restartButtonImage = best.leaderboardButtonImage = image;
        best.texts = new Text[3];
        best.icons = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            best.texts[i] = new GameObject("T").AddComponent<Text>();
            best.icons[i] = new GameObject("I").AddComponent<Image>();
        }
        // The slot follows the digit count: up to one digit uses slot 0, two digits slot 1, five
        // digits slot 2, and a negative score shows as "0".
        best.SetText(score);
        Assert.Equal(slot, best.CurrentActive);
        Assert.Equal(text, best.texts[slot].text);
        // Only the chosen slot's text and icon stay active; the other two are hidden.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i == slot, best.texts[i].gameObject.activeSelf);
            Assert.Equal(i == slot, best.icons[i].gameObject.activeSelf);
        }
    }

    [Fact]
    public void GameHighScoreKeepsTheBestAndSavesIt()
    {
        Engine.Reset();
        // A fresh temp file per test gives empty prefs, so Load at the start finds nothing stored.
        PlayerPrefs.path = Path.GetTempFileName();
        GameHighScore best = new GameObject("H").AddComponent<GameHighScore>();
        best.score = 99;
        best.Load();
        // Load overwrites the 99 set above with the stored default of 0.
        Assert.Equal(0, best.score);
        // Each Update call keeps the larger of the stored and the new value: 50 over 20, 3 over 1,
        // 4 over 2.
        best.UpdateScore(50);
        best.UpdateScore(20);
        best.UpdateAttempt(3);
        best.UpdateAttempt(1);
        best.UpdateLevel(4);
        best.UpdateLevel(2);
        best.Save();
        // Reset clears the scene but not the prefs file, so a new object loading from it must get
        // back the saved bests.
        Engine.Reset();
        GameHighScore loaded = new GameObject("H").AddComponent<GameHighScore>();
        loaded.Load();
        Assert.Equal(50, loaded.score);
        Assert.Equal(3, loaded.attempt);
        Assert.Equal(4, loaded.level);
        File.Delete(PlayerPrefs.path);
    }

    static ObstacleObject NewObstacle()
    {
        GameObject go = new GameObject("O");
        ObstacleObject o = go.AddComponent<ObstacleObject>();
        o.trans = go.transform;
        o.rb2D = go.AddComponent<Rigidbody2D>();
        // The body starts unsimulated; the bounds test expects it to be unsimulated again once the
        // object hides.
        o.rb2D.simulated = false;
        o.spriteRenderer = go.AddComponent<SpriteRenderer>();
        o.bc2D = go.AddComponent<BoxCollider2D>();
        // A half size of 0.5 widens the bounds check: the bottom bound of -3 becomes -3.5.
        o.extends = 0.5f;
        return o;
    }

    // The layers and bounds of the scene, and an original to copy from, as a level holds it.
    static ObstacleObject Original()
    {
        LayerMask.AddLayer("Enemy");
        LayerMask.AddLayer("Wall");
        Game.MinBound = new Vector3(-5f, -3f, 0f);
        Game.MaxBound = new Vector3(5f, 7f, 0f);
        return NewObstacle();
    }

    // Arms a pooled object at (0, y) as ObstacleManager.Spawn does.
    static ObstacleObject Arm(ObstacleObject original, bool wall, float y)
    {
        ObstacleObject o = NewObstacle();
        if (wall)
        {
            o.InitWall();
        }
        else
        {
            o.InitObstacle();
        }
        // Copy takes settings from the original and places the object at (0, y).
        o.Copy(original, new Vector3(0f, y, 0f));
        return o;
    }

    static void Offset(ObstacleObject o)
    {
        // The first vector is the scroll step of one frame and the second the velocity given to
        // the body, which is why velocity.y is always -1.25 afterwards.
        o.Offset(new Vector2(0f, -0.025f), new Vector2(0f, -1.25f));
    }

    [Fact]
    public void WallMovesOnTriggerUpToItsLimit()
    {
        Engine.Reset();
        ObstacleObject original = Original();
        original.triggerDistanceY = 0.04f;
        original.triggerVelocity = new Vector2(3f, 0f);
        original.triggerMoveLimit = 0.1f;
        ObstacleObject wall = Arm(original, true, 2f);
        // With a trigger distance of 0.04 and a move limit of 0.1, the wall's x velocity is
        // expected to be 0, then 3, then 2, then 0 over four calls.
        float[] xs = { 0f, 3f, 2f, 0f };
        for (int i = 0; i < xs.Length; i++)
        {
            Offset(wall);
            Assert.Equal(xs[i], wall.rb2D.velocity.x, 3);
            Assert.Equal(-1.25f, wall.rb2D.velocity.y, 3);
        }
        // A huge trigger distance together with a trigger height of 3 makes the wall start moving
        // at x velocity 3 on the first call.
        original.triggerDistanceY = 100f;
        original.triggerPositionY = 3f;
        wall = Arm(original, true, 2f);
        Offset(wall);
        Assert.Equal(3f, wall.rb2D.velocity.x, 3);
        wall.rb2D.position = new Vector2(0f, -3.4f);
        Offset(wall);
        // The wall follows the same lower edge as obstacles: -3.4 is still inside -3.5, and -3.6
        // hides it.
        Assert.True(wall.ALIVE);
        wall.rb2D.position = new Vector2(0f, -3.6f);
        Offset(wall);
        Assert.False(wall.ALIVE);
    }

    [Fact]
    public void KnockedObstacleFallsFreeWithinLimits()
    {
        Engine.Reset();
        ObstacleObject original = Original();
        ObstacleObject o = Arm(original, false, 2f);
        Offset(o);
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(1.975f, o.rb2D.position.y, 4);
        Offset(o);
        // While it stays on its path the obstacle is moved by the scroll and its gravity is turned
        // off.
        Assert.True(o.ForcedMove);
        Assert.Equal(0f, o.rb2D.gravityScale);
        // Knocked sideways off its path, then, armed again, upwards.
        o.rb2D.position = new Vector2(0.3f, 1.95f);
        Offset(o);
        // Pushed 0.3 sideways off the path, it is released: ForcedMove ends and gravity 1 returns.
        Assert.False(o.ForcedMove);
        Assert.Equal(1f, o.rb2D.gravityScale);
        o.Copy(original, new Vector3(0f, 2f, 0f));
        o.rb2D.position = new Vector2(0f, 2.1f);
        Offset(o);
        Assert.False(o.ForcedMove);
        // After arming again, being pushed 0.1 above the path also releases it.
        Assert.Equal(1f, o.rb2D.gravityScale);
        o.rb2D.velocity = new Vector2(3f, 4f);
        o.rb2D.angularVelocity = 150f;
        Offset(o);
        // A velocity of (3, 4) has speed 5 and is left alone, as is an angular speed of 150.
        Assert.Equal(4f, o.rb2D.velocity.y, 4);
        Assert.Equal(150f, o.rb2D.angularVelocity);
        o.rb2D.velocity = new Vector2(30f, 40f);
        o.rb2D.angularVelocity = 500f;
        Offset(o);
        // (30, 40) has speed 50 and is scaled down to speed 10 in the same direction, giving (6,
        // 8); angular speed is held within ±200.
        Assert.Equal(6f, o.rb2D.velocity.x, 4);
        Assert.Equal(8f, o.rb2D.velocity.y, 4);
        Assert.Equal(200f, o.rb2D.angularVelocity);
        o.rb2D.angularVelocity = -500f;
        Offset(o);
        Assert.Equal(-200f, o.rb2D.angularVelocity);
    }

    [Fact]
    public void LockedObstacleFollowsTheScroll()
    {
        Engine.Reset();
        ObstacleObject original = Original();
        original.LockPosition = true;
        ObstacleObject o = Arm(original, false, 2f);
        o.rb2D.position = new Vector2(0.5f, 2f);
        o.rb2D.angularVelocity = -300f;
        Offset(o);
        // A locked obstacle's spin is held within ±50, so -300 becomes -50 and 300 becomes 50.
        Assert.Equal(-50f, o.rb2D.angularVelocity);
        Engine.Frame();
        Engine.Frame();
        // Over two frames the locked obstacle is pulled back to x 0 and moves down by one scroll
        // step, from 2 to 1.975.
        Assert.Equal(0f, o.rb2D.position.x, 4);
        Assert.Equal(1.975f, o.rb2D.position.y, 4);
        o.rb2D.angularVelocity = 300f;
        Offset(o);
        Assert.Equal(50f, o.rb2D.angularVelocity);
    }

    [Fact]
    public void ObstacleHidesPastTheBounds()
    {
        Engine.Reset();
        ObstacleObject original = Original();
        // Armed at y 9, above the top bound of 7, it still counts as alive after the first Offset.
        ObstacleObject o = Arm(original, false, 9f);
        Offset(o);
        Assert.True(o.ALIVE);
        // In bounds only while the level's height still counts, and only by its extends.
        o.rb2D.position = new Vector2(0f, 8f);
        o.LevelHeight = 1.2f;
        Offset(o);
        Assert.True(o.ALIVE);
        o.LevelHeight = 0f;
        Offset(o);
        // At y 8 it stays alive with a level height of 1.2, but once that is 0 it lies beyond 7 +
        // 0.5 and hides, which also stops its body being simulated.
        Assert.False(o.ALIVE);
        Assert.False(o.rb2D.simulated);
        o.Copy(original, new Vector3(0f, 9f, 0f));
        // Set alive again by hand to check the bottom edge: -3.4 is within -3 - 0.5, -3.6 is not.
        o.ALIVE = true;
        Offset(o);
        Assert.True(o.ALIVE);
        o.rb2D.position = new Vector2(0f, -3.4f);
        Offset(o);
        Assert.True(o.ALIVE);
        o.rb2D.position = new Vector2(0f, -3.6f);
        Offset(o);
        Assert.False(o.ALIVE);
    }

    [Fact]
    public void FloorTextPoolReusesAHiddenText()
    {
        Engine.Reset();
        Transform canvas = new GameObject("C").transform;
        FloorTextObject prefab = new GameObject("F").AddComponent<FloorTextObject>();
        prefab.trans = prefab.transform;
        prefab.trans.SetParent(canvas);
        prefab.rb2D = prefab.gameObject.AddComponent<Rigidbody2D>();
        prefab.txt = prefab.gameObject.AddComponent<Text>();
        FloorTextManager pool = new FloorTextManager(prefab);
        pool.Spawn("1", new Vector3(0f, -4.5f, 0f));
        // The canvas holds the prefab itself plus one new instance.
        Assert.Equal(2, canvas.childCount);
        FloorTextObject first = canvas.GetChild(1).GetComponent<FloorTextObject>();
        Assert.True(first.ALIVE);
        pool.Offset(new Vector2(0f, -0.025f));
        // One scroll step takes the text at y -4.5 out of view, so it hides.
        Assert.False(first.ALIVE);
        pool.Spawn("2", new Vector3(0f, 3f, 0f));
        // Spawning again reuses the hidden instance, with new text and position, instead of adding
        // a child.
        Assert.Equal(2, canvas.childCount);
        Assert.True(first.ALIVE);
        Assert.Equal("2", first.txt.text);
        Assert.Equal(3f, first.trans.position.y);
        pool.Spawn("3", new Vector3(0f, 4f, 0f));
        // With no hidden instance left, a third child is made, and the reused one keeps "2".
        Assert.Equal(3, canvas.childCount);
        Assert.Equal("3", canvas.GetChild(2).GetComponent<FloorTextObject>().txt.text);
        Assert.Equal("2", first.txt.text);
    }

    [Fact]
    public void TimerCountsDownInRealTime()
    {
        Engine.Reset();
        GameObject go = new GameObject("T", typeof(RectTransform));
        uiTimer timer = go.AddComponent<uiTimer>();
        timer.timerEdge = go.AddComponent<Image>();
        timer.timerText = go.AddComponent<Text>();
        timer.rectStart = (RectTransform)new GameObject("S", typeof(RectTransform)).transform;
        timer.rectEnd = (RectTransform)new GameObject("E", typeof(RectTransform)).transform;
        Game.doTimer = true;
        timer.StartTimer(2f);
        Assert.Equal("2", timer.timerText.text);
        Time.timeScale = 0.5f;
        // The timer runs on real time: at timeScale 0.5, half a real second uses 0.5 of 2 seconds,
        // leaving fill 0.75 and showing "1".
        Engine.Run(0.5f);
        Assert.Equal(0.75f, timer.timerEdge.fillAmount, 3);
        Assert.Equal("1", timer.timerText.text);
        Game.doTimer = false;
        // While Game.doTimer is false the timer stands still, so fill stays 0.75.
        Engine.Run(1f);
        Game.doTimer = true;
        Assert.Equal(0.75f, timer.timerEdge.fillAmount, 3);
        Assert.False(timer.IsFinish());
        // Two more seconds use up the remaining 1.5, so the timer ends at "0" with fill 0.
        Engine.Run(2f);
        Assert.True(timer.IsFinish());
        Assert.Equal("0", timer.timerText.text);
        Assert.Equal(0f, timer.timerEdge.fillAmount);
    }

    // The canvas is 300 high and 300 * 1080 / 1920 = 168.75 wide.
    [Theory]
    [InlineData(-20, -30, -200, 200, 148.75f, 270f)]
    [InlineData(20, 30, -200, 200, -148.75f, -270f)]
    [InlineData(0, 0, -200, 200, 5f, 7f)]
    [InlineData(20, 0, -100, 200, -100f, 7f)]
    [InlineData(-20, 0, -200, 100, 100f, 7f)]
    public void UIPosOffsetPinsToTheEdges(int x, int y, int left, int right, float px, float py)
    {
        Engine.Reset();
        GameObject go = new GameObject("U", typeof(RectTransform));
        RectTransform rect = (RectTransform)go.transform;
        // (5, 7) is where the element stays on any axis whose offset is 0.
        rect.anchoredPosition = new Vector2(5f, 7f);
        UIPosOffset offset = go.AddComponent<UIPosOffset>();
        offset.xOffset = x;
        offset.yOffset = y;
        offset.LeftLimit = left;
        offset.RightLimit = right;
        // One frame lets the component place the element once.
        Engine.Frame();
        // A non-zero offset pins to the far edge: x -20 gives 168.75 - 20 = 148.75 and y -30 gives
        // 300 - 30 = 270, positive offsets mirror this, and LeftLimit or RightLimit then clamp x,
        // turning -148.75 into -100 and 148.75 into 100.
        Assert.Equal(px, rect.anchoredPosition.x, 3);
        Assert.Equal(py, rect.anchoredPosition.y, 3);
    }
}
