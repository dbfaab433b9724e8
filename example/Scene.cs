// The game's scene, built in code as the engine's scene file would hold it: every script of src/ on its
// object with its public fields wired, tween and animation events joined, prefabs under an inactive
// holder. Art is blank placeholders (named materials, empty sprites).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Keeps the built hierarchy under root, plus three objects Look reads directly: the cube, the
/// ground renderer and the multiplier box sprite. Everything else is reached by walking the
/// hierarchy or finding objects by type.
/// </summary>
public class Scene
{
	/// <summary>
	/// Half the tunnel's width and height. The ground lies at y=-200, the ceiling at y=+200 and the
	/// walls at x=±200. G, C, L, R, the cube's start, LevelManager's constraints and Where's plane
	/// test all derive from it, so changing it moves every plane and every placed piece together.
	/// </summary>
	const float Half = 200;
	/// <summary>
	/// Marks the chosen entry of a MenuNavigation menu. Menu stores it as highlightColor and Option
	/// paints the first entry with it. Highlighted prints "&gt; " only when a label's colour equals
	/// it exactly.
	/// </summary>
	static readonly Color Highlight = new Color(1, 0.8f, 0);
	/// <summary>
	/// The cube is the player object. Look reports its position and leaves it out of the list of
	/// colliders ahead.
	/// </summary>
	public GameObject root, cube;
	/// <summary>
	/// Renderer of the tunnel's first child, "Ground", whose material name Look prints.
	/// </summary>
	Renderer ground;
	/// <summary>
	/// The sprite handed to the DifficultyColorSwapper; Look prints its current colour.
	/// </summary>
	UI2DSprite box;

