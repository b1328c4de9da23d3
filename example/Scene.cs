/*
 * The game's scene, built in code as the Unity scene would hold it, since engine scenes are not
 * written here: Game with every object it reads, the obstacle prefabs, the HUD and the levels.
 * The editor tools lay out their levels in one edit-mode frame; then play begins.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public static Game Build()
    {
        // Reset comes first so the scene, the layers and the stored prefs all start empty,
        // whatever an earlier build left.
        Engine.Reset();
        // The list of built-in layers already holds eight slots, so Enemy gets layer 8 and Wall
        // layer 9, in this order.
        LayerMask.AddLayer("Enemy");
        LayerMask.AddLayer("Wall");
        // Reset left play mode on, so the build switches to edit mode, making the frame at the end
        // run only the edit-mode tools.
        Application.isEditor = true;
        Application.isPlaying = false;

        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        // With an orthographic size of 5 and a 1080×1920 screen, the view spans x −2.8125 to
        // 2.8125 and y −3 to 7. A touch at the screen centre (540, 960) maps to (0, 2).
        camera.transform.position = new Vector3(0f, 2f, -10f);

        Game game = new GameObject("Game").AddComponent<Game>();
        game.Colors = new Color[] { new Color(0.9f, 0.3f, 0.3f), new Color(0.3f, 0.8f, 0.4f), new Color(0.3f, 0.5f, 0.9f), new Color(0.9f, 0.8f, 0.2f), new Color(0.7f, 0.3f, 0.8f) };

        // One prefab is made per SHAPE value in enum order. Later lookups by (int)SHAPE find the
        // right prefab only while SHAPE's values run 0, 1, 2… without gaps.
        SHAPE[] shapes = (SHAPE[])Enum.GetValues(typeof(SHAPE));
        game.obstacleObjects = new ObstacleObject[shapes.Length];
        for (int i = 0; i < shapes.Length; i++)
        {
            game.obstacleObjects[i] = Obstacle(shapes[i]);
        }

        // No Body call here, so the explode body keeps Rigidbody2D's default type rather than
        // Kinematic like the others.
        game.explodeObject = Make("Explode", null).AddComponent<ExplodeObject>();
        game.explodeObject.rb2D = game.explodeObject.gameObject.AddComponent<Rigidbody2D>();
        game.explodeObject.trans = game.explodeObject.transform;
        game.explodeObject.spriteRenderer = game.explodeObject.gameObject.AddComponent<SpriteRenderer>();

        game.stageBackObject = Make("StageBack", null).AddComponent<StageBackObject>();
        game.stageBackObject.rb2D = Body(game.stageBackObject.gameObject, RigidbodyType2D.Kinematic);
        game.stageBackObject.trans = game.stageBackObject.transform;
        game.stageBackObject.spriteRenderer = game.stageBackObject.gameObject.AddComponent<SpriteRenderer>();

        game.spawnerObject = Make("Spawner", null).AddComponent<SpawnerObject>();
        game.spawnerObject.rb2D = Body(game.spawnerObject.gameObject, RigidbodyType2D.Kinematic);
        game.spawnerObject.trans = game.spawnerObject.transform;

        game.gradientObject = Make("Gradient", null).AddComponent<GradientObject>();
        game.gradientObject.rb2D = Body(game.gradientObject.gameObject, RigidbodyType2D.Kinematic);
        game.gradientObject.trans = game.gradientObject.transform;
        game.gradientObject.spriteRenderer = game.gradientObject.gameObject.AddComponent<SpriteRenderer>();

        game.cloudCircleObject = Make("Cloud", null).AddComponent<Cloud>();
        game.cloudCircleObject.rb2D = Body(game.cloudCircleObject.gameObject, RigidbodyType2D.Kinematic);
        game.cloudCircleObject.trans = game.cloudCircleObject.transform;
        // The hider and the puff are children of the cloud, so they move with it. The puff keeps a
        // link back to its owner so copies of it can reach the cloud.
        game.cloudCircleObject.hider = Make("Hider", game.cloudCircleObject.transform).AddComponent<SpriteRenderer>();
        game.cloudCircleObject.prefab = Make("Puff", game.cloudCircleObject.transform).AddComponent<CloudNode>();
        game.cloudCircleObject.prefab.sr = game.cloudCircleObject.prefab.gameObject.AddComponent<SpriteRenderer>();
        game.cloudCircleObject.prefab.t = game.cloudCircleObject.prefab.transform;
        game.cloudCircleObject.prefab.owner = game.cloudCircleObject;

        game.City = Body(Make("City", null), RigidbodyType2D.Kinematic);
        // CityBack is parented to City, so it follows City's kinematic body.
        game.CityBack = Make("CityBack", game.City.transform).AddComponent<SpriteRenderer>();
        game.Side1 = Make("Side1", null).AddComponent<SpriteRenderer>();
        game.Side2 = Make("Side2", null).AddComponent<SpriteRenderer>();

        game.CanvasWorld = Make("CanvasWorld", null);
        // FloorText gets a RectTransform from UI but sits under a plain world object, not under
        // CanvasMain, so Program's screen print never shows it.
        game.floorTextObject = UI("FloorText", game.CanvasWorld.transform).AddComponent<FloorTextObject>();
        game.floorTextObject.rb2D = Body(game.floorTextObject.gameObject, RigidbodyType2D.Kinematic);
        game.floorTextObject.trans = game.floorTextObject.transform;
        game.floorTextObject.txt = game.floorTextObject.gameObject.AddComponent<Text>();

        // The shield's collider and body sit on Shield, while the SimpleInput that steers that
        // body lives on its own object.
        game.Shield = Make("Shield", null);
        game.Shield.transform.position = new Vector3(0f, -2f, 0f);
        game.Shield.transform.localScale = new Vector3(0.45f, 0.45f, 1f);
        game.Shield.AddComponent<BoxCollider2D>();
        game.playerInput = Make("PlayerInput", null).AddComponent<SimpleInput>();
        game.playerInput.game = game;
        game.playerInput.body = Body(game.Shield, RigidbodyType2D.Kinematic);

        // The player gets its collider after its body; both stay on the Player object, scaled to
        // 0.6.
        game.MyPlayer = Make("Player", null).AddComponent<Player>();
        game.MyPlayer.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        game.MyPlayer.game = game;
        game.MyPlayer.rb2d = Body(game.MyPlayer.gameObject, RigidbodyType2D.Kinematic);
        game.MyPlayer.gameObject.AddComponent<BoxCollider2D>();

        game.DeathParticle = Make("DeathParticle", null).AddComponent<ParticleOwner>();
        game.DeathParticle.ps = game.DeathParticle.gameObject.AddComponent<ParticleSystem>();

        // The canvas reads game.Colors and the levels read game.obstacleObjects, so both must come
        // after those are set.
        BuildCanvas(game);
        BuildLevels(game);

        // In this edit-mode frame only [ExecuteInEditMode] components get Update, so the level
        // tools lay out their obstacles before play. Everything else, including the obstacles they
        // make, first Awakes and Starts on the host's first play frame.
        Engine.Frame();
        Application.isEditor = false;
        Application.isPlaying = true;
        return game;
    }

    static void BuildCanvas(Game game)
    {
        game.CanvasMain = UI("CanvasMain", null);
        Transform canvas = game.CanvasMain.transform;
        // The four groups hang under CanvasMain, so Program's recursive print reaches every label
        // in them.
        game.cgMenu = UI("Menu", canvas).AddComponent<CanvasGroup>();
        game.cgGame = UI("Hud", canvas).AddComponent<CanvasGroup>();
        game.cgDead = UI("Dead", canvas).AddComponent<CanvasGroup>();
        game.cgGameOver = UI("GameOver", canvas).AddComponent<CanvasGroup>();

        // The score label has no x offset, the level label 20; both sit 20 down.
        game.GameScoreText = Label("GameScoreText", game.cgGame.transform, 0, -20);
        game.GameLevelText = Label("GameLevelText", game.cgGame.transform, 20, -20);

        Transform menu = game.cgMenu.transform;
        game.gameHighScore = UI("HighScore", menu).AddComponent<GameHighScore>();
        game.gameHighScore.MenuAttemptsText = Label("MenuAttemptsText", menu, 0, 0);
        game.gameHighScore.MenuLevelText = Label("MenuLevelText", menu, 0, 0);

        HighscoreText best = UI("Best", menu).AddComponent<HighscoreText>();
        best.source = game.Colors[0];
        // Four texts and four icons, named BestText1…4 and BestIcon1…4, so texts[i] and icons[i]
        // pair up by index.
        best.texts = new Text[4];
        best.icons = new Image[4];
        for (int i = 0; i < best.texts.Length; i++)
        {
            best.texts[i] = Label("BestText" + (i + 1), best.transform, 0, 0);
            best.icons[i] = UI("BestIcon" + (i + 1), best.transform).AddComponent<Image>();
        }
        best.playButtonImage = UI("PlayButton", menu).AddComponent<Image>();
        best.rateButtonImage = UI("RateButton", menu).AddComponent<Image>();
        best.shareButtonImage = UI("ShareButton", menu).AddComponent<Image>();
        best.leaderboardButtonImage = UI("LeaderboardButton", menu).AddComponent<Image>();
        // The restart button lives under GameOver, not the menu, yet HighscoreText holds it with
        // the menu buttons.
        best.restartButtonImage = UI("RestartButton", game.cgGameOver.transform).AddComponent<Image>();
        game.gameHighScore.MenuHighscoreText = best;
        // One HighscoreText is reached both through GameHighScore and directly from Game.
        game.menuHighScoreText = best;

        game.gameOverTimer = UI("Timer", game.cgGameOver.transform).AddComponent<uiTimer>();
        game.gameOverTimer.timerEdge = game.gameOverTimer.gameObject.AddComponent<Image>();
        game.gameOverTimer.timerText = Label("TimerText", game.gameOverTimer.transform, 0, 0);
        // The casts hold because UI creates each object with a RectTransform.
        game.gameOverTimer.rectStart = (RectTransform)UI("TimerStart", game.gameOverTimer.transform).transform;
        game.gameOverTimer.rectEnd = (RectTransform)UI("TimerEnd", game.gameOverTimer.transform).transform;
    }

    static void BuildLevels(Game game)
    {
        ObstacleObject[] prefabs = game.obstacleObjects;

        // FirstLevel is 6 high with one circle of scale 0.6 at y 4. ReviveLevel is 3 high with no
        // obstacles.
        game.FirstLevel = MakeLevel("FirstLevel", 0, 6f);
        Template(prefabs[(int)SHAPE.CIRCLE], game.FirstLevel, 0f, 4f, 0.6f);
        game.ReviveLevel = MakeLevel("ReviveLevel", 0, 3f);

        Level ring = MakeLevel("Ring", 0, 4f);
        // Eight circles of scale 0.4 placed by an ArcMaker whose parent sits at y 2.
        Ring(ring, prefabs[(int)SHAPE.CIRCLE], 2f, 8, 45, 1.5f, 0.4f);

        // UIDs 0 to 5 are given by level; FirstLevel, ReviveLevel and Ring all share 0.
        Level wallRing = MakeLevel("WallRing", 1, 5f);
        // Ring returns the tool so the caller can set the two wall flags it does not take as
        // arguments.
        ArcMaker wallArc = Ring(wallRing, prefabs[(int)SHAPE.BOX], 2.5f, 6, 60, 2f, 0.8f);
        wallArc.faceOut = true;
        wallArc.IsWall = true;

        Level grid = MakeLevel("Grid", 2, 3.5f);
        // A 3×3 grid of scale-0.4 squares, 1.5 apart in columns and 1.2 in rows, with the obstacle
        // parent at y 0.5.
        WallMaker wall = Tool<WallMaker>(grid, 0.5f);
        wall.Original = prefabs[(int)SHAPE.SQUARE];
        wall.col = 3;
        wall.row = 3;
        wall.colSpread = 1.5f;
        wall.rowSpread = 1.2f;
        wall.scaleX = 0.4f;
        wall.scaleY = 0.4f;
        wall.shift = true;

        Level layers = MakeLevel("Layers", 3, 5f);
        // The layer tool's parent sits at y 5, the level's full height.
        LayerMaker layer = Tool<LayerMaker>(layers, 5f);
        layer.Original = prefabs[(int)SHAPE.MINUS];
        layer.Layers = 4;
        layer.layerHeight = 0.3f;
        layer.layerWidth = 1f;
        layer.layerSpread = 1.2f;

        Level spawner = MakeLevel("Spawner", 4, 3f);
        // The spawner level has one circle at (−2.5, 1.5). A trigger distance of 0 and a move
        // limit of 50 go with its spawn rate of 1.5.
        ObstacleObject stream = Template(prefabs[(int)SHAPE.CIRCLE], spawner, -2.5f, 1.5f, 0.4f);
        stream.SpawnRate = 1.5f;
        stream.InitialSpawn = true;
        stream.triggerDistanceY = 0f;
        stream.triggerVelocity = new Vector2(2f, 0f);
        stream.triggerMoveLimit = 50f;

        Level triggers = MakeLevel("Triggers", 5, 5f);
        // Two squares with opposite velocities (3 and −3) and the same move limit of 1.5. One is
        // keyed by a distance and the other by a position.
        ObstacleObject right = Template(prefabs[(int)SHAPE.SQUARE], triggers, -2f, 1f, 0.5f);
        right.triggerDistanceY = 2f;
        right.triggerVelocity = new Vector2(3f, 0f);
        right.triggerMoveLimit = 1.5f;
        ObstacleObject left = Template(prefabs[(int)SHAPE.SQUARE], triggers, 2f, 2.5f, 0.5f);
        left.triggerPositionY = 3f;
        left.triggerVelocity = new Vector2(-3f, 0f);
        left.triggerMoveLimit = 1.5f;
        Template(prefabs[(int)SHAPE.HEX], triggers, -1f, 4f, 0.5f).FreefallY = 2f;
        Template(prefabs[(int)SHAPE.STAR], triggers, 1f, 4f, 0.5f).LockPosition = true;
        // The gate already had InitObstacle from Template; InitWall is applied on top before its
        // triggers are set.
        ObstacleObject gate = Template(prefabs[(int)SHAPE.BOX], triggers, 0f, 2.5f, 0.5f);
        gate.InitWall();
        gate.triggerDistanceY = 1f;
        gate.triggerVelocity = new Vector2(2f, 0f);
        gate.triggerMoveLimit = 1f;

        LevelGroup group = Make("Levels", null).AddComponent<LevelGroup>();
        // levels, allLevels and sepLevels hold separate arrays. The two sep groups split the six
        // levels three and three with none shared. randomLevels is only sized to match, with every
        // slot null.
        group.levels = new Level[] { ring, wallRing, grid, layers, spawner, triggers };
        group.randomLevels = new Level[group.levels.Length];
        group.allLevels = new LevelGroup.LevelMOD();
        group.allLevels.levels = new Level[] { ring, wallRing, grid, layers, spawner, triggers };
        group.sepLevels = new LevelGroup.LevelMOD[] { new LevelGroup.LevelMOD(), new LevelGroup.LevelMOD() };
        group.sepLevels[0].levels = new Level[] { ring, grid, triggers };
        group.sepLevels[1].levels = new Level[] { wallRing, layers, spawner };
        game.levelGroup = group;
    }

    // An editor tool lays out a level's obstacles as the children of its ObstacleParent.
    static T Tool<T>(Level level, float y) where T : Component, new()
    {
        // The parent is moved before the tool is added, so the tool finds its y already set when
        // it lays out.
        level.ObstacleParent.localPosition = new Vector3(0f, y, 0f);
        return level.ObstacleParent.gameObject.AddComponent<T>();
    }

    static ArcMaker Ring(Level level, ObstacleObject original, float y, int amount, int spread, float fromCenter, float scale)
    {
        ArcMaker arc = Tool<ArcMaker>(level, y);
        arc.Original = original;
        arc.amount = amount;
        arc.spread = spread;
        arc.fromCenter = fromCenter;
        arc.scale = scale;
        return arc;
    }

    static ObstacleObject Obstacle(SHAPE shape)
    {
        ObstacleObject o = Make(shape.ToString(), null).AddComponent<ObstacleObject>();
        o.MY_SHAPE = shape;
        o.trans = o.transform;
        o.rb2D = o.gameObject.AddComponent<Rigidbody2D>();
        // Prefabs have gravity off and simulation off, so they never move on their own until a
        // copy changes these settings.
        o.rb2D.gravityScale = 0f;
        o.rb2D.simulated = false;
        o.spriteRenderer = o.gameObject.AddComponent<SpriteRenderer>();
        // MINUS and PLUS get a 1×0.3 capsule; every other shape gets a box.
        if (shape == SHAPE.MINUS || shape == SHAPE.PLUS)
        {
            o.cc2D = o.gameObject.AddComponent<CapsuleCollider2D>();
            o.cc2D.size = new Vector2(1f, 0.3f);
        }
        else
        {
            o.bc2D = o.gameObject.AddComponent<BoxCollider2D>();
        }
        if (shape == SHAPE.PLUS)
        {
            // PLUS adds a child bar with a 0.3×1 capsule crossing the first, giving a plus-shaped
            // pair of colliders.
            GameObject bar = Make("Bar", o.transform);
            o.cccSpriteRenderer = bar.AddComponent<SpriteRenderer>();
            o.ccc2D = bar.AddComponent<CapsuleCollider2D>();
            o.ccc2D.size = new Vector2(0.3f, 1f);
        }
        return o;
    }

    static ObstacleObject Template(ObstacleObject prefab, Level level, float x, float y, float scale)
    {
        // The clone is parented before it is placed, so x, y and scale are local to the level's
        // obstacle parent.
        ObstacleObject o = UnityEngine.Object.Instantiate(prefab);
        o.trans.SetParent(level.ObstacleParent);
        o.trans.localPosition = new Vector3(x, y, 0f);
        o.trans.localScale = new Vector3(scale, scale, 1f);
        // InitObstacle runs last, after position and scale are set.
        o.InitObstacle();
        return o;
    }

    static Level MakeLevel(string name, int uid, float height)
    {
        Level level = Make(name, null).AddComponent<Level>();
        level.UID = uid;
        level.LevelSize = Make("LevelSize", level.transform).transform;
        // Every level is 10 wide; only its height varies with the argument.
        level.LevelSize.localScale = new Vector3(10f, height, 1f);
        level.ObstacleParent = Make("Obstacles", level.transform).transform;
        level.background = Make("Background", level.transform).AddComponent<SpriteRenderer>();
        // The background carries DisableOnAwake.
        level.background.gameObject.AddComponent<DisableOnAwake>();
        return level;
    }

    static Text Label(string name, Transform parent, int xOffset, int yOffset)
    {
        Text text = UI(name, parent).AddComponent<Text>();
        UIPosOffset offset = text.gameObject.AddComponent<UIPosOffset>();
        offset.xOffset = xOffset;
        offset.yOffset = yOffset;
        return text;
    }

    static Rigidbody2D Body(GameObject go, RigidbodyType2D type)
    {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.bodyType = type;
        return body;
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the scene root.
        go.transform.SetParent(parent);
        return go;
    }

    static GameObject UI(string name, Transform parent)
    {
        // UI objects are created with a RectTransform as their transform, unlike Make.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        return go;
    }
}
