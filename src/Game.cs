/*
 * Runs a vertically scrolling level game. Awake builds the object pools and the level and color
 * order. While the state is GAME, DEATH or GAME_OVER, FixedUpdate shifts every pool, the city body
 * and the level bookkeeping down by 0.025 units per physics step. SpawnLevels stacks new levels at
 * the spawn cursor SpawnY until it reaches 7; AddLevel places each level with its gradient band,
 * floor number and obstacles, then records a countdown whose expiry raises level and score. Update
 * drives the MENU → GAME → DEATH → GAME_OVER flow, and Reset rebuilds the stage, either fresh or
 * replaying the unpassed levels on revive.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Game : MonoBehaviour
{
    #region [GAME]

    public Level ReviveLevel;
    public Level FirstLevel;
    Level[] Levels;

    public Color[] Colors;

    /// <summary>
    /// Filled in Awake from the layer names; they stay -1 until then.
    /// </summary>
    public static int LAYER_ENEMY = -1;
    public static int LAYER_WALL = -1;


    /// <summary>
    /// Counts down through the shuffled Colors array; dropping below zero triggers a reshuffle in
    /// GetNextColor.
    /// </summary>
    int GetRandomColorID;
    /// <summary>
    /// Incremented before use, so starting at -1 makes the first GetNextLevel read index 0.
    /// </summary>
    int GetRandomLevelID = -1;

    /// <summary>
    /// World y of the top of the last placed level. The scroll lowers it by 0.025 each step, and
    /// AddLevel raises it by each level's height.
    /// </summary>
    float SpawnY;
    /// <summary>
    /// Fractional score accumulator. Each GAME step adds 0.05 (twice the 0.025 scroll), so one
    /// point is awarded every 20 physics steps.
    /// </summary>
    float AddScoreDelay;

    /// <summary>
    /// Running level number; AddLevel increments it before use, shows it as floor text and stores
    /// it as spawnID.
    /// </summary>
    int SpawnLevelID;

    /// <summary>
    /// Shift per physics step, reassigned in FixedUpdate; GlobalDeltaMOD is that shift divided by
    /// fixedDeltaTime, i.e. a velocity.
    /// </summary>
    public static Vector2 GlobalDelta = new Vector3(0, -0.025f);
    public static Vector2 GlobalDeltaMOD = new Vector3(0, -0.025f);

    /// <summary>
    /// Update refits the x limits to the camera width each frame, while the y limits stay fixed;
    /// gradient bands hide once they fall below MinBound.y minus their height.
    /// </summary>
    public static Vector3 MinBound = new Vector3(-5f, -3f, 0f);
    public static Vector3 MaxBound = new Vector3(+5f, 7f, 0f);

    public static Game Instance;

    /// <summary>
    /// Record of a placed non-tutorial level. life is the distance left before it counts as passed,
    /// and color and spawnID let a revive replay it with the same look and number.
    /// </summary>
    public class LevelSpawn
    {
        public Level level;
        public float life;
        public Color color;

        public int spawnID;
    }

    public GameObject Shield;
    public ParticleOwner DeathParticle;
    public Player MyPlayer;
    public SimpleInput playerInput;
    Vector3 OriginalShieldPosition;

    public enum GameState
    {
        MENU,
        GAME,
        DEATH,
        GAME_OVER
    }

    public GameState CurrentState;

    public uiTimer gameOverTimer;
    /// <summary>
    /// deathTimer counts real seconds in DEATH, and adoncedeath limits the ad to one showing per
    /// death.
    /// </summary>
    float deathTimer;
    bool adoncedeath;
    public static bool doTimer = true;

    public CanvasGroup cgMenu;
    public CanvasGroup cgGame;
    public CanvasGroup cgDead;
    public CanvasGroup cgGameOver;

    #endregion

    #region[SINGLE]

    /// <summary>
    /// One pool per obstacle shape; Spawn chooses a pool by (int)MY_SHAPE, so the prefab at index i
    /// must be the one whose shape is i.
    /// </summary>
    ObstacleManager[] obstacleManagers;

    public ObstacleObject[] obstacleObjects;

    ObstacleManager[] wallManagers;
    ObstacleObject[] wallObjects;

    ExplodeManager explodeManager;
    public ExplodeObject explodeObject;

    StageBackManager stageBackManager;
    public StageBackObject stageBackObject;

    SpawnerManager spawnerManager;
    public SpawnerObject spawnerObject;

    GradientManager gradientManager;
    public GradientObject gradientObject;

    FloorTextManager floorTextManager;
    public FloorTextObject floorTextObject;

    CloudManager cloudCircleManager;
    public Cloud cloudCircleObject;

    #endregion

    #region[STATIC]

    public GameObject CanvasWorld;
    public GameObject CanvasMain;

    public Rigidbody2D City;
    public SpriteRenderer CityBack;
    public SpriteRenderer Side1;
    public SpriteRenderer Side2;

    public Text GameLevelText;
    public Text GameScoreText;

    Color CurrentColor;

    void Awake()
    {
        Application.targetFrameRate = 60;

        if (Application.isEditor)
        {
            Cursor.visible = false;
        }

        Instance = this;

        gameHighScore.Load();

        // Two black side panels sit at x ±9 on z 10, behind the play area.
        Side1.transform.localPosition = new Vector3(-9f, 0f, 10f);
        Side1.transform.localScale = new Vector3(10.05f, 20f, 1f);
        Side2.transform.localPosition = new Vector3(9f, 0f, 10f);
        Side2.transform.localScale = new Vector3(10.05f, 20f, 1f);

        Side1.color = Color.black;
        Side2.color = Color.black;

        DeathParticle.gameObject.SetActive(true);
        CanvasMain.gameObject.SetActive(true);
        CanvasWorld.gameObject.SetActive(true);
        City.gameObject.SetActive(true);
        

        //INIT
        cloudCircleManager = new CloudManager(cloudCircleObject);
        floorTextManager = new FloorTextManager(floorTextObject);


        explodeManager = new ExplodeManager(explodeObject);
        stageBackManager = new StageBackManager(stageBackObject);
        spawnerManager = new SpawnerManager(spawnerObject);
        gradientManager = new GradientManager(gradientObject);

        obstacleManagers = new ObstacleManager[obstacleObjects.Length];
        for (int i = 0; i < obstacleObjects.Length; i++)
        {
            obstacleManagers[i] = new ObstacleManager(obstacleObjects[i]); 
        }

        wallObjects = new ObstacleObject[obstacleObjects.Length];
        wallManagers = new ObstacleManager[obstacleObjects.Length];
        for (int i = 0; i < obstacleObjects.Length; i++)
        {
            // Each wall template is a separate clone of the obstacle prefab, parked at y -10 and
            // turned into a wall by InitWall before its pool is made.
            wallObjects[i] = Instantiate(obstacleObjects[i]);
            wallObjects[i].trans.position = new Vector3(0, -10, 0);

            wallObjects[i].InitWall();

            wallManagers[i] = new ObstacleManager(wallObjects[i]);

        }

        LAYER_ENEMY = LayerMask.NameToLayer("Enemy");
        LAYER_WALL = LayerMask.NameToLayer("Wall");

        OriginalShieldPosition = Shield.transform.position;

        // A UID of -1 gives these two levels no padding in AddLevel and keeps them out of
        // levelSpawns, so they never award a level pass.
        ReviveLevel.UID = FirstLevel.UID = -1;
        ReviveLevel.Init();
        FirstLevel.Init();

        for (int i = 0; i < levelGroup.levels.Length; i++)
        {
            Level lv = levelGroup.levels[i];
            // Only levels that are active in the scene are marked USED and initialised.
            lv.USED = lv.gameObject.activeSelf;
            if (lv.USED)
            {
                lv.Init();
            }
        }

        levelGroup.CleanUP();

        // A stored best level above 20 selects RandomizeEverything instead of RandomizeStart for
        // the initial order.
        if (gameHighScore.level > 20)
        {
            Levels = levelGroup.RandomizeEverything(-1);
        }
        else
        {
            Levels = levelGroup.RandomizeStart(-1);
        }

        Util.maxLevel = Levels.Length;

        // Both getters return the previously queued value and queue a new one, so these calls only
        // prime queuedColor and queuedLevel.
        GetNextColor();
        GetNextLevel();

        Reset(false);

        SetState(GameState.MENU);

        simpleAds = new SimpleAds();

        LB.Init();
    }

    void Start()
    {
        TalroDor.SharingSystem.VSSHARE.OnScreenshotTaken += Share;
    }

    void SetCG(CanvasGroup cg, bool flag)
    {
       cg.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Applies the entry effects of a state; callers switch the state only on real transitions.
    /// </summary>
    void SetState(GameState gameState)
    {
        CurrentState = gameState;

        if (CurrentState == GameState.MENU)
        {
            Time.timeScale = 1f;
            Shield.SetActive(false);
            MyPlayer.gameObject.SetActive(true);

            gameHighScore.UpdateMenuHud();
        }

        if (CurrentState == GameState.GAME)
        {
            Time.timeScale = 1f;
            Shield.transform.position = OriginalShieldPosition;
            playerInput.TargetPosition = OriginalShieldPosition;
            Shield.SetActive(true);

            MyPlayer.gameObject.SetActive(true);
        }

        if (CurrentState == GameState.DEATH)
        {
            // Slow motion at 0.4 while dying. deathTimer uses unscaled time, so GAME_OVER follows
            // after 2.5 real seconds, with the ad at the 2-second mark.
            Time.timeScale = 0.4f;

            // The attempt count goes up by one, and the best level and score are kept by Max
            // before saving and submitting to the leaderboard.
            gameHighScore.UpdateAttempt(gameHighScore.attempt + 1);
            gameHighScore.UpdateLevel(CurrentLevel);
            gameHighScore.UpdateScore(CurrentScore);

            gameHighScore.Save();
            LB.SubmitScore(gameHighScore.score);
            LB.SubmitAttempts(gameHighScore.attempt);
            LB.SubmitLevel(gameHighScore.level);

            MyPlayer.gameObject.SetActive(false);

            deathTimer = 2.5f;

            adoncedeath = true;

            explodeManager.SpawnGroup(MyPlayer.gameObject.transform.position);
        }

        if (CurrentState == GameState.GAME_OVER)
        {
            Shield.SetActive(false);
            // GAME_OVER waits 10 seconds for a revive; when the timer finishes, Update returns to
            // the menu.
            gameOverTimer.StartTimer(10f);
        }
    }

    void OnApplicationFocus(bool resume)
    {
        doTimer = resume;
    }

    /// <summary>
    /// Starting at -1 makes the first SetScore(0) differ, so the label is written; SetLevel uses
    /// the same trick.
    /// </summary>
    int CurrentScore = -1;

    void SetScore(int newScore)
    {
        if (CurrentScore != newScore)
        {
            GameScoreText.text = Util.GetNumberString(newScore);
        }
        CurrentScore = newScore;
    }

    int CurrentLevel = -1;

    void SetLevel(int newLevel)
    {
        if (CurrentLevel != newLevel)
        {
            GameLevelText.text = Util.GetNumberString_LEVEL(newLevel);
        }
        CurrentLevel = newLevel;
    }

    #endregion

    #region [ TUTORIAL ]

    float TutorialRemaining;

    #endregion

    public GameHighScore gameHighScore;
    public HighscoreText menuHighScoreText;

    public LevelGroup levelGroup;

    public SimpleAds simpleAds;

    void Update()
    {
        Application.targetFrameRate = 60;

        //FIT SCREEN

        float cam_w = (float)Screen.width / (float)Screen.height * Camera.main.orthographicSize;

        MinBound.x = -cam_w;
        MaxBound.x = +cam_w;

        SpawnLevels();

        // Exactly one panel, the one matching the current state, is active after these four calls.
        SetCG(cgMenu, CurrentState == GameState.MENU);
        SetCG(cgGame, CurrentState == GameState.GAME);
        SetCG(cgDead, CurrentState == GameState.DEATH);
        SetCG(cgGameOver, CurrentState == GameState.GAME_OVER);

        if (CurrentState == GameState.MENU)
        {
            menuHighScoreText.UpdateColor();

            if (Input.GetKeyDown(KeyCode.Space))
            {
                MenuPlayPressed();
            }
        }

        if (CurrentState == GameState.GAME)
        {

        }

        if (CurrentState == GameState.DEATH)
        {
            deathTimer -= Time.unscaledDeltaTime;

            // Fires once, at 0.5 seconds left, because adoncedeath is cleared after the first
            // showing.
            if (deathTimer <= 0.5f && adoncedeath)
            {
                simpleAds.Show();
                adoncedeath = false;
            }

            if (deathTimer <= 0f)
            {
                SetState(GameState.GAME_OVER);
            }
        }

        if (CurrentState == GameState.GAME_OVER)
        {
            menuHighScoreText.UpdateColor();

            if (gameOverTimer.IsFinish())
            {
                DeathQuitPressed(false);
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                DeathRevivePressed();
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                DeathQuitPressed(false);
            }
        }
    }

    void FixedUpdate()
    {
        // The world keeps scrolling during DEATH and GAME_OVER, but score and tutorial progress
        // advance only in GAME.
        if (CurrentState == GameState.GAME || CurrentState == GameState.DEATH || CurrentState == GameState.GAME_OVER)
        {
            GlobalDelta = new Vector2(0f, -0.025f);
            GlobalDeltaMOD = GlobalDelta / Time.fixedDeltaTime;

            SpawnY += GlobalDelta.y;

            if (CurrentState == GameState.GAME)
            {
                if (TutorialRemaining > 0)
                {
                    // TutorialRemaining starts at the first level's height and counts down. When
                    // it crosses zero, it grants the same +100 and +1 level as a normal pass,
                    // since the tutorial level is never in levelSpawns.
                    TutorialRemaining += GlobalDelta.y;
                    if (TutorialRemaining <= 0)
                    {
                        SetScore(CurrentScore + 100);
                        SetLevel(CurrentLevel + 1);
                    }
                }

                AddScoreDelay -= GlobalDelta.y * 2f;
                // The loop pays out every whole point collected, then keeps the remainder.
                while (AddScoreDelay >= 1f)
                {
                    AddScoreDelay -= 1f;
                    SetScore(CurrentScore + 1);
                }
            }

            cloudCircleManager.Offset(GlobalDelta);
            floorTextManager.Offset(GlobalDelta);

            stageBackManager.Offset(GlobalDelta);

            spawnerManager.Offset(GlobalDelta);
            gradientManager.Offset(GlobalDelta);

            explodeManager.Offset(GlobalDelta);

            for (int i = 0; i < obstacleManagers.Length; i++)
            {
                obstacleManagers[i].Offset(GlobalDelta, GlobalDeltaMOD);
            }

            for (int i = 0; i < wallManagers.Length; i++)
            {
                wallManagers[i].Offset(GlobalDelta, GlobalDeltaMOD);
            }

            // The city scrolls down until its y reaches -10, then stays there.
            if (City.position.y > -10)
            {
                City.MovePosition(City.position + GlobalDelta);
            }

            OffsetLevelSpawn(GlobalDelta);
        }
    }

    /// <summary>
    /// A revive after the tutorial replays the levels that were still ahead; any other call,
    /// including a revive during the tutorial, starts from the first level. Every pool is hidden
    /// first, and SpawnY goes back to 0.
    /// </summary>
    void Reset(bool revive)
    {
        Camera.main.transform.position = new Vector3(0f, 2f, -10f);
        SpawnY = 0;
        AddScoreDelay = 0;

        cloudCircleManager.Reset();
        floorTextManager.Reset();

        stageBackManager.Reset();
        spawnerManager.Reset();
        gradientManager.Reset();

        explodeManager.Reset();

        for (int i = 0; i < obstacleManagers.Length; i++)
        {
            obstacleManagers[i].Reset();
        }

        for (int i = 0; i < wallManagers.Length; i++)
        {
            wallManagers[i].Reset();
        }

        if (revive && TutorialRemaining <= 0)
        {
            TutorialRemaining = -1;

            // The two AddLevel calls below each add 1. The revive level therefore gets spawnID-1
            // and the first replayed level keeps its old spawnID and floor number. This branch
            // reads levelSpawns[0] and reviveLevelSpawns[0], so it relies on at least one unpassed
            // level being recorded.
            SpawnLevelID = levelSpawns[0].spawnID - 2;

            List<LevelSpawn> list = new List<LevelSpawn>();
            Util<LevelSpawn>.AddClearList(levelSpawns, list);
            Util<LevelSpawn>.AddClearList(reviveLevelSpawns, list);

            reviveLevelSpawns = list;

            // Each band's top color is the next level's color, so the revive band blends into the
            // first replayed level.
            Color reviveSecondColor = reviveLevelSpawns.Count > 0 ? reviveLevelSpawns[0].color : queuedColor;

            AddLevel(ReviveLevel, 0f, Color.white, reviveSecondColor, true);

            Color nextColor;

            if (reviveLevelSpawns.Count > 1)
            {
                nextColor = reviveLevelSpawns[1].color;
            }
            else
            {
                nextColor = queuedColor;
            }

            // 2 extra units of space separate the revive level from the replayed one.
            AddLevel(reviveLevelSpawns[0].level, 2f, reviveLevelSpawns[0].color, nextColor, false);

            reviveLevelSpawns.RemoveAt(0);

            SpawnLevels();

            // Placing the city at -10 fails the > -10 test in FixedUpdate, so it stays out of
            // view.
            City.position = new Vector2(0f, -10f);
        }
        else
        {
            reviveLevelSpawns.Clear();

            // The tutorial countdown equals the first level's height; with UID -1 the level gets
            // no padding.
            TutorialRemaining = FirstLevel.LevelSize.localScale.y;

            SpawnLevelID = -1;

            AddLevel(FirstLevel, 0f, GetNextColor(), queuedColor, true);

            levelSpawns.Clear();

            SpawnLevels();

            City.position = new Vector2(0f, -3f);

            // Only a true restart zeroes the score; a revive during the tutorial keeps it but
            // resets the level to 0.
            if (!revive) SetScore(0);
            SetLevel(0);
        }
    }

    public void Spawn(ObstacleObject obj, Vector3 position, float size)
    {
        if (obj.IsWall)
        {
            wallManagers[(int)obj.MY_SHAPE].Spawn(obj, position, size);
        }
        else
        {
            obstacleManagers[(int)obj.MY_SHAPE].Spawn(obj, position, size);
        }
    }

    void AddLevel(Level lev, float extraSpace, Color curColor, Color nextColor, bool first)
    {
        // Regular levels get 1 unit below and 2 above. For example, a height-4 level at SpawnY 0
        // sits at y 1 in a band of 7.001 centred at 3.5005, and SpawnY becomes 7.
        float base_size = lev.UID >= 0 ? 1f : 0f;
        float main_size = lev.UID >= 0 ? 2f : 0f;

        lev.transform.position = new Vector3(0f, SpawnY + base_size + extraSpace, 0f);

        SpawnLevelID += 1;

        // The floor number goes in the half unit above the previous level's top.
        if (!first) floorTextManager.Spawn(Util.GetNumberString(SpawnLevelID), new Vector3(0f, SpawnY + 0.5f + extraSpace));


        // The extra 0.001 makes each band reach slightly past the next level's start, so
        // consecutive bands overlap.
        Vector3 size = lev.LevelSize.localScale + new Vector3(0f, 0.001f + extraSpace + base_size + main_size, 0f);

        gradientManager.Spawn(size, new Vector3(0f, SpawnY + size.y * 0.5f), curColor, nextColor);

        if (lev.Obstacles != null)
        {
            for (int i = 0; i < lev.Obstacles.Length; i++)
            {
                ObstacleObject obj = lev.Obstacles[i];
                // Obstacles with a positive SpawnRate go to the spawner pool; the others are
                // placed at once. Both use positions read after the level was moved.
                if (obj.SpawnRate > 0)
                {
                    spawnerManager.Spawn(obj, obj.trans.position, size.y);
                }
                else
                {
                    Spawn(obj, obj.trans.position, size.y);
                }
            }
        }


        if (first)
        {
            Camera.main.backgroundColor = curColor;
        }

        // The city backdrop takes the color of level number 0.
        if (SpawnLevelID == 0)
        {
            CityBack.color = curColor;
        }

        SpawnY += lev.LevelSize.localScale.y + extraSpace + base_size + main_size;

        // Recording life as the new SpawnY makes the countdown reach zero exactly when this
        // level's top scrolls past y 0.
        AddToLevelSpawn(SpawnLevelID, lev, SpawnY, curColor);
    }

    void SpawnLevels()
    {
        // Fills up to y 7, the top bound, and takes queued replay levels before fresh ones.
        while (SpawnY < 7f)
        {
            if (reviveLevelSpawns.Count > 0)
            {
                Color nextColor;
                if (reviveLevelSpawns.Count > 1)
                {
                    nextColor = reviveLevelSpawns[1].color;
                }
                else
                {
                    nextColor = queuedColor;
                }

                AddLevel(reviveLevelSpawns[0].level, 0f, reviveLevelSpawns[0].color, nextColor, false);

                reviveLevelSpawns.RemoveAt(0);
            }
            else
            {
                AddLevel(GetNextLevel(), 0f, GetNextColor(), queuedColor, false);
            }
        }
    }

    public void MenuRatePressed()
    {
        Application.OpenURL("http://store.example/rate");
    }

    public void MenuSharePressed()
    {
        TalroDor.SharingSystem.VSSHARE.DOTakeScreenShot();
    }

    void Share(Texture2D t)
    {
        TalroDor.SharingSystem.VSSHARE.self.OnClickedNativeSharing();
    }

    public void MenuPlayPressed()
    {
        SetState(GameState.GAME);
    }

    public void DeathRevivePressed()
    {
        Reset(true);
        SetState(GameState.GAME);
    }

    public void DeathQuitPressed(bool forceAd)
    {
        Reset(false);
        SetState(GameState.MENU);
    }

    public void MenuLeaderBoardPressed()
    {
        LB.ShowLeaderboard();
    }


    #region [HELPER]

    public void OnPlayerHit()
    {
        if (CurrentState == GameState.GAME)
        {
            SetState(GameState.DEATH);
        }
    }

    Color queuedColor;

    Color GetNextColor()
    {
        // When the index passes 0, the array is reshuffled. The do/while retries until the first
        // color of the new cycle (the last index) differs from Colors[0], the last color used. For
        // example, with three colors the index runs 2, 1, 0 and then reshuffles.
        if (--GetRandomColorID < 0)
        {
            int clrLength = Colors.Length;
            GetRandomColorID = clrLength - 1;

            Color lastColor = Colors[0];

            do
            {
                for (int i = 0; i < clrLength; i++)
                {
                    int ra = UnityEngine.Random.Range(i, clrLength);

                    Color tmp = Colors[i];
                    Colors[i] = Colors[ra];
                    Colors[ra] = tmp;
                }
            } while (Colors[GetRandomColorID] == lastColor);

        }

        // The caller gets the color queued previously, and queuedColor becomes the one after it;
        // this lets callers pass queuedColor as the next band's top.
        Color p = queuedColor;
        queuedColor = Colors[GetRandomColorID];
        return p;
    }

    Level queuedLevel;

    Level GetNextLevel()
    {
        // With a single level, that level is always both returned and queued.
        if (Levels.Length == 1)
        {
            return queuedLevel = Levels[0];
        }

        if (++GetRandomLevelID >= Levels.Length)
        {
            // On wrap-around, the order is rebuilt, passing the UID of the currently queued level.
            int lastUID = queuedLevel != null ? queuedLevel.UID : -1;
            Levels = levelGroup.RandomizeEverything(lastUID);

            GetRandomLevelID = 0;
        }

        // Returns the previously queued level and queues the next one, the same look-ahead as
        // GetNextColor.
        Level p = queuedLevel;
        queuedLevel = Levels[GetRandomLevelID];

        return p;
    }


    List<LevelSpawn> levelSpawns = new List<LevelSpawn>();
    List<LevelSpawn> reviveLevelSpawns = new List<LevelSpawn>();

    void OffsetLevelSpawn(Vector3 amt)
    {
        // Countdowns run only in GAME, so levels on screen at death are still pending when revive
        // reads levelSpawns.
        if (CurrentState == GameState.GAME)
        {
            for (int i = 0; i < levelSpawns.Count; i++)
            {
                LevelSpawn spawn = levelSpawns[i];
                if ((spawn.life += amt.y) <= 0)
                {
                    // Decrementing i after RemoveAt keeps the loop from skipping the entry that
                    // slid into this slot.
                    levelSpawns.RemoveAt(i--);

                    SetLevel(CurrentLevel + 1);
                    SetScore(CurrentScore + 100);
                }
            }
        }
    }

    void AddToLevelSpawn(int spawnID, Level level, float life, Color color)
    {
        if (level.UID >= 0)//IF NOT TUTORIAL
        {
            LevelSpawn spawn = new LevelSpawn();
            spawn.spawnID = spawnID;
            spawn.color = color;
            spawn.life = life;
            spawn.level = level;

            levelSpawns.Add(spawn);
        }
    }
    #endregion
}