	/// <summary>Builds the scene asleep, then wakes it whole, so everything is wired before Awake and OnEnable.</summary>
	public Scene(bool steam = false, bool demo = false, bool touch = false, bool tilt = false, string prefs = "playerprefs.txt")
	{
		// Opened before anything is built, so the file is in place before root is activated and
		// any Awake or OnEnable runs.
		PlayerPrefs.Open(prefs);
		// Both pools are registered under fixed keys before the scene wakes. These key strings
		// must match wherever the pools are looked up.
		PoolManager.Pools["EffectsPool"] = new SpawnPool();
		PoolManager.Pools["BlockPatternPool"] = new SpawnPool();
		root = new GameObject("Scene");
		// Every object below is created under this inactive root, so added components stay dormant
		// until root.SetActive(true) at the end of the constructor.
		root.SetActive(false);
		Transform prefabs = Make("Prefabs", root.transform);
		// The holder stays inactive even after root wakes, so the effects and patterns under it
		// stay dormant templates.
		prefabs.gameObject.SetActive(false);

		// The cube and the world
		cube = Make("Cube", root.transform).gameObject;
		// Puts the cube on the ground plane, the same height G gives ground pieces.
		cube.transform.localPosition = new Vector3(0, -Half, 0);
		// The same scale Piece gives blocks and pickups.
		cube.transform.localScale = new Vector3(100, 100, 100);
		var movement = cube.AddComponent<PlayerMovementModel>();
		var controller = cube.AddComponent<PlayerController>();
		controller.pm = movement;
		// Touch and tilt come straight from Program's --touch and --tilt flags.
		controller.mobileTouch = touch;
		controller.accelerometerEnabled = tilt;
		var interaction = cube.AddComponent<PlayerBlockInteractionModel>();
		interaction.pickUpEffect = Effect("PickUpEffect", prefabs, true);
		interaction.heatWaveEffect = Effect("HeatWave", prefabs, false);
		var blockCollider = cube.AddComponent<PlayerBlockCollider>();
		blockCollider.playerBlockInteractionModel = interaction;
		// This collider also makes the cube a BoxCollider that FindObjectsOfType returns, which is
		// why Look filters the cube out by its game object.
		blockCollider.boxCollider = cube.AddComponent<BoxCollider>();
		// The cube's renderer starts with material "CubeLevel0"; its material name is the "cube"
		// value in Look's colours line.
		Swapper(cube, "CubeLevel", true);
		var meshes = cube.AddComponent<PlayerMeshSwapper>();
		meshes.normalMesh = Make("NormalMesh", cube.transform).gameObject;
		meshes.ultraMesh = Make("UltraMesh", cube.transform).gameObject;
		// Only the normal mesh starts active; the ultra mesh is wired but hidden.
		meshes.ultraMesh.SetActive(false);

		Transform cameraObject = Make("Main Camera", root.transform);
		var camera = cameraObject.gameObject.AddComponent<Camera>();
		// Matches the "FOV: 45" text the settings FOV button starts with.
		camera.fieldOfView = 45;
		cameraObject.gameObject.AddComponent<FOVManager>()._camera = camera;
		cameraObject.gameObject.AddComponent<FishEyeController>().fishEyeMaterial = new Material("FishEye");
		Transform lights = Make("Lights", root.transform);
		var lightSwitcher = lights.gameObject.AddComponent<DynamicLightModeSwitcher>();
		lightSwitcher.topLight = Make("TopLight", lights).gameObject.AddComponent<Light>();
		lightSwitcher.bottomLight = Make("BottomLight", lights).gameObject.AddComponent<Light>();
		lightSwitcher.leftLight = Make("LeftLight", lights).gameObject.AddComponent<Light>();
		lightSwitcher.rightLight = Make("RightLight", lights).gameObject.AddComponent<Light>();
		Transform tunnel = Make("Tunnel", root.transform);
		// Ground, Ceiling, LeftWall and RightWall are created in this order. Each gets a renderer
		// and a MaterialSwapper named after it, for example "GroundLevel0" to "GroundLevel26".
		tunnel.gameObject.AddComponent<PlaneDissolver>().planes = new[] { "Ground", "Ceiling", "LeftWall", "RightWall" }
			.Select(plane => Swapper(Make(plane, tunnel).gameObject, plane + "Level", false)).ToArray();
		// ToArray has already run the Select, so all four planes exist at this point. Child 0 is
		// Ground because Make appends children in creation order.
		ground = tunnel.GetChild(0).GetComponent<Renderer>();
		Transform blur = Make("BlurPlane", root.transform);
		blur.gameObject.AddComponent<Renderer>().material = new Material("Blur");
		blur.gameObject.AddComponent<BlurControl>();

		// Managers
		Transform managers = Make("Managers", root.transform);
		GameObject m = managers.gameObject;
		var game = m.AddComponent<GameManager>();
		game.player = cube.transform;
		// The steam and demo flags come from Program's --steam and --demo arguments.
		game.steam = steam;
		game.demo = demo;
		game.difficulty = Difficulty.basic;
		// Half-extents of the tunnel cross-section, 200 by 200, the same Half used to place the
		// planes.
		m.AddComponent<LevelManager>().setInitialLevelConstraints = new Vector2(Half, Half);
		m.AddComponent<SteamAllStats>();
		m.AddComponent<SteamLeaderboardManager>();
		m.AddComponent<SteamAchievementsManager>();
		m.AddComponent<ScoreoidManager>();
		m.AddComponent<DifficultyColorManager>();
		m.AddComponent<MaterialDebugger>();
		m.AddComponent<PlayerStateManager>();
		m.AddComponent<GamePadAnalogToDigital>();
		var fog = m.AddComponent<FogColourChanger>();
		// Each Ramp yields nine colours, one palette per difficulty for fog and later for the
		// meter.
		fog.practiceFogColours = Ramp(new Color(0.2f, 0.3f, 0.2f), new Color(0.6f, 1, 0.6f));
		fog.basicFogColours = Ramp(new Color(0.2f, 0.2f, 0.4f), new Color(1, 0.3f, 0.8f));
		fog.superFogColours = Ramp(new Color(0.3f, 0.1f, 0.1f), new Color(1, 0.9f, 0.2f));
		fog.ultraFogColours = Ramp(new Color(0.1f, 0.1f, 0.1f), new Color(1, 1, 1));
		var patterns = m.AddComponent<BlockPatternManager>();
		// Each pattern takes blocks, pickups of which one is chosen per spawn, then pickups always
		// present. For example, G(-150, 1100) is (-150, -200, 1100), a block on the ground 1100
		// ahead of the pattern's origin.
		patterns.blockPatterns = new[]
		{
			Pattern("PatternA", prefabs, "Blocks", new[] { G(0, 600), G(-150, 1100) }, new[] { G(150, 600), C(0, 600), L(0, 1100) }),
			Pattern("PatternB", prefabs, "Blocks", new[] { G(-150, 500), G(150, 500), C(0, 1000) }, new[] { G(0, 500), R(0, 1000) }),
			Pattern("PatternC", prefabs, "Blocks", new[] { L(0, 700), R(0, 700), C(0, 700) }, new[] { G(0, 700), G(-150, 700), G(150, 700) }, C(150, 1200)),
		};
		// The debug panel has alpha 0, so Describe multiplies every label under it by 0 and the
		// log label is never read by Look.
		var debugPanel = Panel("DebugPanel", root.transform, 0);
		m.AddComponent<Debugger>().logLabel = Label("Log", debugPanel, "");

		// HUD
		Transform hud = Panel("HUD", root.transform, 0);
		var hudManager = m.AddComponent<HudManager>();
		hudManager.hudTweenAlpha = Fade(hud, 0);
		// The value is a child of the "SCORE" label, so Texts reads both as one line, "SCORE
		// 0000".
		UILabel scoreValue = Label("ScoreValue", Label("SCORE", hud, "SCORE").transform, "0000");
		scoreValue.gameObject.AddComponent<ScoreDisplay>().scoreLabel = scoreValue;
		Label("LevelValue", Label("LEVEL", hud, "LEVEL").transform, "1").gameObject.AddComponent<MultiplierDisplay>();
		// The chain manager and its TextMesh sit on two sibling objects. Describe prints the
		// TextMesh only when its panels' alpha product reaches 0.5 and its text is not empty.
		Make("Chain", hud).gameObject.AddComponent<ScoreChainDisplayManager>().textMesh = Make("CHAIN", hud).gameObject.AddComponent<TextMesh>();
		var meter = Make("Meter", hud).gameObject.AddComponent<MultiplierMeterDisplay>();
		// Describe lists a meter sprite as "name NN%" only while its fillAmount is below 1 and its
		// effective alpha is at least 0.5.
		meter.multiplierMeterSprite = Sprite("MeterFill", meter.transform, 1);
		meter.multiplierBoxSprite = Make("MultiplierBox", meter.transform).gameObject.AddComponent<UI2DSprite>();
		meter.multiplierMeterBackgroundSprite = Sprite("MeterBackground", meter.transform, 1);
		meter.multiplierMeterFeedbackSprite = Sprite("MeterFeedback", meter.transform, 1);
		meter.multiplierMeterMaxFeedbackSprite = Sprite("MeterMaxFeedback", meter.transform, 1);
		meter.meterColour = Ramp(new Color(0.3f, 0.6f, 1), new Color(1, 0.2f, 0.6f));
		meter.superMeterColour = Ramp(new Color(1, 0.5f, 0), new Color(1, 1, 0.3f));
		meter.ultraMeterColour = Ramp(new Color(0.6f, 0.6f, 0.6f), new Color(1, 1, 1));
		meter.practiceMeterColour = Ramp(new Color(0.3f, 0.8f, 0.3f), new Color(0.8f, 1, 0.8f));
		meter.maxFeedbackColour = Color.white;
		m.AddComponent<MaxFeedbackController>().maxFeedback = meter.multiplierMeterMaxFeedbackSprite.gameObject;
		// Colours returns the swapper it was given, so sprite2D can be set in the same statement.
		Colours(meter.multiplierBoxSprite.gameObject.AddComponent<DifficultyColorSwapper>(), true).sprite2D = meter.multiplierBoxSprite;
		box = meter.multiplierBoxSprite;
		var feedback = hud.gameObject.AddComponent<MultiplierFeedback>();
		UISprite flash = Sprite("PickUpFlash", hud, 0);
		// The flash sprite rests at alpha 0. Its tween runs from 1 down to 0 once played.
		feedback.tweenAlpha = Fade(flash.transform, 0, 1, 0);
		feedback.tweenScale = flash.gameObject.AddComponent<TweenScale>();
		feedback.tweenScale.from = new Vector3(2, 2, 2);
		// Disabled so the scale tween from 2 does not start by itself.
		feedback.tweenScale.enabled = false;
		UILabel pause = Label("PauseButton", hud, "PAUSE");
		// Program's "click PauseButton" finds this object by name and sends OnClick, which the
		// UIButton forwards to TogglePause, once the HUD's alpha is above 0.
		Click(pause.gameObject, pause.gameObject.AddComponent<PauseButton>(), "TogglePause");
		UISprite failFlash = Sprite("FailFlash", hud, 0);
		failFlash.gameObject.AddComponent<BadBlockFeedback>().flashTweenAlpha = Fade(failFlash.transform, 0, 1, 0);
		UILabel prompt = Label("LevelPrompt", Panel("PromptPanel", root.transform, 1), "");
		// The prompt panel is at alpha 1 but this label is at 0, so Texts skips it until its alpha
		// reaches 0.5.
		prompt.alpha = 0;
		var achievementPrompt = prompt.gameObject.AddComponent<AchievementPromptManager>();
		achievementPrompt.promptLabel = prompt;
		achievementPrompt.tweenAlpha = Fade(prompt.transform, 0);

		// Instructions
		Transform instructions = Panel("Instructions", root.transform, 1);
		Label("Line1", instructions, "LEFT / RIGHT: MOVE  (HOLD AT AN EDGE TO RIDE THE WALL)");
		Label("Line2", instructions, "UP / DOWN / SPACE: FLIP TO THE OPPOSITE SIDE");
		Label("Line3", instructions, "TAKE THE CUBES, AVOID THE BLOCKS.  PRESS SPACE TO START");
		instructions.gameObject.AddComponent<StartRunButton>();
		// Inactive, so Describe skips the whole panel and its start button until something
		// activates it.
		instructions.gameObject.SetActive(false);
		m.AddComponent<InstructionsManager>().instructionsPanel = instructions.gameObject;
		hudManager.instructionsPanel = instructions.gameObject;

		// Title
		Transform title = Screen<MainTitleManager>(root.transform, "Title", 1, "UP / DOWN: CHOOSE   RETURN: CONFIRM", "TitleTweenFinished").transform;
		var titleMenu = Make("TitleMenu", title).gameObject.AddComponent<LoopMenuNavigation>();
		titleMenu.navigationMenu = NavigationMenu.titleMenu;
		titleMenu.selectionID = 1002;
		titleMenu.listenForInputsOnStart = true;
		titleMenu.selectionBoxAnimation = SelectionBox(titleMenu.transform);
		// Starts showing "PLAY", the first of the six entries below.
		titleMenu.selectionLabel = Label("Selection", titleMenu.transform, "PLAY");
		// Entry sets each button's menuNavigation field only when that button type has one.
		titleMenu.selections = new[]
		{
			Entry<PlayGameButton>("Play", titleMenu).transform,
			Entry<SettingsButton>("Settings", titleMenu).transform,
			Entry<StatisticsButton>("Statistics", titleMenu).transform,
			Entry<LeaderboardButton>("Leaderboard", titleMenu).transform,
			Entry<CreditsButton>("Credits", titleMenu).transform,
			Entry<QuitButton>("Quit", titleMenu).transform,
		};
		Screen<MainTitleCoverPanelManager>(root.transform, "TitleCover", 0, "");

		// Settings
		var settingsManager = Screen<SettingsManager>(root.transform, "Settings", 0, "SETTINGS  (UP / DOWN, RETURN, ESCAPE)", "ActivateNavigations", "StartListeningForInputs");
		Transform settings = settingsManager.transform;
		var settingsMenu = Menu("SettingsMenu", settings, NavigationMenu.settingsMenu, settingsManager);
		settingsManager.menuNavigation = settingsMenu;
		settingsMenu.selectionID = 999;
		// The last argument decides whether the "ON" check mark starts active.
		Toggle<AntiAliasingToggleButton>(settingsMenu, "ANTI-ALIASING", false);
		Toggle<FullScreenToggleButton>(settingsMenu, "FULL SCREEN", false);
		Toggle<MusicToggleButton>(settingsMenu, "MUSIC", true);
		Toggle<SoundToggleButton>(settingsMenu, "SOUND", true);
		var quality = Option<QualitySelectButton>(settingsMenu, "QUALITY");
		quality.selectedQualityLabel = Label("Value", quality.transform, "");
		// Each array follows the order of languageManager.languages below: English, Spanish,
		// French, German.
		quality.lowLocalizedText = new[] { "LOW", "BAJA", "BASSE", "NIEDRIG" };
		quality.basicLocalizedText = new[] { "BASIC", "BÁSICA", "BASIQUE", "EINFACH" };
		quality.superLocalizedText = new[] { "SUPER", "SÚPER", "SUPER", "SUPER" };
		quality.ultraLocalizedText = new[] { "ULTRA", "ULTRA", "ULTRA", "ULTRA" };
		var resolution = Option<ResolutionSelectButton>(settingsMenu, "RESOLUTION");
		resolution.selectedResolutionLabel = Label("Value", resolution.transform, "");
		// An option with empty text. Its label is named "LanguageButton" and also serves as the
		// language manager's languageLabel.
		var language = Option<LanguageButton>(settingsMenu, "");
		Toggle<TutorialToggleButton>(settingsMenu, "TUTORIAL", false);
		// Option names this label "BackButton", and the back button returns to the settings
		// manager.
		Option<BackButton>(settingsMenu, "BACK").managerScript = settingsManager;
		var languageManager = m.AddComponent<LanguageManager>();
		languageManager.languages = new[] { "ENGLISH", "ESPAÑOL", "FRANÇAIS", "DEUTSCH" };
		languageManager.languageLabel = language.GetComponent<UILabel>();
		// Sits outside the menu, directly on the settings panel. Visible checks the panel's alpha,
		// so "click FOVButton" prints "no button" while settings is at alpha 0.
		UILabel fovLabel = Label("FOVButton", settings, "FOV: 45");
		var fov = fovLabel.gameObject.AddComponent<FieldOfVisionButton>();
		fov._camera = camera;
		fov.buttonLabel = fovLabel;
		Click(fovLabel.gameObject, fov, "ToggleFieldOfVision");

		// Statistics
		var statisticsManager = Screen<StatisticsManager>(root.transform, "Statistics", 0, "STATISTICS  (RETURN OR ESCAPE: BACK)", "StartListeningForInputs");
		Transform statistics = statisticsManager.transform;
		// Each statistic is a heading label with a "Value" child, so Look reads pairs such as
		// "BEST SCORE 0".
		statisticsManager.highscoreLabel = Label("Value", Label("Best", statistics, "BEST SCORE").transform, "0");
		statisticsManager.topMultiplierLabel = Label("Value", Label("Top", statistics, "TOP LEVEL").transform, "0");
		statisticsManager.totalPlaytimeLabel = Label("Value", Label("Time", statistics, "TOTAL PLAY TIME").transform, "");
		statisticsManager.totalSessionsLabel = Label("Value", Label("Sessions", statistics, "SESSIONS").transform, "0");
		statisticsManager.averageSessionLabel = Label("Value", Label("Average", statistics, "AVERAGE SESSION").transform, "");
		statisticsManager.cubesCollectedLabel = Label("Value", Label("Cubes", statistics, "CUBES COLLECTED").transform, "0");

		// Leaderboard
		var leaderboardManager = Screen<LeaderboardManager>(root.transform, "Leaderboard", 0, "LEADERBOARD  (RETURN OR ESCAPE: BACK)");
		Transform leaderboard = leaderboardManager.transform;
		// Ten rows, Row1 to Row10, each wired to its own LeaderboardNode.
		leaderboardManager.leaderboardNodes = Enumerable.Range(1, 10).Select(i =>
		{
			UILabel rank = Label("Row" + i, leaderboard, "");
			var node = rank.gameObject.AddComponent<LeaderboardNode>();
			node.rankingLabel = rank;
			node.backgroundSprite = Sprite("Background", rank.transform, 1);
			// The colour tween is disabled and ends at orange. Mark prints "<- you" on a row whose
			// background colour equals that end colour.
			node.uiColor = node.backgroundSprite.gameObject.AddComponent<TweenColor>();
			node.uiColor.to = new Color(1, 0.6f, 0);
			node.uiColor.enabled = false;
			node.nameLabel = Label("Name", rank.transform, "");
			node.scoreLabel = Label("Score", rank.transform, "");
			return node;
		}).ToArray();

		// Credits
		var creditsManager = Screen<CreditsManager>(root.transform, "Credits", 0, "CREDITS", "ActivateNavigations");
		Transform credits = creditsManager.transform;
		Label("Line1", credits, "THANK YOU FOR PLAYING");
		creditsManager.menuNavigation = Menu("CreditsMenu", credits, NavigationMenu.creditsMenu, creditsManager);
		Option<BackButton>(creditsManager.menuNavigation, "BACK").managerScript = creditsManager;

		// Game over
		Transform gameOverObject = Panel("GameOver", root.transform, 0);
		var gameOver = gameOverObject.gameObject.AddComponent<GameOverManager>();
		gameOver.gameOverPanel = gameOverObject.GetComponent<UIPanel>();
		gameOver.gameOverPanel.enabled = false;
		gameOver.gameOverAnimation = gameOverObject.gameObject.AddComponent<Animation>();
		// Fades the panel in from 0 to 1 over 0.5 s. All four events fire at 0.5 s, in the listed
		// order.
		AddClip(gameOver.gameOverAnimation, "ShowGameOver", AnimationCurve.Linear(0, 0, 0.5f, 1), 0.5f,
			"CheckMultiplierAchievement", "CheckHighScoreAchievement", "ActivateNavigations", "StartListeningForGameOverScoreMenuInputs");
		// Fades out from 1 to 0; its single event fires at the start of the clip.
		AddClip(gameOver.gameOverAnimation, "HideGameOver", AnimationCurve.Linear(0, 1, 0.5f, 0), 0, "StopListeningForGameOverScoreMenuInputs");
		// A single-key curve that holds alpha at 0, with no events.
		AddClip(gameOver.gameOverAnimation, "GameOverHidden", AnimationCurve.Linear(0, 0, 0, 0), 0);
		m.AddComponent<DemoGameOverMessage>().messageLabel = Label("Message", gameOverObject, "GAME OVER");
		gameOver.contentRoot = Make("Content", gameOverObject);
		// The content starts offset 1620 to the left of the panel.
		gameOver.contentRoot.localPosition = new Vector3(-1620, 0, 0);
		gameOver.scoreLabel = Label("Value", Label("Score", gameOver.contentRoot, "SCORE").transform, "");
		// Faint sets alpha 0.1, below Look's 0.5 threshold, so these masks are never read.
		gameOver.scoreBackgroundLabel = Faint(Label("Mask", gameOver.contentRoot, ""));
		gameOver.highScoreLabel = Label("Value", Label("Best", gameOver.contentRoot, "BEST").transform, "");
		gameOver.highScoreBackgroundLabel = Faint(Label("Mask", gameOver.contentRoot, ""));
		gameOver.multiplierLabel = Label("Value", Label("Level", gameOver.contentRoot, "LEVEL").transform, "");
		gameOver.multiplierBoxTransform = Make("MultiplierBox", gameOver.contentRoot);
		gameOver.multiplierAchievementEffect = Effect("AchievementEffect", prefabs, false);
		gameOver.leftArrow = Sprite("LeftArrow", gameOverObject, 0.551f);
		gameOver.rightArrow = Sprite("RightArrow", gameOverObject, 0.1f);
		UILabel banner = Label("NewHighScore", gameOverObject, "NEW HIGH SCORE");
		banner.alpha = 0;
		banner.gameObject.AddComponent<HighScoreBannerManager>().tweenAlpha = Fade(banner.transform, 0);
		// Built with no manager; its managerScript is then set to the MenuButton entry.
		var gameOverMenu = Menu("GameOverMenu", gameOverObject, NavigationMenu.gameOverMenu, null);
		Option<ReplayButton>(gameOverMenu, "REPLAY");
		gameOverMenu.managerScript = Option<MenuButton>(gameOverMenu, "MENU");
		Screen<SuperUnlockManager>(root.transform, "SuperUnlocked", 0, "SUPER UNLOCKED");
		Screen<EndGameManager>(root.transform, "Ending", 0, "THE TUNNEL IS YOURS. YOU HAVE WON");

		// Tutorial
		Transform tutorialPanel = Panel("Tutorial", root.transform, 1);
		var tutorial = tutorialPanel.gameObject.AddComponent<TutorialManager>();
		// Each step label starts inactive, so Look shows none of them until one is activated.
		tutorial.stepOneInstruction = Step(tutorialPanel, "STEP 1: FLIP WITH UP, DOWN OR SPACE TO TAKE THE CUBES");
		tutorial.stepTwoInstruction = Step(tutorialPanel, "STEP 2: MOVE WITH LEFT / RIGHT; HOLD AT AN EDGE TO RIDE THE WALL");
		tutorial.stepThreeInstruction = Step(tutorialPanel, "STEP 3: TAKE THE CUBES ON EVERY SIDE");
		tutorial.stepFourInstruction = Step(tutorialPanel, "STEP 4: CUBES FILL THE METER; A FULL METER RAISES THE LEVEL");
		tutorial.stepFiveInstruction = Step(tutorialPanel, "");
		// The fifth step's label doubles as the final message label.
		tutorial.finalMessageLabel = tutorial.stepFiveInstruction.GetComponent<UILabel>();
		tutorial.tutorialPromptLabel = Label("Prompt", tutorialPanel, "");
		tutorial.tutorialPromptLabel.alpha = 0;
		tutorial.tutorialPromptAnimator = tutorial.tutorialPromptLabel.gameObject.AddComponent<Animation>();
		tutorial.tutorialPromptAnimator.clip = new AnimationClip();
		// Alpha rises 0 to 1 over 0.3 s, holds until 1.7 s, then falls back to 0 at 2 s.
		tutorial.tutorialPromptAnimator.clip.SetCurve(typeof(UILabel), "alpha", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.3f, 1), new Keyframe(1.7f, 1), new Keyframe(2, 0)));
		// These objects are named after messages but carry no label, so Describe prints nothing
		// for them.
		tutorial.initializationObject = Make("INITIALIZING", tutorialPanel).gameObject;
		tutorial.excellentObject = Make("EXCELLENT", tutorialPanel).gameObject;
		tutorial.environmentInitializedObject = Make("ENVIRONMENT INITIALIZED", tutorialPanel).gameObject;
		tutorial.destinyObject = Make("YOU ARE READY. THE RUN BEGINS", tutorialPanel).gameObject;
		tutorial.notPreparedObject = Make("YOU HIT BLOCKS. WATCH OUT IN THE RUN", tutorialPanel).gameObject;
		// The tutorial patterns use the "TutorialBlocks" tag and have no randomly chosen pickups.
		tutorial.step1BlockSet1 = Pattern("Step1Set1", prefabs, "TutorialBlocks", new[] { G(0, 600) }, new Vector3[0], C(0, 600));
		tutorial.step1BlockSet2 = Pattern("Step1Set2", prefabs, "TutorialBlocks", new[] { C(0, 600) }, new Vector3[0], G(0, 600));
		tutorial.step2BlockSet1 = Pattern("Step2Set1", prefabs, "TutorialBlocks", new[] { C(0, 300) }, new Vector3[0], R(0, 600), L(0, 1000), G(-150, 1400));
		tutorial.step3BlockSet1 = Pattern("Step3Set1", prefabs, "TutorialBlocks", new[] { G(0, 300) }, new Vector3[0], C(0, 300), R(100, 800), G(0, 1400));
		tutorial.step4BlockSet1 = Pattern("Step4Set1", prefabs, "TutorialBlocks", new Vector3[0], new Vector3[0], G(0, 200), G(0, 500), G(0, 800), G(0, 1100));

		// Wakes the whole tree at once, with every field and event already wired.
		root.SetActive(true);
	}

	/// <summary>
	/// Ground point: x across, z ahead, y fixed at -Half.
	/// </summary>
	static Vector3 G(float x, float z) { return new Vector3(x, -Half, z); }
	/// <summary>
	/// Ceiling point at y=+Half.
	/// </summary>
	static Vector3 C(float x, float z) { return new Vector3(x, Half, z); }
	/// <summary>
	/// Left wall point: x fixed at -Half and y as height. For example, L(0, 1100) is (-200, 0,
	/// 1100).
	/// </summary>
	static Vector3 L(float y, float z) { return new Vector3(-Half, y, z); }
	/// <summary>
	/// Right wall point at x=+Half.
	/// </summary>
	static Vector3 R(float y, float z) { return new Vector3(Half, y, z); }

	static Transform Make(string name, Transform parent)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		return gameObject.transform;
	}

	/// <summary>
	/// The panel alpha set here is multiplied into every widget under it, both by Describe and by
	/// Program's Visible check.
	/// </summary>
	static Transform Panel(string name, Transform parent, float alpha)
	{
		Transform panel = Make(name, parent);
		panel.gameObject.AddComponent<UIPanel>().alpha = alpha;
		return panel;
	}

	static UILabel Label(string name, Transform parent, string text)
	{
		var label = Make(name, parent).gameObject.AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Returns the same label so it can wrap a Label call inline.
	/// </summary>
	static UILabel Faint(UILabel label)
	{
		label.alpha = 0.1f;
		return label;
	}

	static UISprite Sprite(string name, Transform parent, float alpha)
	{
		var sprite = Make(name, parent).gameObject.AddComponent<UISprite>();
		sprite.alpha = alpha;
		return sprite;
	}

	/// <summary>A tween of the panel's or widget's alpha, still until played, resting at the given factor.</summary>
	static TweenAlpha Fade(Transform target, float factor, float from = 0, float to = 1)
	{
		// The tween is disabled so it stays still until something plays it.
		var tween = target.gameObject.AddComponent<TweenAlpha>();
		tween.from = from;
		tween.to = to;
		tween.tweenFactor = factor;
		tween.enabled = false;
		return tween;
	}

	/// <summary>A screen: a panel with its manager, whose uiPanel and tweenAlpha are wired and whose tween's
	/// onFinished runs the named methods, and a caption.</summary>
	static T Screen<T>(Transform parent, string name, float alpha, string caption, params string[] finished) where T : MonoBehaviour, new()
	{
		// The panel's starting alpha also becomes the tween's resting factor.
		Transform panel = Panel(name, parent, alpha);
		var manager = panel.gameObject.AddComponent<T>();
		// uiPanel is optional, hence the null-conditional call. tweenAlpha below is not, so a
		// manager type without a public tweenAlpha field throws here.
		typeof(T).GetField("uiPanel")?.SetValue(manager, panel.GetComponent<UIPanel>());
		TweenAlpha tween = Fade(panel, alpha);
		typeof(T).GetField("tweenAlpha").SetValue(manager, tween);
		foreach (string method in finished)
			Join(tween, manager, method);
		// The caption is added last, so it follows any other children in Describe's walk.
		Label("Caption", panel, caption);
		return manager;
	}

	/// <summary>
	/// Methods run by name on the target when the tween finishes, in the order they were added.
	/// </summary>
	static void Join(UITweener tween, MonoBehaviour target, string method) { tween.onFinished.Add(new EventDelegate(target, method)); }

	static void Click(GameObject button, MonoBehaviour target, string method)
	{
		// Program's click command sends OnClick, and this UIButton turns that into the named call
		// on the target.
		button.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
	}

	/// <summary>
	/// Nine evenly spaced colours at i/8: i=0 gives from, i=4 the midpoint, i=8 to.
	/// </summary>
	static Color[] Ramp(Color from, Color to) { return Enumerable.Range(0, 9).Select(i => Color.Lerp(from, to, i / 8f)).ToArray(); }

	static Renderer Swapper(GameObject target, string materialName, bool isPlayer)
	{
		var renderer = target.AddComponent<Renderer>();
		// The renderer starts on material 0, which Look reports, for example "CubeLevel0".
		renderer.material = new Material(materialName + "0");
		var swapper = target.AddComponent<MaterialSwapper>();
		swapper.isPlayer = isPlayer;
		// 27 materials named name0 to name26, one per index.
		swapper.materials = Enumerable.Range(0, 27).Select(i => new Material(materialName + i)).ToArray();
		return renderer;
	}

	static DifficultyColorSwapper Colours(DifficultyColorSwapper swapper, bool useGeneratedColor)
	{
		swapper.basicColor = new Color(0.3f, 0.6f, 1);
		swapper.superColor = new Color(1, 0.5f, 0);
		swapper.ultraColor = new Color(0.8f, 0.8f, 0.8f);
		swapper.practiceColor = new Color(0.3f, 0.8f, 0.3f);
		swapper.useGeneratedColor = useGeneratedColor;
		return swapper;
	}

	static Transform Effect(string name, Transform prefabs, bool tinted)
	{
		Transform effect = Make(name, prefabs);
		effect.gameObject.AddComponent<ParticleSystem>();
		if (tinted)
			effect.gameObject.AddComponent<MultiplierPickupEffect>().multiplierPickupColour = Ramp(new Color(0.3f, 0.6f, 1), new Color(1, 0.2f, 0.6f));
		return effect;
	}

	/// <summary>A pattern 1500 long: a spawn trigger across the tunnel at its front, blocks, pickups of which
	/// one is chosen on each spawn, and pickups always there.</summary>
	static Transform Pattern(string name, Transform prefabs, string blockTag, Vector3[] blocks, Vector3[] randomPickUps, params Vector3[] pickUps)
	{
		Transform pattern = Make(name, prefabs);
		pattern.gameObject.AddComponent<BlockPattern>();
		Transform trigger = Make("SpawnTrigger", pattern);
		trigger.gameObject.tag = "SpawnTrigger";
		// Spans the whole 400-wide tunnel at the pattern's front. Look skips any collider tagged
		// SpawnTrigger.
		trigger.gameObject.AddComponent<BoxCollider>().size = new Vector3(1000, 1000, 10);
		foreach (Vector3 block in blocks)
			Piece("Block", blockTag, pattern, block);
		var randomizer = pattern.gameObject.AddComponent<PickUpRandomizer>();
		// Pickups are tagged "PickUp" regardless of the block tag. Look calls every other listed
		// collider a block.
		randomizer.pickUps = randomPickUps.Select(p => Piece("PickUp", "PickUp", pattern, p)).ToArray();
		randomizer.permanentPickup = pickUps.Select(p => Piece("PickUp", "PickUp", pattern, p)).ToArray();
		return pattern;
	}

	static GameObject Piece(string name, string tag, Transform pattern, Vector3 position)
	{
		Transform piece = Make(name, pattern);
		piece.gameObject.tag = tag;
		piece.localPosition = position;
		// Each piece gets a BoxCollider; that collider is what makes the piece appear in Look's
		// list.
		piece.localScale = new Vector3(100, 100, 100);
		piece.gameObject.AddComponent<BoxCollider>();
		return piece.gameObject;
	}

	static Animation SelectionBox(Transform parent)
	{
		UISprite box = Sprite("SelectionBox", parent, 1);
		var animation = box.gameObject.AddComponent<Animation>();
		animation.clip = new AnimationClip();
		// Alpha rises from 0.5 to 1 over 0.2 s.
		animation.clip.SetCurve(typeof(UISprite), "alpha", AnimationCurve.Linear(0, 0.5f, 0.2f, 1));
		return animation;
	}

	static void AddClip(Animation animation, string name, AnimationCurve alpha, float eventTime, params string[] events)
	{
		var clip = new AnimationClip();
		clip.SetCurve(typeof(UIPanel), "alpha", alpha);
		foreach (string method in events)
			clip.AddEvent(new AnimationEvent { time = eventTime, functionName = method });
		animation.AddClip(clip, name);
	}

	static T Entry<T>(string name, LoopMenuNavigation menu) where T : MonoBehaviour, new()
	{
		var entry = Make(name, menu.transform).gameObject.AddComponent<T>();
		// menuNavigation is set only when the entry type declares that field.
		typeof(T).GetField("menuNavigation")?.SetValue(entry, menu);
		return entry;
	}

	static MenuNavigation Menu(string name, Transform parent, NavigationMenu navigationMenu, MonoBehaviour manager)
	{
		var menu = Make(name, parent).gameObject.AddComponent<MenuNavigation>();
		menu.navigationMenu = navigationMenu;
		menu.managerScript = manager;
		menu.highlightColor = Highlight;
		Animation box = SelectionBox(menu.transform);
		menu.selectionBoxAnimation = box;
		menu.selectionBoxTransform = box.transform;
		// Both start empty. Option grows selections, while buttons stays empty here.
		menu.selections = new Transform[0];
		menu.buttons = new GameObject[0];
		return menu;
	}

	/// <summary>An entry of a menu: its label (the first one highlighted), named as MenuNavigation expects the back entry.</summary>
	static T Option<T>(MenuNavigation menu, string text) where T : MonoBehaviour, new()
	{
		// The back entry must be named "BackButton"; every other entry takes its type's name.
		UILabel label = Label(typeof(T) == typeof(BackButton) ? "BackButton" : typeof(T).Name, menu.transform, text);
		// Only the first entry starts highlighted, which is what makes Highlighted pick it.
		label.color = menu.selections.Length == 0 ? Highlight : menu.defaultColor;
		// Each call builds a new, longer array and replaces the old one.
		menu.selections = menu.selections.Append(label.transform).ToArray();
		var entry = label.gameObject.AddComponent<T>();
		typeof(T).GetField("menuNavigation")?.SetValue(entry, menu);
		return entry;
	}

	static void Toggle<T>(MenuNavigation menu, string text, bool on) where T : MonoBehaviour, new()
	{
		T entry = Option<T>(menu, text);
		GameObject checkMark = Label("CheckMark", entry.transform, "ON").gameObject;
		checkMark.SetActive(on);
		// Unlike menuNavigation, checkMark is required: a toggle type without that field throws
		// here.
		typeof(T).GetField("checkMark").SetValue(entry, checkMark);
	}

	static GameObject Step(Transform parent, string text)
	{
		GameObject step = Label("Step", parent, text).gameObject;
		step.SetActive(false);
		return step;
	}

	/// <summary>What a player sees: the labels of visible panels (a menu's chosen entry marked), GUI text,
	/// the colours a difficulty sets, what plays, the cube and what lies ahead of it.</summary>
	public string Look()
	{
		// Sections come in a fixed order: panels, GUI text, pause state, colours, audio, the cube,
		// then pieces ahead.
		var screen = new StringBuilder();
		Describe(root.transform, 1, screen);
		foreach (string text in GUI.texts)
			screen.AppendLine("[gui] " + text.Replace("\n", " "));
		// A time scale of 0 is reported as paused.
		if (Time.timeScale == 0)
			screen.AppendLine("(paused)");
		Color fog = RenderSettings.fogColor;
		screen.AppendLine(Format("colours: cube {0} ground {1} fog {2:0.00} {3:0.00} {4:0.00} box {5:0.00} {6:0.00} {7:0.00}",
			cube.GetComponent<Renderer>().material.name, ground.material.name, fog.r, fog.g, fog.b, box.color.r, box.color.g, box.color.b));
		// Each playlist prints its clip, or "-" when there is none, plus paused or muted flags.
		// Bus volumes follow with two decimals.
		var audio = MasterAudio.playlists.Select(p => p.Key + " " + (p.Value.clip ?? "-") + (p.Value.paused ? " paused" : "") + (p.Value.muted ? " muted" : ""))
			.Concat(MasterAudio.busVolumes.Select(bus => Format("bus {0} {1:0.00}", bus.Key, bus.Value))).ToList();
		screen.AppendLine("audio:   " + (audio.Count > 0 ? string.Join(", ", audio) : "-"));
		Vector3 at = cube.transform.position;
		screen.AppendLine("cube:    " + Where(at));
		// Lists colliders no more than 100 behind the cube or anywhere ahead, nearest z first, at
		// most eight, leaving out spawn triggers and the cube.
		foreach (var box in Object.FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>()
			.Where(b => b.tag != "SpawnTrigger" && b.gameObject != cube && b.transform.position.z > at.z - 100)
			.OrderBy(b => b.transform.position.z).Take(8))
			screen.AppendLine((box.tag == "PickUp" ? "  pickup " : "  block  ") + Where(box.transform.position));
		return screen.ToString();
	}

	static string Where(Vector3 p)
	{
		// A point within 1 of -Half counts as ground and within 1 of +Half as ceiling; anything
		// else is a wall by the sign of x. For example, G(0, 600) gives ground, and R(0, 700)
		// gives right wall.
		string plane = p.y <= 1 - Half ? "ground" : p.y >= Half - 1 ? "ceiling" : p.x < 0 ? "left wall" : "right wall";
		return Format("{0,-10} x={1:0} y={2:0} z={3:0}", plane, p.x, p.y, p.z);
	}

	/// <summary>
	/// Invariant culture keeps '.' as the decimal point whatever the machine's locale.
	/// </summary>
	static string Format(string format, params object[] values) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, format, values); }

	static void Describe(Transform at, float alpha, StringBuilder screen)
	{
		// An inactive object or a disabled panel hides its whole subtree.
		if (!at.gameObject.activeSelf)
			return;
		var panel = at.GetComponent<UIPanel>();
		if (panel != null && !panel.enabled)
			return;
		// The alpha carried down is the product of all panel alphas above. For example, a panel at
		// 0 hides everything under it, even a label at alpha 1.
		alpha *= panel != null ? panel.alpha : 1;
		var label = at.GetComponent<UILabel>();
		if (label != null)
		{
			string line = string.Join(" ", Texts(at, alpha).Where(t => t.Length > 0));
			if (line.Length > 0)
				screen.AppendLine((Highlighted(label) ? "> " : "  ") + line + Mark(at));
			// Texts has already read the label's children, so the walk stops here to avoid
			// printing them twice.
			return;
		}
		var sprite = at.GetComponent<UISprite>();
		// Only partly filled sprites are listed. For example, a fillAmount of 0.37 prints as 37%.
		if (sprite != null && alpha * sprite.alpha >= 0.5f && sprite.fillAmount < 1)
			screen.AppendLine("  " + at.name + " " + (int)(sprite.fillAmount * 100) + "%");
		var textMesh = at.GetComponent<TextMesh>();
		// A TextMesh is checked against the panel alpha alone, since it has no widget alpha.
		if (textMesh != null && alpha >= 0.5f && textMesh.text.Length > 0)
			screen.AppendLine("  " + at.name + " " + textMesh.text);
		for (int i = 0; i < at.childCount; i++)
			Describe(at.GetChild(i), alpha, screen);
	}

	/// <summary>Faint widgets (a digit mask) aren't read.</summary>
	static IEnumerable<string> Texts(Transform at, float alpha)
	{
		var label = at.GetComponent<UILabel>();
		// A faint or inactive label drops its children too. For example, a heading at alpha 0.1
		// hides its Value child.
		if (!at.gameObject.activeSelf || (label != null && alpha * label.alpha < 0.5f))
			yield break;
		if (label != null)
			yield return label.text.Replace("\n", " | ");
		for (int i = 0; i < at.childCount; i++)
			foreach (string text in Texts(at.GetChild(i), alpha))
				yield return text;
	}

	static bool Highlighted(UILabel label)
	{
		// The label must be a direct child of a MenuNavigation, be one of its selections, and
		// carry exactly its highlight colour.
		var menu = label.transform.parent ? label.transform.parent.GetComponent<MenuNavigation>() : null;
		return menu != null && menu.selections.Contains(label.transform) && label.color.Equals(menu.highlightColor);
	}

	static string Mark(Transform at)
	{
		var node = at.GetComponent<LeaderboardNode>();
		// Only a row whose background has reached the colour tween's end colour is marked.
		return node != null && node.backgroundSprite.color.Equals(node.uiColor.to) ? "   <- you" : "";
	}
}
