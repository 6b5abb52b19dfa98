/*
 * Runs one play session of a grid-based snake game as a screen of the game-state manager. Activate
 * loads the level's content, effects, sounds and services, then either restores a saved session or
 * starts a new one and chooses a startup popup. Each update advances the snake, fruit queue,
 * power-ups and effects while the screen is active and not covered by an OS dialog, and
 * HandleInput turns touches into snake directions. The grid reports what happens through
 * GridEventCallback, which sends eaten fruit to EatingFruit and handles crashes, rewinds, trail
 * blazers and paradise; popup screens answer through MenuExit. New fruit always goes through a
 * queue that DequeueFruit drains one entry at a time, and PreDraw composes the scene off-screen
 * for Draw to copy out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using GameStateManagement;
using PlatformSupport;
using Renlevan.Common.Localization;

namespace Renlevan
{
    /// <summary>
    /// All session state lives in fields shared by the lifecycle overrides, the per-frame Update
    /// and PreDraw, and the callbacks registered in Activate, so a callback that changes a field
    /// changes what the next update and draw see.
    /// </summary>
    public class MatoPeliScreen : PhoneScreen
    {
        /// <summary>
        /// Created once in Activate if missing, then unloaded and set to null in Dispose, so a
        /// later Activate on a reused instance builds a fresh content manager instead of using an
        /// unloaded one.
        /// </summary>
        private ContentManager _content;
        private SpriteFont _scoreFont;
        private SpriteFont _multiplierFont;
        /// <summary>
        /// Indicator text cached by value so frequent pickups reuse strings; Activate fills it with
        /// 1 to 20 and 25 to 100 in steps of 5, and EatingFruit adds any other multiplier value the
        /// first time it is shown.
        /// </summary>
        Dictionary<int, string> _pointIndStrings;
        /// <summary>
        /// Multiplier indicator text for 2 to 30, each with an x suffix, so 4 maps to "4x"; a
        /// multiplier outside that range is formatted when shown and not cached.
        /// </summary>
        Dictionary<int, string> _multiplierIndStrings;
        /// <summary>
        /// Grid size in cells, passed to both MatoGrid and the distortion effect so both use the
        /// same cell layout.
        /// </summary>
        private const int GRID_WIDTH = 14;
        private const int GRID_HEIGHT = 22;
        /// <summary>
        /// Starting snake length; GoToParadise also uses it as the number of point-fruit rounds it
        /// queues.
        /// </summary>
        private const int SNAKE_LENGTH = 10;
        /// <summary>
        /// Snake step interval in milliseconds, handed to the Snake constructor.
        /// </summary>
        private const int UPDATE_INTERVAL_MS = 300;
        private const Direction INITIAL_DIRECTION = Direction.Down;
        /// <summary>
        /// Start cell of the snake head, X 6 and Y 1 on the 14 by 22 grid, with INITIAL_DIRECTION
        /// as its first heading.
        /// </summary>
        private Point INITIAL_POINT = new Point(6, 1);

        /// <summary>
        /// The camera's fit-to-screen zoom is multiplied by this, so the final zoom is 90 percent
        /// of the fit value.
        /// </summary>
        private const float MAX_ZOOM = 0.9f;
        /// <summary>
        /// Zoom that Update eases toward during the fade-in; replaced in Activate by the fit zoom
        /// times MAX_ZOOM.
        /// </summary>
        private float _targetZoom = 1f;

        

        /// <summary>
        /// Base palette; FGCOLOR seeds _fgColor and the start and end colours of all three particle
        /// emitters.
        /// </summary>
        private Color BGCOLOR = Color.Black;
        private Color FGCOLOR = Color.White;

        private Color _fgColor;
        private Color _gridColor;
        
        /// <summary>
        /// Core game objects, all built on the same grid: the grid raises GridEvents to
        /// GridEventCallback, Fruits manages fruit objects, Snake moves, and SnakeController turns
        /// input into directions for the snake.
        /// </summary>
        private MatoGrid _matoGrid;
        private Fruits _fruits;
        private Snake _snake;
        private SnakeController _snakeController;

        /// <summary>
        /// Current camera zoom, written to the camera while it differs from _targetZoom.
        /// </summary>
        private float _zoom;
        /// <summary>
        /// Platform matrix used for HUD drawing (score, controls, pause button, spinner) instead of
        /// the zoomed game matrix.
        /// </summary>
        private Matrix _hudMatrix;

        /// <summary>
        /// Level definition from ILevelManager; supplies sprite-sheet and music names, colours,
        /// screen and particle effect lists, and the trail-blazer note tables.
        /// </summary>
        private Level _level;
        /// <summary>
        /// Set only in the constructor, so a screen instance plays the level that was current when
        /// it was constructed.
        /// </summary>
        private int _levelId;

        // If true, there's a platform dependent screen (i.e. the popup) currently on top of this screen.
        private bool _coveredByOSScreen;

        // If set, a popup of this type is shown when the screen becomes active.
        private Type _popupScreenType;

        /// <summary>
        /// Day counter passed to the game-over screen; it is read from settings and incremented
        /// only when the daily-reward check in SelectStartPopUpScreen runs.
        /// </summary>
        private int _playDays;

        /// <summary>
        /// Starts true, so Deactivate serializes only after Activate has cleared it; EndOfGame sets
        /// it back to true so a finished game is not saved.
        /// </summary>
        private Boolean _gameOver = true;

        /// <summary>
        /// Number of point fruit kept on the board: recomputed by RestartLevel from the fruitgarden
        /// item, used by AddDefaultFruit as the count to queue and by EatingFruit as the replenish
        /// limit.
        /// </summary>
        private int _simultaneousPointFruits = 3;

        /// <summary>
        /// Snake target length saved when a trail blazer starts, which shrinks the snake to 5;
        /// restored on trail-blazer completion, failure or a restore that finds it ended, and
        /// serialized.
        /// </summary>
        private int _snakeOriginalLength;

        /// <summary>
        /// Number of times the player has rewinded the snake.
        /// </summary>
        private int _rewindCount;

        /// <summary>
        /// Number of mystery boxes collected.
        /// </summary>
        private int _mysteryBoxesCollected;

        /// <summary>
        /// Number of mystery boxes in current game.
        /// </summary>
        private int _mysteryBoxesOffered;

        /// <summary>
        /// 150 when the headstart item level is nonzero, else 0; when nonzero, RestartLevel queues
        /// a HeadStartBox whose value is this times the score multiplier.
        /// </summary>
        private int _headStartPoints;

        /// <summary>
        /// Trail-blazer tries left: 5 after a restart or paradise entry, one less per failure, 0
        /// after a completion; at 0 or below AddSpecialFruit stops offering trail blazers.
        /// </summary>
        private int _trailBlazerAttemptsLeft;

        /// <summary>
        /// Fruit tally for the game-over screen; each point fruit adds the current fruit
        /// multiplier, not 1.
        /// </summary>
        private int _fruitCollected;

        /// <summary>
        /// Set by a FreeRewind mystery-box award and cleared when MenuExit uses the free rewind;
        /// passed to RewindUIScreen and serialized.
        /// </summary>
        private bool _freeRewindAvailable;

        /// <summary>
        /// Stored upper-cased by SetOvertakePlayer and handed with _overtakeScore to the score
        /// display in Activate.
        /// </summary>
        private string _overtakeName;

        private int _overtakeScore;

        /// <summary>
        /// Counts trail-blazer notes played; reset to 0 when a trail blazer starts.
        /// </summary>
        private int _trailBlazerSteps;

        /// <summary>
        /// Countdown in milliseconds to the next trail-blazer note; refilled by the level's
        /// TrailBlazerNoteInterval, and zeroed to play a note at once.
        /// </summary>
        private int _trailBlazerElapsed;

        /// <summary>
        /// Point fruit queued per pollenator pickup: pollenator item level plus 3.
        /// </summary>
        private int _pollenatorFruitAmount;

        /// <summary>
        /// Cosmetic talking head: on when the equipped snakehead item is talkinghead;
        /// _talkingHeadElapsed counts down a random delay, then _talkingHeadTalk requests one note
        /// through the same code that plays trail-blazer notes.
        /// </summary>
        private bool _talkingHeadActive;

        private int _talkingHeadElapsed;

        private bool _talkingHeadTalk;

        private PollenatorParticleEmitter _pollenatorParticleEffect;
        private FruitBreakParticleEmitter _fruitBreakParticleEffect;
        private SnakeTailParticleEmitter _snakeTailParticleEffect;
        /// <summary>
        /// Set by EnableParticleEffects when the level lists SnakeTrail; while set, each
        /// SnakeTailMoved event turns the tail emitter on at 16 particles per second at the tail
        /// position.
        /// </summary>
        private bool _snakeTrailEnabled;

        /// <summary>
        /// All screen effects are created in Activate and Update and PreDraw call most of them
        /// every frame; _activeEffectList decides only which are phased in for the level.
        /// </summary>
        private ScreenDistortionEffect _screenDistortionEffect;
        private ScreenLightEffect _screenLightEffect;
        private ScreenShadowEffect _screenShadowEffect;
        private ScreenScanlineRasterEffect _screenScanlineRasterEffect;
        private ScreenGameboyRasterEffect _screenGameboyRasterEffect;
        private ScreenPixelEffect _screenPixelEffect;
        private ScreenLEDRasterEffect _screenLEDRasterEffect;
        private ScreenLEDGridRasterEffect _screenLEDGridRasterEffect;
        private ScreenLCDRasterEffect _screenLCDRasterEffect;
        private ScreenRGBShiftEffect _screenRGBShiftEffect;
        private ScreenGradientEffect _screenGradientEffect;
        private ScreenBorderEffect _screenBorderEffect;
        private ScreenRollbarEffect _screenRollbarEffect;

        /// <summary>
        /// Effects phased in for the current level, rebuilt by EffectTransition; UpdateOrientation
        /// checks it to know whether fruit shadow casters are in use.
        /// </summary>
        private List<ScreenEffect> _activeEffectList;

        PointIndicators _pointIndicators;

        MysteryBoxAward _mysteryBoxAward;

        /// <summary>
        /// Spinner shown while rewinding; its DrawAlpha also darkens the back buffer in Draw.
        /// </summary>
        RewindSpinner _rewindSpinner;

        /// <summary>
        /// Holds score, fruit and both multipliers; this class reads and changes them only through
        /// it.
        /// </summary>
        ScoreDisplay _scoreHandler;

        /// <summary>
        /// Magnet power-up; its phaser runs linearly from 1, or from a restored value, down to 0
        /// over the magnet time, and Update switches the magnet off when it reaches 0.
        /// </summary>
        private FruitMagnet _fruitMagnet;
        private Phaser _fruitMagnetPhaser;

        private TrailBlazer _trailBlazer;

        /// <summary>
        /// Timer whose end calls AddSpecialFruit: first after 20000 ms from RestartLevel, then
        /// re-armed for 15000 ms by every call.
        /// </summary>
        private Phaser _specialFruitPhaser;

        /// <summary>
        /// Render targets: PreDraw draws the whole scene into InBuffer and Draw copies it to the
        /// back buffer.
        /// </summary>
        ScreenBuffers _screenBuffers;

        /// <summary>
        /// Level sprite sheet and its map from sprite name to source rectangle; the common sheet
        /// and map below hold sprites shared by all levels, such as light, glow and plasma_ball.
        /// </summary>
        private Texture2D _spriteSheet;
        private Dictionary<string, Rectangle> _spriteMap;
        private Texture2D _commonSpriteSheet;
        private Dictionary<string, Rectangle> _commonSpriteMap;

        /// <summary>
        /// Darkening while covered, from 0 to 1 in steps of 1/32 per update, so a full fade in
        /// either direction takes 32 updates.
        /// </summary>
        float pauseAlpha;
        /// <summary>
        /// Latest coveredByOtherScreen from Update; Draw hides the pause button while it is set.
        /// </summary>
        private bool _coveredByOtherScreen;
        /// <summary>
        /// Set when a touch stops a rewind; steering stays off until a touch is seen released, so
        /// the press that stopped the rewind is not also used to steer.
        /// </summary>
        private bool _disableInput;
        PauseButton _pauseButton;

        private Random _random;
        /// <summary>
        /// Sounds are loaded through IAudioPolicy and kept as integer handles in the fields below.
        /// </summary>
        private IAudioPolicy _audioPolicy;
        private int _fruitSound;
        private int _multipointSound;
        private int _multiplierSound;
        private int _crashSound;
        private int _fruitMagnetSound;
        private int _plasmaCatchSound;
        private int _fruitBombSound;
        private int _snailSound;
        private int _superSizerSound;
        private int _trailBlazerSound;
        private int _trailBlazerArrowBlinkSound;
        private int _trailBlazerCompletedSound;
        private int _trailBlazerFailedSound;
        private int _missionCompletedSound;
        private int _allMissionsCompletedSound;
        private int _mysteryBoxSound;
        private int _paradiseBonusSound;
        private int _paradiseSound;
        private int _paradiseEntrySound;
        private int _overtakeSound;
        private int _pointCubeSound;
        private int _impactShieldSound;
        private int _pollenatorSound;
        /// <summary>
        /// Twelve step sounds loaded in a fixed order; the level's TrailBlazerNoteList arrays hold
        /// indices into this list.
        /// </summary>
        private List<int> _trailBlazerStepSoundList;

        private int _backgroundMusic;

        /// <summary>
        /// Crash wave: the plasma_ball sprite drawn around its centre, scaled by _crashAnimPhaser
        /// from 0 to 20 over 3000 ms after a crash.
        /// </summary>
        Rectangle _crashAnimRect = Rectangle.Empty;
        Vector2 _crashAnimOrigin = Vector2.Zero;
        Phaser _crashAnimPhaser;

        InputAction pauseAction;

        private IMissionManager _missionManager;
        private ILevelManager _levelManager;

        private IGameState _gameState;

        private ISensorManager _sensorManager;
        /// <summary>
        /// Last orientation seen by UpdateOrientation; it starts as Unknown, so the first other
        /// orientation reported triggers a rebuild of rotatable shadow casters.
        /// </summary>
        private DeviceOrientation _orientation;

        private IStashManager _stashManager;

        private ISocialManager _socialManager;

        /// <summary>
        /// Pending fruit held as two index-aligned lists: types here and lifetime values (-1, or
        /// e.g. 7000 for special fruit) in _fruitsToAddExpiryTime; QueueFruit and DequeueFruit
        /// always insert and remove at the same index in both.
        /// </summary>
        private List<FruitType> _fruitsToAdd;
        private List<int> _fruitsToAddExpiryTime;
        /// <summary>
        /// Delay in milliseconds between placed fruit: 30 at the start, plus 5 per placed fruit
        /// until it reaches 500, reset to 30 when the queue empties and raised to at least 200 by a
        /// pollenator.
        /// </summary>
        private int _fruitToAddInterval = 30;
        /// <summary>
        /// Countdown to the next dequeue; a fruit bomb or pollenator sets it to 1000 to hold new
        /// fruit back for a second.
        /// </summary>
        private int _fruitToAddElapsed;

        /// <summary>
        /// Id of the snake-head light; the same id is re-added after every shadow-effect Reset and
        /// moved each update.
        /// </summary>
        private int _snakeHeadLightId = 1;

        /// <summary>
        /// Full-screen white fade for paradise entry, 0 to 1 over 1000 ms; while it has not ended a
        /// paradise entry is in progress, and once it has ended at 1 Update calls GoToParadise,
        /// which resets it to 0.
        /// </summary>
        private Phaser _gridFullWhitePhaser;

        Vector2 _missionCompletedInd = new Vector2(0f, 30f);

        /// <summary>
        /// Paradise bonus as a fraction of the current score, indexed by the rewind count clamped
        /// to the last entry: 0 rewinds give 1.0, 3 give 0.5, and 11 or more give 0.1.
        /// </summary>
        private float[] _paradiseBonusTable = { 1f, 0.8f, 0.6f, 0.5f, 0.45f, 0.4f, 0.35f, 0.3f, 0.25f, 0.2f, 0.15f, 0.1f };

        /// <summary>
        /// Optional level decoration drawn in PreDraw on layer 1 or 2; a rotation of -1 means use
        /// the device's draw rotation and scale instead.
        /// </summary>
        Rectangle _specialGraphicRect = Rectangle.Empty;
        Vector2 _specialGraphicOrigin = Vector2.Zero;
        Vector2 _specialGraphicPosition = Vector2.Zero;
        Vector2 _specialGraphicScale = Vector2.One;
        Single _specialGraphicRotation;

        public MatoPeliScreen() : base(false)
        {
            // The constructor runs before the screen has a ScreenManager, so the level id comes
            // through the static global service lookup.
            _levelId = GetCurrentlyPlayingLevel();

            // TransitionPosition over these 2.5 seconds also drives the cubic zoom-in in Update.
            TransitionOnTime = TimeSpan.FromSeconds(2.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            EnabledGestures |= GestureType.Tap;

            pauseAction = new InputAction(
                    new Buttons[]
                    {
                         Buttons.Start,
                         Buttons.Back
                    },
                    new Keys[]
                    {
                        Keys.Escape
                    }, true);

            _coveredByOSScreen = false;
        }

        public void SetOvertakePlayer(string overtakeName, int overtakeScore)
        {
            // Must be called before Activate, which passes the stored name and score to the score
            // display; the name is upper-cased here, so a null name throws.
            _overtakeName = overtakeName.ToUpper();
            _overtakeScore = overtakeScore;
        }

        public static Int32 GetCurrentlyPlayingLevel()
        {
            // Static so the constructor can use it; it reads IGameState from the global game's
            // services rather than from ScreenManager.
            IGameState gameState = (IGameState)PlatformSupport.GlobalData.RenlevanGame.Services.GetService(typeof(IGameState));
            return gameState.GetCurrentlyPlayingLevel();
        }

        /// <summary>
        /// Full setup runs only when the instance was not preserved; a preserved reactivation only
        /// re-enables input.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);

            _disableInput = false;

            if (!instancePreserved)
            {
                // Kept if already present, so a second non-preserved activation reuses the content
                // manager unless Dispose has nulled it.
                if (_content == null)
                {
                    _content = new ContentManager(ScreenManager.Game.Services, ScreenManager.Game.Content.RootDirectory);
                }

                _random = new Random();

                _fgColor = FGCOLOR;

                GraphicsDevice device = ScreenManager.GraphicsDevice;
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

                _levelManager = (ILevelManager)ScreenManager.Game.Services.GetService(typeof(ILevelManager));
                _level = _levelManager.GetLevel(_levelId);

                _hudMatrix = _camera.GetPlatformMatrix();

                _sensorManager = (ISensorManager)ScreenManager.Game.Services.GetService(typeof(ISensorManager));
                _orientation = DeviceOrientation.Unknown;

                _stashManager = (IStashManager)ScreenManager.Game.Services.GetService(typeof(IStashManager));
                _socialManager = (ISocialManager)ScreenManager.Game.Services.GetService(typeof(ISocialManager));
                // Social events arrive in SocialManagerCallback, which pauses this screen while an
                // authentication request is shown; Dispose removes the callback.
                _socialManager.SetClientCallback(new EventHandler<SocialEvent>(SocialManagerCallback));

                _scoreFont = _content.Load<SpriteFont>("Fonts/snake_score");
                _multiplierFont = _content.Load<SpriteFont>("Fonts/snake_multiplier");

                // Sheet and map share the level's SpriteSheetName suffix, so each level needs both
                // assets under matching names.
                _spriteSheet = _content.Load<Texture2D>("Graphics/spritesheet_game_" + _level.SpriteSheetName);
                _spriteMap = _content.Load<Dictionary<string, Rectangle>>("Graphics/spritemap_game_" + _level.SpriteSheetName);

                _commonSpriteSheet = _content.Load<Texture2D>("Graphics/spritesheet_game_common");
                _commonSpriteMap = _content.Load<Dictionary<string, Rectangle>>("Graphics/spritemap_game_common");

                // Create string cache for point and multiplier indicators.
                _pointIndStrings = new Dictionary<int, string>();
                // E.g. 7 maps to "7" and 35 to "35"; 23 is not cached here and is added by
                // EatingFruit the first time a multiplier of 23 is shown.
                for (int cnt = 1; cnt <= 20; cnt++) { _pointIndStrings.Add(cnt, cnt.ToString()); }
                for (int cnt = 25; cnt <= 100; cnt += 5) { _pointIndStrings.Add(cnt, cnt.ToString()); }

                _multiplierIndStrings = new Dictionary<int, string>();
                for (int cnt = 2; cnt <= 30; cnt++) { _multiplierIndStrings.Add(cnt, cnt.ToString() + "x"); }

                _screenBuffers = new ScreenBuffers(device, 30, 5, 90);

                _screenDistortionEffect = new ScreenDistortionEffect(device, spriteBatch, GRID_WIDTH, GRID_HEIGHT);

                _screenLightEffect = new ScreenLightEffect(device, spriteBatch);

                // The shadow effect gets the common light sprite for drawing its light sources.
                _screenShadowEffect = new ScreenShadowEffect(device, spriteBatch, _commonSpriteSheet, _commonSpriteMap["light"]);
                _screenShadowEffect.LoadContent(_content);
                
                _screenScanlineRasterEffect = new ScreenScanlineRasterEffect(device, spriteBatch);
                _screenScanlineRasterEffect.LoadContent(_content);
                _screenPixelEffect = new ScreenPixelEffect(device, spriteBatch);

                _screenLEDRasterEffect = new ScreenLEDRasterEffect(device, spriteBatch);
                _screenLEDRasterEffect.LoadContent(_content);
                
                _screenLEDGridRasterEffect = new ScreenLEDGridRasterEffect(device, spriteBatch);
                _screenLEDGridRasterEffect.LoadContent(_content);

                _screenLCDRasterEffect = new ScreenLCDRasterEffect(device, spriteBatch);
                _screenLCDRasterEffect.LoadContent(_content);

                _screenGameboyRasterEffect = new ScreenGameboyRasterEffect(device, spriteBatch);
                _screenGameboyRasterEffect.LoadContent(_content);

                _screenRGBShiftEffect = new ScreenRGBShiftEffect(device, spriteBatch);

                // The gradient starts with all three colours black; EffectTransition fades it to
                // the level's top, middle and bottom colours over 2000.
                _screenGradientEffect = new ScreenGradientEffect(device, spriteBatch, Color.Black, Color.Black, Color.Black, _level.BgTopRatio, _level.BgMidRatio, _level.BgBottomRatio, _level.RotateGradient, _level.RotateFadeInTime);

                _screenRollbarEffect = new ScreenRollbarEffect(device, spriteBatch);

                _fruitBreakParticleEffect = new FruitBreakParticleEmitter(ScreenManager.Game);
                // Every emitter starts with no continuous emission; fruit and pollenator particles
                // come only from Burst, and the tail emitter's rate is raised by SnakeTailMoved
                // events.
                _fruitBreakParticleEffect.ParticlesPerSecond = 0;
                _fruitBreakParticleEffect.Initialize();
                _fruitBreakParticleEffect.startColor = FGCOLOR;
                _fruitBreakParticleEffect.endColor = FGCOLOR;
                _fruitBreakParticleEffect.LoadContent();

                _snakeTailParticleEffect = new SnakeTailParticleEmitter(ScreenManager.Game);
                _snakeTailParticleEffect.ParticlesPerSecond = 0;
                _snakeTailParticleEffect.Initialize();
                _snakeTailParticleEffect.startColor = FGCOLOR;
                _snakeTailParticleEffect.endColor = FGCOLOR;
                _snakeTailParticleEffect.LoadContent();
                _snakeTrailEnabled = false;

                _pollenatorParticleEffect = new PollenatorParticleEmitter(ScreenManager.Game);
                _pollenatorParticleEffect.ParticlesPerSecond = 0;
                _pollenatorParticleEffect.Initialize();
                _pollenatorParticleEffect.startColor = FGCOLOR;
                _pollenatorParticleEffect.endColor = FGCOLOR;
                _pollenatorParticleEffect.LoadContent();

                _activeEffectList = new List<ScreenEffect>();

                _talkingHeadActive = (_stashManager.GetActiveItem("snakehead") == "talkinghead");
                // First talking-head delay is random up to 10000 ms; later delays in Update are up
                // to 30000 ms.
                _talkingHeadElapsed = _random.Next(10000);

                _audioPolicy = (IAudioPolicy)ScreenManager.Game.Services.GetService(typeof(IAudioPolicy));
                _fruitSound = _audioPolicy.LoadSound("fruit", false);
                _multipointSound = _audioPolicy.LoadSound("multipoint", false);
                _multiplierSound = _audioPolicy.LoadSound("multiplier", false);
                _fruitBombSound = _audioPolicy.LoadSound("fruitbomb", false);
                _snailSound = _audioPolicy.LoadSound("snail", false);
                _superSizerSound = _audioPolicy.LoadSound("supersizer", false);
                _crashSound = _audioPolicy.LoadSound("crash", false);
                _fruitMagnetSound = _audioPolicy.LoadSound("fruitmagnet", false);
                _plasmaCatchSound = _audioPolicy.LoadSound("plasmacatch", false);
                _paradiseBonusSound = _audioPolicy.LoadSound("paradisebonus", false);
                _pollenatorSound = _audioPolicy.LoadSound("pollenator", false);
                _trailBlazerSound = _audioPolicy.LoadSound("trailblazer", false);
                // Order matters: the level's note lists refer to these sounds by index 0 to 11.
                _trailBlazerStepSoundList = new List<int>();
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_c", false));
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_cup", false));
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_d", false));
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_dup", false));
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_e", false));
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_f", false));
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_fup", false));
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_g", false));
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_gup", false));
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_a", false));
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_aup", false));
                _trailBlazerStepSoundList.Add(_audioPolicy.LoadSound("trailblazer_step_b", false));
                
                _trailBlazerArrowBlinkSound = _audioPolicy.LoadSound("trailblazer_arrow", false);
                _trailBlazerCompletedSound = _audioPolicy.LoadSound("trailblazer_completed", false);
                _trailBlazerFailedSound = _audioPolicy.LoadSound("trailblazer_failed", false);
                _pointCubeSound = _audioPolicy.LoadSound("pointcube", false);
                _impactShieldSound = _audioPolicy.LoadSound("impact", false);
                _paradiseEntrySound = _audioPolicy.LoadSound("paradise_entry", false);

                _mysteryBoxSound = _audioPolicy.LoadSound("mysterybox", true);
                _missionCompletedSound = _audioPolicy.LoadSound("mission_completed", true);
                _allMissionsCompletedSound = _audioPolicy.LoadSound("all_missions_completed", true);
                _paradiseSound = _audioPolicy.LoadSound("paradise_delay", true);

                _overtakeSound = _audioPolicy.LoadSound("overtake", true);

                // Starts the level's song; the volume is later lowered on paradise entry and
                // raised again in GoToParadise.
                _backgroundMusic = _audioPolicy.LoadSong("Music/" + _level.MusicName);
                _audioPolicy.SetSongVolume(1f, 3000);
                _audioPolicy.PlaySong(_backgroundMusic, true, false);

                _missionManager = (IMissionManager)ScreenManager.Game.Services.GetService(typeof(IMissionManager));
                // Completed missions are reported to MissionCompleted; Dispose clears this client
                // event.
                _missionManager.SetClientEvent(new System.EventHandler<MissionEvent>(this.MissionCompleted));

                // Grid events go to GridEventCallback; the grid is created before Fruits, Snake
                // and FruitMagnet because all of them are built on it.
                _matoGrid = new MatoGrid(device, GRID_WIDTH, GRID_HEIGHT, _spriteSheet, _spriteMap, new EventHandler<GridEvent>(this.GridEventCallback), _level.AllowSmoothRotation);
                _matoGrid.CreateGridDrawPositions(_level.DrawFullScreenGrid);

                _fruits = new Fruits(_matoGrid, _spriteMap, _level.WobbleTime, _level.FruitObjectColor);

                _snake = new Snake(_matoGrid, SNAKE_LENGTH, UPDATE_INTERVAL_MS, INITIAL_POINT, INITIAL_DIRECTION, _spriteSheet, _spriteMap, _commonSpriteSheet, _commonSpriteMap);

                _snakeController = new SnakeController(_snake, _camera, device, _commonSpriteSheet, _commonSpriteMap);

                // Control preferences with their defaults; MenuExit re-reads the same keys one at
                // a time when an options popup reports a change.
                Int32 pref_controlDivider = Settings.ReadSetting<Int32>("controldivider", 0);
                Int32 pref_controlScheme = Settings.ReadSetting<Int32>("controlscheme", 0);
                Int32 pref_controlVisibility = Settings.ReadSetting<Int32>("controlvisibility", 1);
                Int32 pref_dPadButtonScale = Settings.ReadSetting<Int32>("dpadbuttonscale", 3);
                Int32 pref_swipeSensitivity = Settings.ReadSetting<Int32>("swipesensitivity", 3);
                
                _snakeController.SetControlScheme((SnakeController.DividerPoint)pref_controlDivider, (SnakeController.Scheme)pref_controlScheme, (SnakeController.Visibility)pref_controlVisibility);
                _snakeController.SetDPadScale(pref_dPadButtonScale);
                _snakeController.SetSwipeSensitivity(pref_swipeSensitivity);

                _fruitMagnet = new FruitMagnet(device, spriteBatch, _content, _level.PlasmaBallColor, _level.EffectColor, _level.EffectBlendState, false, _spriteSheet, _spriteMap, _commonSpriteSheet, _commonSpriteMap, _matoGrid, _snake, _fruits, 128f, 64f, 7, _level.DrawLines, _level.DrawSprites, _level.DrawEndPoints);
                _fruitMagnetPhaser = new Phaser();
                
                // Crash wave sprite and its centre, e.g. a 64 by 64 rectangle gives an origin of
                // (32, 32).
                _crashAnimRect = _commonSpriteMap["plasma_ball"];
                _crashAnimOrigin = new Vector2(_crashAnimRect.Width / 2, _crashAnimRect.Height / 2);

                _crashAnimPhaser = new Phaser();
                // A zero-length run at 0; DrawCrashWave draws only while this phaser has not
                // ended, and SnakeCrashed restarts it.
                _crashAnimPhaser.StartFloatPhaser(0, 0, 0f, Phaser.PhaseFunction.Linear);

                _trailBlazer = new TrailBlazer(device, spriteBatch, _content, _spriteSheet, _spriteMap, _level.TrailBlazerGraphicKeyBase, _matoGrid, _scoreFont, _level.TrailBlazerColor, _level.TrailBlazerBlendState);

                _specialFruitPhaser = new Phaser();

                _gridFullWhitePhaser = new Phaser();
                // A zero-length run at 0 so the white overlay starts invisible and
                // IsEnteringParadise starts false.
                _gridFullWhitePhaser.StartFloatPhaser(0, 0f, 0f, Phaser.PhaseFunction.Linear);

                _pointIndicators = new PointIndicators(device, _commonSpriteSheet, _commonSpriteMap["glow"], spriteBatch, new Vector2(0,-80f));

                _rewindSpinner = new RewindSpinner(_commonSpriteSheet, _commonSpriteMap, ScreenManager.Font);

                _pauseButton = new PauseButton(_commonSpriteSheet, _commonSpriteMap);

                // Score display; the level supplies the colours of score, score multiplier, fruit,
                // fruit multiplier and overtake text.
                _scoreHandler = new ScoreDisplay(_scoreFont, _multiplierFont, new Vector2(16f), new Vector2(10f), new Vector2(0.8f), new Vector2(0.7f), new Vector2(0.8f));
                _scoreHandler.SetColors(_level.ScoreDisplayColor, _level.ScoreXDisplayColor, _level.FruitDisplayColor, _level.FruitXDisplayColor, _level.OverTakeColor);
                // FriendOvertaken is called back when the display reports the stored overtake
                // score passed; Dispose clears this info.
                _scoreHandler.SetOvertakeInfo(_overtakeName, _overtakeScore, ScreenManager.Font, new EventHandler<EventArgs>(this.FriendOvertaken));

                _fruitsToAdd = new List<FruitType>();
                _fruitsToAddExpiryTime = new List<int>();

                // Item-based values are computed once per activation and reused by RestartLevel
                // and EatingFruit.
                _headStartPoints = GetHeadStartPoints();
                _pollenatorFruitAmount = GetPollenatorFruitAmount();
                
                Vector2 gridSize = _matoGrid.GetGridDrawSize();
                // E.g. a fit zoom of 2.0 gives a target of 1.8; Update eases _zoom up to it during
                // the fade-in.
                _targetZoom = _camera.GetZoomToFitNative((int)gridSize.X, (int)gridSize.Y) * MAX_ZOOM;

                _fruitMagnet.Reset();
                
                // The grid rectangle is computed at _targetZoom, not the current _zoom, so the
                // border matches the final view while the zoom is still animating.
                Vector2 gridDrawMin = _camera.NativeToGameCustomZoom(_matoGrid.GetGridTopLeft(), _targetZoom);
                Vector2 gridDrawSize = _camera.NativeToGameCustomZoomNoOrigin(gridSize, _targetZoom);
                Rectangle gridDrawRectangle = new Rectangle((int)gridDrawMin.X, (int)gridDrawMin.Y, (int)gridDrawSize.X, (int)gridDrawSize.Y);

                _screenBorderEffect = new ScreenBorderEffect(device, spriteBatch, _level.BorderColor, gridDrawRectangle);

                // With no origin in the level the sprite rotates about its centre, e.g. a 64 by 32
                // rectangle gives (32, 16).
                if (_level.SpecialGraphicName != null)
                {
                    _specialGraphicRect = _spriteMap[_level.SpecialGraphicName];

                    if (_level.SpecialGraphicOrigin == Vector2.Zero)
                        { _specialGraphicOrigin = new Vector2((_specialGraphicRect.Width * 0.5f), (_specialGraphicRect.Height * 0.5f)); }
                    else
                        { _specialGraphicOrigin = _level.SpecialGraphicOrigin; }

                    _specialGraphicPosition = _level.SpecialGraphicPosition;
                    _specialGraphicScale = _level.SpecialGraphicScale;
                    _specialGraphicRotation = _level.SpecialGraphicRotation;
                }

                Boolean pref_controlSchemeExist = Settings.ExistsSetting<Int32>("controlscheme");

                _popupScreenType = null;
               
                _gameState = (IGameState)ScreenManager.Game.Services.GetService(typeof(IGameState));
                // Deserialize reports whether saved session data was found; on the other path
                // Unserialize is called before starting fresh.
                Boolean startupWithSavedState = _gameState.Deserialize();

                // Control scheme chosen and saved state found => continue the previous game.
                if ((pref_controlSchemeExist == true) && (startupWithSavedState == true))
                {
                    // RestartLevel first puts grid, snake, effects and score into a clean state,
                    // then Deserialize overwrites them with the saved values.
                    RestartLevel();
                    Deserialize();

                    // A restored game never starts running at once: a crashed snake reopens the
                    // rewind popup, anything else the pause popup.
                    if (_snake.GetState() == Snake.State.Crashed)
                        { _popupScreenType = typeof(RewindUIScreen); }
                    else
                        { _popupScreenType = typeof(PauseUIScreen); }
                }
                else
                {
                    _gameState.Unserialize();

                    // A new game needs RestartLevel before AddDefaultFruit, because RestartLevel
                    // sets _simultaneousPointFruits, the number of point fruit queued.
                    RestartLevel();
                    AddDefaultFruit();

                    _missionManager.ActionDone(Mission.Action.GamesStarted);

                    // The mystery-box award object is created only on the new-game path; Dispose,
                    // Update and PreDraw check it for null.
                    _mysteryBoxAward = new MysteryBoxAward(ScreenManager.Font, _scoreFont, _multiplierFont, MysteryBoxAwarded, _level.IndGlowColor, _level.IndGlowScale);
                    _mysteryBoxAward.LoadContent(_content);

                    // Only chooses the popup; StartupPopup opens it from Update once the screen is
                    // active.
                    SelectStartPopUpScreen();
                }

                // From here Deactivate will save the session until EndOfGame sets the flag again.
                _gameOver = false;

                _screenLightEffect.LoadContent(_content);
                _screenDistortionEffect.LoadContent(_content);
            }
        }

        private void SelectStartPopUpScreen()
        {
            // Checks run in priority order and each one sets _popupScreenType only while it is
            // still null, so the first match wins: control selection, then frg, then daily reward,
            // then interstitial ad.
            Boolean pref_controlSchemeExist = Settings.ExistsSetting<Int32>("controlscheme");
            if (pref_controlSchemeExist == false)
            {
                if (_popupScreenType == null)
                    { _popupScreenType = typeof(SelectControlScreen); }
            }


            // FRG has priority over the daily reward screen
            Int32 inputValueFrg;
            if (_popupScreenType == null)
            {
                // Any nonzero frg setting selects the FRG popup ahead of the daily reward.
                inputValueFrg = Settings.ReadSetting<Int32>("frg", 0);
                if (inputValueFrg != 0)
                    { _popupScreenType = typeof(FRGUIScreen); }
            }

            
            if (_popupScreenType == null)
            {
                // if next play day...
                int todayInt = DateTime.Today.DayOfYear;
                // A day counts as new when today's day-of-year differs from lastrewardday;
                // playdays is then incremented and saved here, while lastrewardday is not written
                // in this method.
                int lastdayInt = Settings.ReadSetting<Int32>("lastrewardday", 0);

                _playDays = Settings.ReadSetting<Int32>("playdays", 1);

                if (todayInt != lastdayInt)
                {
                    _playDays++;
                    Settings.WriteSetting<Int32>("playdays", _playDays);
                    _popupScreenType = typeof(DailyRewardUIScreen);
                }
            }


            // if still not set, check for interstitial ad
            if (_popupScreenType == null)
            {
                Boolean caInterval = false;
                DateTime dtNow = DateTime.Now;
                // The ad popup is chosen only while a stored expiry time lies after now; a value
                // that fails to parse is removed so the parse is not repeated on later starts.
                String caInt_expTimeStr = Settings.ReadSetting<String>("expirytime_interstitialad", null);
                if (caInt_expTimeStr != null)
                {
                    try
                    {
                        DateTime expTime = DateTime.Parse(caInt_expTimeStr);
                        if (expTime.CompareTo(dtNow) > 0) { caInterval = true; }
                    }
                    catch (Exception)
                    {
                        Settings.RemoveSetting<String>("expirytime_interstitialad");
                    }
                }
                if (caInterval) { _popupScreenType = typeof(InterstitialAdUIScreen); }
            }
        }

        private void StartupPopup()
        {
            // Called every active update; it opens the chosen popup once and clears
            // _popupScreenType, so later updates do nothing until a new type is set.
            if (_popupScreenType != null)
            {
                IScreenFactory screenFactory = (IScreenFactory)ScreenManager.Game.Services.GetService(typeof(IScreenFactory));

                PhoneUIScreen popUp = (PhoneUIScreen)screenFactory.CreateScreen(_popupScreenType);
                popUp.SetClientEvent(new EventHandler<MenuEvent>(this.MenuExit));

                // The rewind popup needs the rewind count and free-rewind state before it is
                // added.
                if (_popupScreenType == typeof(RewindUIScreen))
                    { ((RewindUIScreen)popUp).SetRewindParams(_rewindCount, _freeRewindAvailable); }

                ScreenManager.AddScreen(popUp, null);

                _popupScreenType = null;
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();

            // Saves only a game in progress; together with the saved-state path in Activate this
            // lets the game be resumed after the app is deactivated.
            if (!_gameOver)
            {
                Serialize();
            }
        }

        public override void Unload()
        {
            // Detaches callbacks and unloads content before the base class unloads.
            Dispose();

            base.Unload();
        }

        /// <summary>
        /// Long-lived services and helpers keep the callbacks registered in Activate, so each is
        /// cleared here to stop them calling into this unloaded screen; null checks cover an
        /// Activate that did not get that far.
        /// </summary>
        private void Dispose()
        {
            if (_scoreHandler != null)
                { _scoreHandler.SetOvertakeInfo(null, 0, null, null); }

            if (_specialFruitPhaser != null)
                { _specialFruitPhaser.SetPhaserEndedEvent(null); }

            if (_matoGrid != null)
                { _matoGrid.SetGridEvent(null); }

            if (_missionManager != null)
                { _missionManager.SetClientEvent(null); }

            if (_mysteryBoxAward != null)
                { _mysteryBoxAward.SetClientEvent(null); }

            // A new delegate for the same method and target compares equal to the one registered
            // in Activate, so it can be used to remove it.
            if (_socialManager != null)
                { _socialManager.RemoveClientCallback(new EventHandler<SocialEvent>(this.SocialManagerCallback)); }

            if (_content != null)
            {
                _content.Unload();
                _content = null;
            }
        }

        /// <summary>
        /// Trail blazer, snake and fruit write their own parts, then this method fills the shared
        /// SerializeData and calls _gameState.Serialize only after every field is set.
        /// </summary>
        public void Serialize()
        {
            _trailBlazer.WriteSerializedData();

            _snake.WriteSerializedData();
            _fruits.WriteSerializedData();

            SerializeData data = _gameState.GetGameStateData();

            data.TrailBlazerWasActive = _trailBlazer.IsActive;

            data.GamePointsCollected = _scoreHandler.Score;
            data.GameScoreMultiplier = _scoreHandler.ScoreMultiplier;

            data.GameFruitCollected = _fruitCollected;

            data.GameRewindCount = _rewindCount;
            data.GameFreeRewindAvailable = _freeRewindAvailable;
            data.GameSnakeOriginalLength = _snakeOriginalLength;

            data.GameMysteryBoxesOffered = _mysteryBoxesOffered;

            // Fruit is saved as currency balance through the game state, separate from the session
            // data.
            _gameState.SetCurrency(_scoreHandler.Fruit);

            // A running white fade means paradise entry was under way; Deserialize restarts the
            // fade from this flag.
            if (!_gridFullWhitePhaser.IsEnded())
                { data.GameToParadise = true; }

            if (_fruitMagnet.IsActive())
            {
                data.MagnetActiveValue = _fruitMagnetPhaser.CurrentFloat;
                data.MagnetElapsedTime = _fruitMagnetPhaser.ElapsedTime;
            }
            else
            {
                // -1 marks no active magnet; Deserialize checks for exactly this value.
                data.MagnetElapsedTime = -1; // no magnet
            }

            data.FruitAddQueue = _fruitsToAdd;
            data.FruitAddLifeTime = _fruitsToAddExpiryTime;
            
            _gameState.Serialize();
        }
        
        public void Deserialize()
        {
            // Board, magnet links, shadows and grid are cleared first so restored fruit does not
            // mix with fruit from RestartLevel.
            _fruits.RemoveAllFruits();
            _fruitMagnet.RemoveAllFruitConnections();
            _screenShadowEffect.Reset();
            
            _matoGrid.ResetGrid();

            _snake.ReadSerializedData();
            _fruits.ReadSerializedData();

            // Shadow Reset removed the head light, so it is added again at the restored head
            // position.
            _screenShadowEffect.AddLightSource(_snakeHeadLightId, _snake.GetHeadDrawPosition(), Color.OrangeRed, 200f);
            
            // Restored fruit are walked by index until GetFruitObject returns null, and each gets
            // new shadow casters for its type and the current orientation.
            int orderInt = 0;

            FruitObject fruitObj = _fruits.GetFruitObject(orderInt);
            while (fruitObj != null)
            {
                List<List<Vector2>> shadowCasterList = _fruits.GetShadowCasterList(fruitObj.FruitObjectType, _sensorManager.GetOrientationMatrix());
                foreach (List<Vector2> shadowCaster in shadowCasterList)
                {
                    int shadowCasterId = _fruits.GetUniqueId();
                    _screenShadowEffect.AddShadowCaster(shadowCasterId, shadowCaster, fruitObj.AttachedMatoObject.DrawPosition);
                    fruitObj.AddShadowCasterId(shadowCasterId);
                }

                orderInt++;
                fruitObj = _fruits.GetFruitObject(orderInt);
            }

            SerializeData data = _gameState.GetGameStateData();

            _scoreHandler.SetScore(data.GamePointsCollected);
            _scoreHandler.SetScoreMultiplier(data.GameScoreMultiplier);

            _fruitCollected = data.GameFruitCollected;

            // Fruit comes from the currency balance, the fruit multiplier from the current item
            // level, not from the session data.
            _scoreHandler.SetFruit(_gameState.GetCurrencyBalance());
            _scoreHandler.SetFruitMultiplier(GetStartupFruitMultiplier());

            _rewindCount = data.GameRewindCount;
            _freeRewindAvailable = data.GameFreeRewindAvailable;
            _snakeOriginalLength = data.GameSnakeOriginalLength;

            _mysteryBoxesOffered = data.GameMysteryBoxesOffered;

            // Restarts the paradise fade from 0, so a session saved during entry reaches paradise
            // one second after resuming.
            if (data.GameToParadise != false)
                { _gridFullWhitePhaser.StartFloatPhaser(1000, 0f, 1f, Phaser.PhaseFunction.Linear); }

            Int32 magnetElapsedTime = data.MagnetElapsedTime;
            if (magnetElapsedTime != -1)
            {
                // Defaults only; GetFruitMagnetTimeAndRadius overwrites both from the item level.
                int magnetTime = 20000;
                int trackRadius = 31;

                GetFruitMagnetTimeAndRadius(out magnetTime, out trackRadius);

                _fruitMagnet.SetMagnetRange(trackRadius);
                _fruitMagnet.SetTrackingRange(trackRadius * 2);
                _fruitMagnet.SetActive(true);
                // The phaser continues for the remaining time from the saved value, e.g. a 15000
                // ms magnet saved at 6000 ms elapsed and value 0.6 runs 9000 ms from 0.6 to 0.
                _fruitMagnetPhaser.StartFloatPhaser(magnetTime - magnetElapsedTime, data.MagnetActiveValue, 0f, Phaser.PhaseFunction.Linear);
            }

            _fruitsToAdd = data.FruitAddQueue;
            _fruitsToAddExpiryTime = data.FruitAddLifeTime;

            _trailBlazer.ReadSerializedData();
            
            // If a trail blazer was running when saved but is not active after restore, normal
            // play resumes: default fruit is queued and the snake's pre-trail-blazer length
            // restored.
            if ((data.TrailBlazerWasActive == true) && (_trailBlazer.IsActive == false))
            {
                AddDefaultFruit();
                _snake.TargetLength = _snakeOriginalLength;
            }
        }

        public override void Pause()
        {
            // Only an active screen opens the pause popup, so a pause while a popup is on top adds
            // no second one.
            if (IsActive)
            {
                PauseUIScreen popUp = new PauseUIScreen();
                popUp.SetClientEvent(new EventHandler<MenuEvent>(this.MenuExit));
                
                ScreenManager.AddScreen(popUp, null);
            }
        }

        private void AddDefaultFruit()
        {
            // Each point fruit is pushed to the front of the queue, so they are placed before
            // anything already queued.
            for (int cnt = 0; cnt < _simultaneousPointFruits; cnt++)
            {
                QueueFruit(FruitType.Point, -1, true);
            }
        }

        /// <summary>
        /// Resets per-game counters, grid, snake, shadows and effects for a new or restarted game;
        /// it does not queue point fruit, so callers follow it with AddDefaultFruit or a restore.
        /// </summary>
        private void RestartLevel()
        {
            _scoreHandler.SetFruit(_gameState.GetCurrencyBalance());
            _scoreHandler.SetScore(0);
            _scoreHandler.SetScoreMultiplier(GetStartupScoreMultiplier());
            _scoreHandler.SetFruitMultiplier(GetStartupFruitMultiplier());

            _simultaneousPointFruits = GetSimultaneousPointFruits();

            _rewindCount = 0;

            _trailBlazerAttemptsLeft = 5;

            _mysteryBoxesCollected = 0;
            _mysteryBoxesOffered = 0;

            _fruitCollected = 0;

            _matoGrid.CreateEmptyGrid();

            _snakeTailParticleEffect.ParticlesPerSecond = 0;
            _snakeTrailEnabled = false;

            _screenShadowEffect.Reset();

            // First special fruit comes 20000 ms after a restart; AddSpecialFruit then re-arms it.
            _specialFruitPhaser.StartIntPhaser(0, 20000, 0, 1, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, new EventHandler<EventArgs>(this.AddSpecialFruit));

            _snake.InitializeSnake();

            // Shadow Reset above removed the head light, so it is added again after the snake is
            // initialized.
            _screenShadowEffect.AddLightSource(_snakeHeadLightId, _snake.GetHeadDrawPosition(), Color.OrangeRed, 200f);
            EffectTransition();

            // Queued after the shadow and effect setup; a following AddDefaultFruit pushes its
            // point fruit in front of it.
            if (_headStartPoints != 0)
                { QueueFruit(FruitType.HeadStartBox, -1, true); }
        }

        private void EndOfGame()
        {
            if (_trailBlazer != null)
            {
                _trailBlazer.SaveData();
            }

            // Play count and score sum are read and written inside one atomic settings block so
            // both totals are updated together.
            Settings.BeginAtomicSetting(true);

            // E.g. a stored playcount of 9 becomes 10 and is passed to the game-over screen.
            Int32 totalPlayCount = Settings.ReadAtomicSetting<Int32>("playcount", 0) + 1;
            Int32 totalScore = Settings.ReadAtomicSetting<Int32>("sumscores", 0) + _scoreHandler.Score;

            Settings.WriteAtomicSetting<Int32>("playcount", totalPlayCount);
            Settings.WriteAtomicSetting<Int32>("sumscores", totalScore);

            Settings.EndAtomicSetting();

            // Saved session data is dropped so the next Activate starts a new game, and the fruit
            // earned is kept as currency.
            _gameState.Unserialize();
            _gameState.SetCurrency(_scoreHandler.Fruit);

            _gameOver = true;

            _missionManager.ActionDone(Mission.Action.GamesFinished);
            // Mission progress is saved once per finished game.
            _missionManager.Serialize();

            ScreenManager.AddScreen(new GameOverUIScreen(new EventHandler<MenuEvent>(this.MenuExit), _fruitCollected, _scoreHandler.Score, _rewindCount, _mysteryBoxesCollected, totalPlayCount, _playDays), PlayerIndex.One);
        }

        private void GetFruitMagnetTimeAndRadius(out Int32 time, out Int32 radius)
        {
            // Tables are indexed by the fruitmagnet item level, so levels 0 to 5 are valid; level
            // 0 gives 10000 ms and radius 46, level 3 gives 17500 ms and 88.
            Int32[] magnetTimeTable = { 10000, 12500, 15000, 17500, 20000, 25000 };
            Int32[] magnetRadiusTable = { 46, 65, 65, 88, 88, 94 };

            int itemLevel = _stashManager.GetItemLevel("fruitmagnet");

            time = magnetTimeTable[itemLevel];
            radius = magnetRadiusTable[itemLevel];
        }

        private Int32 GetSuperSizerGrowth()
        {
            // Growth by supersizer item level 0 to 5, e.g. level 3 grows the snake by 12.
            Int32[] superSizerGrowthTable = { 3, 5, 8, 12, 18, 25 };

            int itemLevel = _stashManager.GetItemLevel("supersizer");
            int superSizerGrowthAmount = superSizerGrowthTable[itemLevel];

            return superSizerGrowthAmount;
        }

        private void GetSnailSpeedDamp(out float speedDecreasePercent, out Int32 dampDuration)
        {
            // Snail effect by item level 0 to 5, e.g. level 2 slows by 0.09 with a damper duration
            // of 2000.
            float[] speedDecreasePercentTable = { 0.05f, 0.07f, 0.09f, 0.12f, 0.15f, 0.2f };
            Int32[] dampDurationTable = { 1500, 2000, 2000, 2500, 2500, 3000 };

            int itemLevel = _stashManager.GetItemLevel("snail");

            speedDecreasePercent = speedDecreasePercentTable[itemLevel];
            dampDuration = dampDurationTable[itemLevel];
        }

        private int GetStartupScoreMultiplier()
        {
            int scoreMultiplier = 0;
            int itemLevel = _stashManager.GetItemLevel("scoremultiplier");
            // Item level plus 1, so level 0 starts at multiplier 1 and level 2 at 3.
            scoreMultiplier = itemLevel + 1;

            return scoreMultiplier;
        }

        private int GetStartupFruitMultiplier()
        {
            int itemLevel = _stashManager.GetItemLevel("fruitmultiplier");
            // Item level plus 1, the same rule as the score multiplier.
            int fruitMultiplier = itemLevel + 1;
            return fruitMultiplier;
        }

        private int GetHeadStartPoints()
        {
            Int32 itemLevel = _stashManager.GetItemLevel("headstart");
            // Any nonzero headstart level gives the same 150 points.
            int headStartPoints = (itemLevel == 0) ? 0 : 150;
            return headStartPoints;
        }

        private int GetSimultaneousPointFruits()
        {
            int pointFruits = 3;
            Int32 itemLevel = _stashManager.GetItemLevel("fruitgarden");
            // The clamp limits the bonus to 0 or 1, so the result is 3 at level 0 and 4 at any
            // higher level.
            Int32 itemRange = (Int32)MathHelper.Clamp((float)itemLevel, 0f, 1f);
            pointFruits += itemRange;

            return pointFruits;
        }

        private float GetTrailBlazerSlowdownPercentage()
        {
            // Snake speed damper during a trail blazer by item level 0 to 5, e.g. level 4 gives
            // 0.35.
            float[] slowdownPercentageTable = { 0.1f, 0.15f, 0.2f, 0.25f, 0.35f, 0.5f };

            int itemLevel = _stashManager.GetItemLevel("trailblazer");
            
            return slowdownPercentageTable[itemLevel];
        }

        private int GetPollenatorFruitAmount()
        {
            int itemLevel = _stashManager.GetItemLevel("pollenator");
            // E.g. pollenator level 2 plants 5 point fruit.
            int fruitAmount = itemLevel + 3;
            return fruitAmount;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false keeps the base class from transitioning this screen off under popups;
            // the real covered state is kept in _coveredByOtherScreen for fading.
            base.Update(gameTime, otherScreenHasFocus, false);
            
            _coveredByOtherScreen = coveredByOtherScreen;
            
            if ((_coveredByOtherScreen || _coveredByOSScreen))
            {
                // Fades toward dark while any screen covers this one and back toward clear
                // otherwise, 1/32 per update.
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32f, 1);
            }
            else
            {
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32f, 0);
            }
            
            if (_zoom != _targetZoom)
            {
                // TransitionPosition falls from 1 to 0 during the fade-in; cubing it makes the
                // zoom settle slowly, e.g. 0.5 gives 0.125, so a target of 1.8 shows 1.675.
                float transitionTime = (float)Math.Pow(TransitionPosition, 3);
                _zoom = MathHelper.Clamp(_targetZoom - transitionTime, 0f, _targetZoom);
                _camera.GameZoom = _zoom;
            }

            // The effects, indicators, HUD and particles up to here update even while covered, so
            // animations finish behind popups.
            _screenDistortionEffect.Update(gameTime);
            _screenGradientEffect.Update(gameTime);

            _pointIndicators.Update(gameTime);

            _scoreHandler.Update(gameTime);

            _pauseButton.Update(gameTime);
            
            _crashAnimPhaser.Update(gameTime);

            _matoGrid.Update(gameTime);

            _snakeController.Update(gameTime);

            _fruitBreakParticleEffect.Update(gameTime);
            _pollenatorParticleEffect.Update(gameTime);

            // Game logic, including the snake, fruit queue, magnet and paradise check, runs only
            // while this screen is active and no OS dialog covers it.
            if (IsActive && (_coveredByOSScreen == false))
            {
                // Opens any pending popup before the snake moves, so a restored or new game is
                // paused behind it on its first active update.
                StartupPopup();

                _snake.Update(gameTime);

                _screenLightEffect.Update(gameTime);
                _screenRollbarEffect.Update(gameTime);
                _screenPixelEffect.Update(gameTime);
                _screenLEDRasterEffect.Update(gameTime);
                _screenLEDGridRasterEffect.Update(gameTime);
                _screenLCDRasterEffect.Update(gameTime);
                _screenGameboyRasterEffect.Update(gameTime);
                _screenScanlineRasterEffect.Update(gameTime);
                _screenRGBShiftEffect.Update(gameTime);
                _screenBorderEffect.Update(gameTime);

                _screenShadowEffect.Update(gameTime);
                // The head light follows the snake each update using the percentage head position.
                _screenShadowEffect.MoveLightSource(_snakeHeadLightId, _snake.GetPercentageHeadDrawPosition());

                _snakeTailParticleEffect.Position = _snake.GetPercentageTailDrawPosition();
                _snakeTailParticleEffect.Update(gameTime);

                _fruits.Update(gameTime);

                _specialFruitPhaser.Update(gameTime);

                DequeueFruit(gameTime);

                _fruitMagnet.Update(gameTime);
                _fruitMagnetPhaser.Update(gameTime);

                // The magnet turns off once its phaser has counted down to exactly 0.
                if (_fruitMagnet.IsActive() && (_fruitMagnetPhaser.CurrentFloat == 0f))
                {
                    _fruitMagnet.SetActive(false);
                }

                _trailBlazer.Update(gameTime);

                if (_talkingHeadActive == true)
                {
                    // After the countdown passes zero, the next delay is random up to 30000 ms and
                    // one note is requested; zeroing _trailBlazerElapsed makes that note play at
                    // once.
                    _talkingHeadElapsed -= gameTime.ElapsedGameTime.Milliseconds;
                    if (_talkingHeadElapsed < 0)
                    {
                        _talkingHeadElapsed = _random.Next(30000);
                        _talkingHeadTalk = true;
                        _trailBlazerElapsed = 0;
                    }
                }

                // Notes play while a trail blazer is running or once per talking-head request,
                // which is cleared here so it causes a single pass.
                if ((_trailBlazer.IsStarted == true) || (_talkingHeadTalk == true))
                {
                    _talkingHeadTalk = false;

                    _trailBlazerElapsed -= gameTime.ElapsedGameTime.Milliseconds;
                    // The check against 20 plays a note up to 20 ms early; the interval is then
                    // added back, so the spacing stays close to TrailBlazerNoteInterval.
                    if (_trailBlazerElapsed < 20)
                    {
                        _trailBlazerElapsed += _level.TrailBlazerNoteInterval;

                        TimeSpan t = _audioPolicy.GetPlayingSongPosition();
                        // Song position in whole seconds, e.g. 1 minute 15 seconds gives 75.
                        int s = (t.Minutes * 60) + t.Seconds;
                        // The first entry in list order whose start time has been reached picks
                        // the note list; a random note is taken from it and panned randomly to -1,
                        // 0 or 1.
                        for (int i = 0; i < _level.TrailBlazerNoteListStartTime.Count; i++)
                        {
                            if (s >= _level.TrailBlazerNoteListStartTime[i])
                            {
                                int noteIndex = _random.Next( _level.TrailBlazerNoteList[i].Length );
                                int sound = _trailBlazerStepSoundList[ _level.TrailBlazerNoteList[i][noteIndex] ];
                                int panning = (_random.Next(3) - 1);

                                _audioPolicy.PlaySound(sound, 1f, panning, true, false);

                                break;
                            }
                        }

                        _trailBlazerSteps++;
                    }
                }

                _gridFullWhitePhaser.Update(gameTime);
                // Paradise starts only once the white fade has finished at full white;
                // GoToParadise resets the fade, so it runs once per entry.
                if ((_gridFullWhitePhaser.IsEnded() == true) && (_gridFullWhitePhaser.CurrentFloat == 1f))
                {
                    GoToParadise();
                }

                _rewindSpinner.Update(gameTime);

                if (_mysteryBoxAward != null)
                {
                    _mysteryBoxAward.Update(gameTime);
                }
                
                UpdateOrientation();
            }
        }

        private void UpdateOrientation()
        {
            // Shadow casters are rebuilt only when the orientation changes and only for fruit
            // marked as needing rotation.
            DeviceOrientation currentOrientation = _sensorManager.GetOrientation();
            if (currentOrientation != _orientation)
            {
                _orientation = currentOrientation;
                Matrix orientationMatrix = _sensorManager.GetOrientationMatrix();

                // Without the shadow effect in the active list, fruit have no casters to rotate.
                if (_activeEffectList.Contains(_screenShadowEffect))
                {
                    foreach (FruitObject fruitObject in _fruits.FruitList)
                    {
                        if (fruitObject.ShadowCastersNeedRotation == true)
                        {
                            // Clear old shadow casters.
                            foreach (int shadowCasterId in fruitObject.GetShadowCasterList())
                            {
                                _screenShadowEffect.RemoveShadowCaster(shadowCasterId);
                            }
                            
                            fruitObject.ClearShadowCasterList();

                            // Add new shadow casters.
                            List<List<Vector2>> shadowCasterList = _fruits.GetShadowCasterList(fruitObject.FruitObjectType, orientationMatrix);
                            foreach (List<Vector2> shadowPositionList in shadowCasterList)
                            {
                                int uniqueId = _fruits.GetUniqueId();
                                _screenShadowEffect.AddShadowCaster(uniqueId, shadowPositionList, fruitObject.AttachedMatoObject.DrawPosition);
                                fruitObject.AddShadowCasterId(uniqueId);
                            }
                        }
                    }
                }
            }
        }

        public override void HandleInput(GameTime gameTime, InputState input)
        {
            base.HandleInput(gameTime, input);
            
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // Input is ignored while inactive or covered by an OS dialog.
            if (IsActive && (_coveredByOSScreen == false))
            {
                _pauseButton.HandleInput(gameTime, input);
                // A pause-button tap opens the pause popup and consumes this update's input.
                if (_pauseButton.Tapped)
                {
                    OnCancel();
                    return;
                }

                // if touch press not inside pause button...
                if (!_pauseButton.Touched)
                {
                    // on startup, should wait till starting touch press has ended...
                    if (_disableInput)
                    {
                        // Only the first touch point is checked; steering resumes after it is
                        // released.
                        if (input.TouchState.Count > 0)
                        {
                            TouchLocation touchLocation = input.TouchState[0];
                            if (touchLocation.State == TouchLocationState.Released)
                                { _disableInput = false; }
                        }
                    }
                    else
                    {
                        // While rewinding, a new press stops the rewind and blocks steering until
                        // that touch is released.
                        if (_snake.GetState() == Snake.State.Rewinding)
                        {
                            if (input.TouchState.Count > 0)
                            {
                                if (input.TouchState[0].State == TouchLocationState.Pressed)
                                {
                                    _snake.StopRewind();
                                    _disableInput = true;
                                }
                            }
                        }
                        else
                        {
                            // Direction.None means no steering input this update.
                            Direction controllerDirection = _snakeController.ControlSnake(gameTime, input);
                            if (controllerDirection != Direction.None)
                            {
                                _snake.SetDirection(controllerDirection);
                                _snakeController.HighlightDirection();
                            }
                        }
                    }
                }
            }
        }

        protected override void OnCancel()
        {
            base.OnCancel();

            // Fruit is stored as currency before the pause popup opens, so it is kept even if the
            // player quits from there.
            _gameState.SetCurrency(_scoreHandler.Fruit);

            Pause();
        }

        private void AddSpecialFruit(object sender, EventArgs phaseEvent)
        {
            // We do not want to add special fruit during TrailBlazer because it will cause problems later.
            if (_trailBlazer.IsActive == false)
            {
                // There are some fruits that have a higher chance to be added than others.
                List<FruitType> commonFruit = new List<FruitType> { FruitType.MultiPoint, FruitType.MultiPoint, FruitType.MultiPoint, FruitType.ScoreMultiplier, FruitType.ScoreMultiplier, FruitType.ScoreMultiplier, 
                                                                    FruitType.FruitMagnet, FruitType.SuperSize };
                // A fast snake gets the snail among the common fruit.
                if( _snake.IntervalSpeed < 150)
                    { commonFruit.Add(FruitType.SnailSnake); }

                // Create the list of fruits that can be added. Remove the fruits that are not special.
                List<FruitType> fruitList = PlatformSupport.EnumHelper.GetValues<FruitType>().ToList();
                // Special fruit are all FruitType values except these four, which are placed only
                // by other code paths.
                fruitList.Remove(FruitType.None);
                fruitList.Remove(FruitType.Point);
                fruitList.Remove(FruitType.HeadStartBox);
                fruitList.Remove(FruitType.ParadiseBonus);
                
                // Trail blazers are left out for a fast snake (interval 160 or less), a target
                // length over 80, or no tries left.
                if ((_snake.IntervalSpeed <= 160) || (_snake.TargetLength > 80) || (_trailBlazerAttemptsLeft <= 0))
                {
                    fruitList.Remove(FruitType.TrailBlazer);
                }

                // At most one mystery box is offered per game, and only once the target length
                // reaches 40.
                if ((_mysteryBoxesOffered >= 1) || (_snake.TargetLength < 40))
                {
                    fruitList.Remove(FruitType.MysteryBox);
                }

                // A slow snake with an interval over 220 gets no snail from this list; the
                // weighted list adds one only below 150.
                if (_snake.IntervalSpeed > 220)
                {
                    fruitList.Remove(FruitType.SnailSnake);
                }

                // Bombs and pollenators are left out once the snake is longer than 200.
                if (_snake.Length > 200)
                {
                    fruitList.Remove(FruitType.FruitBomb);
                    fruitList.Remove(FruitType.Pollenator);
                }

                // Get the first fruit to be added. The list will increase the chance of the common fruit.
                FruitType commonFruitType = commonFruit[_random.Next(commonFruit.Count)];
                
                // Remove the common fruit from the list of fruits to add to avoid adding duplicates. Get the second fruit type.
                fruitList.Remove(commonFruitType);
                // The weighted pick above was removed from this list, so the two fruit queued
                // always differ in type.
                FruitType fruitType = fruitList[_random.Next(fruitList.Count)];

                // Counting the mystery box here is what the at-most-one rule above checks.
                if ((commonFruitType == FruitType.MysteryBox) || (fruitType == FruitType.MysteryBox))
                {
                    _mysteryBoxesOffered += 1;
                }
                // Both go to the queue front, so fruitType, queued second, is placed first; their
                // lifetime values are 7000 and 7500.
                QueueFruit(commonFruitType, 7000, true);
                QueueFruit(fruitType, 7500, true);
            }
            
            // Add new special fruit after the phaser stepping time.
             _specialFruitPhaser.StartIntPhaser(0, 15000, 0, 1, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, new EventHandler<EventArgs>(this.AddSpecialFruit));
        }

        private void MenuExit(object sender, MenuEvent menuEvent)
        {
            // Handles answers from every popup this screen opens: game-flow choices, control
            // option changes and fruit updates.
            MenuEvent.MenuItem item = menuEvent.GetItem();

            switch (item)
            {
                case MenuEvent.MenuItem.Restart:
                    {
                        // Same sequence as a new game in Activate: reset the level, then queue the
                        // point fruit.
                        RestartLevel();
                        AddDefaultFruit();
                        break;
                    }
                case MenuEvent.MenuItem.Resume:
                    {
                        _snake.ResumeFromPause();
                        break;
                    }
                case MenuEvent.MenuItem.Exit:
                    {
                        // Exit and Cancel both end the game and show the game-over screen.
                        EndOfGame();
                        break;
                    }
                case MenuEvent.MenuItem.Rewind:
                    {
                        _missionManager.ActionDone(Mission.Action.SnakeRewound);

                        // A paid rewind raises _rewindCount, which lowers the paradise bonus; a
                        // free rewind below leaves it unchanged.
                        _rewindCount++;
                        _snake.StartRewind();

                        break;
                    }
                case MenuEvent.MenuItem.FreeRewind:
                    {
                        _missionManager.ActionDone(Mission.Action.SnakeRewound);

                        _freeRewindAvailable = false;
                        _snake.StartRewind();

                        break;
                    }
                case MenuEvent.MenuItem.Cancel:
                    {
                        EndOfGame();
                        break;
                    }
                case MenuEvent.MenuItem.ControlSchemeChanged:
                    {
                        Int32 pref_controlScheme0 = Settings.ReadSetting<Int32>("controlscheme", 0);
                        // Each option change re-reads only its own setting and applies it through
                        // the matching SnakeController overload.
                        _snakeController.SetControlScheme((SnakeController.Scheme)pref_controlScheme0);
                        break;
                    }
                case MenuEvent.MenuItem.ControlDividerChanged:
                    {
                        Int32 pref_controlDivider1 = Settings.ReadSetting<Int32>("controldivider", 0);
                        _snakeController.SetControlScheme((SnakeController.DividerPoint)pref_controlDivider1);
                        break;
                    }
                case MenuEvent.MenuItem.ControlVisibilityChanged:
                    {
                        Int32 pref_controlVisibility2 = Settings.ReadSetting<Int32>("controlvisibility", 1);
                        _snakeController.SetControlScheme((SnakeController.Visibility)pref_controlVisibility2);
                        break;
                    }
                case MenuEvent.MenuItem.DPadButtonScaleChanged:
                    {
                        Int32 pref_dPadButtonScale = Settings.ReadSetting<Int32>("dpadbuttonscale", 3);
                        _snakeController.SetDPadScale(pref_dPadButtonScale);
                        break;
                    }
                case MenuEvent.MenuItem.SwipeSensitivityChanged:
                    {
                        Int32 pref_swipeSensitivity = Settings.ReadSetting<Int32>("swipesensitivity", 3);
                        _snakeController.SetSwipeSensitivity(pref_swipeSensitivity);
                        break;
                    }
                case MenuEvent.MenuItem.FruitUpdated:
                    {
                        // The balance is re-read from the game state and shown with animation.
                        Int32 fruitBalance = _gameState.GetCurrencyBalance();
                        _scoreHandler.SetFruitAnimated(fruitBalance);
                        break;
                    }
                case MenuEvent.MenuItem.FruitMultiplierUpdated:
                    {
                        // The multiplier is recomputed from the current item level.
                        int fruitMultiplier = GetStartupFruitMultiplier();
                        _scoreHandler.SetFruitMultiplier(fruitMultiplier);
                        break;
                    }
            }
        }

        /// <summary>
        /// Events from grid and snake are received here
        /// </summary>
        private void GridEventCallback(object sender, GridEvent gridEvent)
        {
            // Grid and snake events arrive here; eaten fruit from the snake, the magnet and the
            // smart bomb all go through EatingFruit, the latter two also counting their own
            // missions.
            GridEventType eventType;
            MatoObject matoObject;
            List<Int32> shadowCastList;
            FruitObject fruitObject;

            eventType = gridEvent.EventType;
            matoObject = gridEvent.MatoObject;

            switch (eventType)
            {
                case GridEventType.MagnetEatingFruit:
                    {
                        _missionManager.ActionDone(Mission.Action.ObjectsCollectedWithMagnet);
                        EatingFruit(matoObject);
                        break;
                    }
                case GridEventType.MagnetConnectingFruit:
                    {
                        _audioPolicy.PlaySound(_plasmaCatchSound, 1.0f, 0f, false, true);
                        break;
                    }
                case GridEventType.MagnetStopped:
                    {
                        _missionManager.ActionDone(Mission.Action.MagnetStopped);
                        break;
                    }
                // An expired fruit is cleaned up in the same order as an eaten one: magnet link,
                // then shadow casters, then the fruit itself.
                case GridEventType.FruitTimeout:
                    {
                        fruitObject = _fruits.FindFruitObject(matoObject);
                        if (fruitObject != null)
                        {
                            _fruitMagnet.RemoveFruitConnection(fruitObject);
                            shadowCastList = fruitObject.GetShadowCasterList();
                            foreach (int id in shadowCastList)
                            {
                                _screenShadowEffect.RemoveShadowCaster(id);  
                            }
                            _fruits.RemoveFruit(fruitObject);
                        }
                        break;
                    }
                case GridEventType.SmartBombEatingFruit:
                    {
                        _missionManager.ActionDone(Mission.Action.ObjectsCollectedWithBomb);
                        EatingFruit(matoObject);
                        break;
                    }
                case GridEventType.SnakeEatingFruit:
                    {
                        EatingFruit(matoObject);
                        break;
                    }
                case GridEventType.SnakeHeadMoved:
                    {
                        _missionManager.ActionDone(Mission.Action.SquaresMoved);
                        // The trail blazer is told every new head cell so it can track the path.
                        _trailBlazer.SnakeMoved(matoObject.GridPosition);
                        break;
                    }
                case GridEventType.SnakeTailMoved:
                    {
                        if (_snakeTrailEnabled)
                        {
                            _snakeTailParticleEffect.ParticlesPerSecond = 16;
                            _snakeTailParticleEffect.Position = matoObject.DrawPosition;
                        }
                        break;
                    }
                case GridEventType.TrailBlazerStarted:
                    {
                        // Note counters reset so the first note plays at once, and the snake is
                        // slowed by the item's slowdown percentage.
                        _trailBlazerSteps = 0;
                        _trailBlazerElapsed = 0;

                        _snake.SetSpeedDamper(GetTrailBlazerSlowdownPercentage());

                        _missionManager.ActionDone(Mission.Action.TrailBlazersStarted);
                        break;
                    }
                case GridEventType.TrailBlazerStep:
                    {
                        break;
                    }
                case GridEventType.TrailBlazerArrowBlink:
                    {
                        _audioPolicy.PlaySound(_trailBlazerArrowBlinkSound, 1.0f, 0f, false, true);
                        break;
                    }
                case GridEventType.TrailBlazerCompleted:
                    {
                        _audioPolicy.PlaySound(_trailBlazerCompletedSound, 1.0f, 0f, false, false);

                        // A completed trail blazer uses up all tries, so no more are offered until
                        // restart or paradise.
                        _trailBlazerAttemptsLeft = 0;
                        _snake.TargetLength = _snakeOriginalLength;

                        _snake.SetSpeedDamper(0f);

                        // The reward goes to fruit or score depending on the reward type set when
                        // it started; the amount is shown and added as is, without the multiplier.
                        int reward = _trailBlazer.RewardAmount;
                        if (_trailBlazer.IsRewardFruit == true)
                        {
                            _pointIndicators.Add(_snake.GetHeadDrawPosition(), (reward.ToString() + Localization.String_FruitSymbol), _scoreFont, 0.2f, _level.FruitIndColor, _level.PointIndOutlineColor, _level.IndGlowColor, _level.IndGlowScale);
                            _scoreHandler.AddFruit(reward);
                            _missionManager.ActionDone(Mission.Action.FruitCollected, reward);
                        }
                        else
                        {
                            _pointIndicators.Add(_snake.GetHeadDrawPosition(), reward.ToString(), _scoreFont, 0.2f, _level.PointIndColor, _level.PointIndOutlineColor, _level.IndGlowColor, _level.IndGlowScale);
                            _scoreHandler.AddScore(reward);
                            _missionManager.ActionDone(Mission.Action.PointsCollected, reward);
                        }

                        if (_level.TrailBlazerParticleColor != Color.Transparent)
                            { _trailBlazer.EmitParticles(_snakeTailParticleEffect, _level.TrailBlazerParticleColor); }

                        _missionManager.ActionDone(Mission.Action.TrailBlazersCompleted);

                        AddDefaultFruit();

                        break;
                    }
                case GridEventType.TrailBlazerFailed:
                    {
                        _audioPolicy.PlaySound(_trailBlazerFailedSound, 1.0f, 0f, false, false);

                        // Tries never drop below 0; normal length, speed and default fruit are
                        // restored in both outcomes.
                        if (_trailBlazerAttemptsLeft > 0)
                        {
                            _trailBlazerAttemptsLeft--;
                        }
                        _snake.TargetLength = _snakeOriginalLength;

                        _snake.SetSpeedDamper(0f);

                        AddDefaultFruit();

                        break;
                    }
                case GridEventType.SnakeImpactShield:
                    {
                        _audioPolicy.PlaySound(_impactShieldSound, 1.0f, 0f, false, true);
                        break;
                    }
                
                case GridEventType.SnakeCrashing:
                    {
                        // Starts the paradise fade when the grid is full; SnakeCrashed then sees
                        // the fade running and skips crash handling.
                        InitParadiseEntryWhenNeeded();
                        break;
                    }
                case GridEventType.SnakeCrashed:
                    {
                        // A crash during paradise entry is not a game over: no ripple, sound or
                        // rewind popup.
                        if (!IsEnteringParadise())
                        {
                            _screenDistortionEffect.StartRipple(_camera.NativeToGame(matoObject.DrawPosition, Vector2.One), 15, 3000);

                            _crashAnimPhaser.StartFloatPhaser(3000, 0f, 20f, Phaser.PhaseFunction.Linear);


                            _snakeTailParticleEffect.ParticlesPerSecond = 0;

                            _audioPolicy.PlaySound(_crashSound, 1.0f, 0f, false, true);

                            _missionManager.ActionDone(Mission.Action.Crashed);

                            // Fruit is saved as currency before the rewind popup or game over.
                            _gameState.SetCurrency(_scoreHandler.Fruit);

                            // A rewind is offered only when the snake is longer than its minimum
                            // rewind length; otherwise the game ends.
                            if (_snake.Length > _snake.MinRewindLength)
                            {
                                ScreenManager.AddScreen(new RewindUIScreen(new EventHandler<MenuEvent>(this.MenuExit), _rewindCount, _freeRewindAvailable), ControllingPlayer);
                            }
                            else
                            {
                                EndOfGame();
                            }
                        }
                        break;
                    }
                
                case GridEventType.SnakeDirectionAccepted:
                    {
                        _audioPolicy.PlayVibra(20);
                        break;
                    }
                case GridEventType.SnakeRewindStart:
                    {
                        _rewindSpinner.Start();
                        break;
                    }
                case GridEventType.SnakeRewindEnd:
                    {
                        _rewindSpinner.Stop();
                        // Re-applies the level's particle settings after a rewind with the tail
                        // emitter rate at 0.
                        EnableParticleEffects();
                        break;
                    }
            }
        }

        private void InitParadiseEntryWhenNeeded()
        {
            Boolean isGridFull = _matoGrid.IsFull();
            Int32 pointFruits = _fruits.GetFruitAmount(FruitType.None);
            Int32 snakeLength = _snake.Length;
            Boolean noFruits = (pointFruits == 0);

            // Entry starts only with a full grid, a fruit count of 0 for FruitType.None and no
            // fade already running, so a second crash event cannot restart it.
            Boolean initializing = ((isGridFull == true) && (noFruits == true) && (_gridFullWhitePhaser.IsEnded()));

            if (initializing)
            {
                _audioPolicy.PlaySound(_paradiseEntrySound, 1.0f, 0f, false, true);

                // The music is lowered during the white fade and restored in GoToParadise.
                _audioPolicy.SetSongVolume(0f, 250);

                _gridFullWhitePhaser.StartFloatPhaser(1000, 0f, 1f, Phaser.PhaseFunction.Linear);
            }
        }

        private Boolean IsEnteringParadise()
        {
            // True while the white fade is running.
            return !_gridFullWhitePhaser.IsEnded();
        }

        private void GoToParadise()
        {
            _audioPolicy.SetSongVolume(1f, 4000);

            _pointIndicators.Add(Vector2.Zero, Vector2.Zero, Localization.String_Paradise, 1000, ScreenManager.Font, 2f, Color.White, Color.Transparent, _level.TextIndGlowColor, _level.TextIndGlowScale);
            _audioPolicy.PlaySound(_paradiseSound, 1.0f, 0f, false, true);
            
            // Resetting the fade to 0 stops Update from calling this method again and hides the
            // white overlay.
            _gridFullWhitePhaser.StartFloatPhaser(0, 0f, 0f, Phaser.PhaseFunction.Linear);

            // The board is cleared like a restore, the head light re-added, and the trail-blazer
            // tries refilled to 5.
            _fruits.RemoveAllFruits();
            _fruitMagnet.RemoveAllFruitConnections();
            _screenShadowEffect.Reset();
            
            _matoGrid.ResetGrid();

            _trailBlazerAttemptsLeft = 5;

            _snake.SnakeInParadise();

            _screenShadowEffect.AddLightSource(_snakeHeadLightId, _snake.GetHeadDrawPosition(), Color.OrangeRed, 200f);

            // The queue timing restarts at 30 ms so paradise fruit appear quickly.
            _fruitToAddElapsed = 0;
            _fruitToAddInterval = 30;

            // Paradise fruit are appended to the queue end, after anything already queued:
            // magnets, multipoints, the paradise bonus and a snail with lifetime value 7000.
            QueueFruit(FruitType.FruitMagnet, -1, false);
            QueueFruit(FruitType.MultiPoint, -1, false);
            QueueFruit(FruitType.MultiPoint, -1, false);

            QueueFruit(FruitType.FruitMagnet, -1, false);
            QueueFruit(FruitType.MultiPoint, -1, false);
            QueueFruit(FruitType.MultiPoint, -1, false);

            QueueFruit(FruitType.ParadiseBonus, -1, false);

            QueueFruit(FruitType.SnailSnake, 7000, false);

            // 10 rounds of 5 point fruit and one score multiplier, 60 entries, followed by a last
            // magnet, multipoint and snail.
            for (int cnt = 0; cnt < SNAKE_LENGTH; cnt++)
            {
                for (int cnt2 = 0; cnt2 < 5; cnt2++)
                    { QueueFruit(FruitType.Point, -1, false); }

                QueueFruit(FruitType.ScoreMultiplier, -1, false);
            }

            QueueFruit(FruitType.FruitMagnet, -1, false);
            QueueFruit(FruitType.MultiPoint, -1, false);

            QueueFruit(FruitType.SnailSnake, 7000, false);
        }

        private void MissionCompleted(object sender, MissionEvent missionEvent)
        {
            // The all-missions message replaces the single-mission one when this completion
            // finishes every active mission.
            if (_missionManager.IsAllActiveMissionsCompleted())
            {
                _audioPolicy.PlaySound(_allMissionsCompletedSound, 1.0f, 0f, true, false);
                _pointIndicators.Add(_snake.GetPercentageHeadDrawPosition(), _missionCompletedInd, Localization.String_AllMissionsCompleted, 1000, ScreenManager.Font, 1f, _level.MissionTextIndColor, Color.Transparent, _level.TextIndGlowColor, _level.TextIndGlowScale);
            }
            else
            {
                _audioPolicy.PlaySound(_missionCompletedSound, 1.0f, 0f, true, false);
                _pointIndicators.Add(_snake.GetPercentageHeadDrawPosition(), _missionCompletedInd, Localization.String_MissionCompleted, 1000, ScreenManager.Font, 1f, _level.MissionTextIndColor, Color.Transparent, _level.TextIndGlowColor, _level.TextIndGlowScale);
            }
        }


        private void FriendOvertaken(object sender, EventArgs e)
        {
            // Overtaking pays a flat 20 fruit, added without the fruit multiplier.
            _audioPolicy.PlaySound(_overtakeSound, 1.0f, 0f, true, false);
            _pointIndicators.Add(Vector2.Zero, Vector2.Zero, Localization.String_Overtaken, 1000, ScreenManager.Font, 1f, _level.MissionTextIndColor, Color.Transparent, _level.TextIndGlowColor, _level.TextIndGlowScale);

            _pointIndicators.Add(Vector2.Zero, "20" + Localization.String_FruitSymbol, _scoreFont, 0.2f, _level.FruitIndColor, _level.PointIndOutlineColor, _level.IndGlowColor, _level.IndGlowScale);
            _scoreHandler.AddFruit(20);
        }


        private void MysteryBoxAwarded(object sender, MysteryBoxEvent mysteryBoxEvent)
        {
            // A null event grants nothing.
            if (mysteryBoxEvent != null)
            {
                switch (mysteryBoxEvent.AwardType)
                {
                    case MysteryBoxAwardType.Points:
                        {
                            // Points get the score multiplier, and the mission gets the same
                            // product, e.g. 50 at multiplier 3 counts 150.
                            _scoreHandler.AddScoreWithMultiplier(mysteryBoxEvent.Amount);
                            _missionManager.ActionDone(Mission.Action.PointsCollected, mysteryBoxEvent.Amount * _scoreHandler.ScoreMultiplier);
                            break;
                        }
                    case MysteryBoxAwardType.ScoreMultiplier:
                        {
                            _scoreHandler.AddScoreMultiplier(mysteryBoxEvent.Amount);
                            _missionManager.ActionDone(Mission.Action.MultipliersCollected, mysteryBoxEvent.Amount);
                            break;
                        }
                    case MysteryBoxAwardType.Fruit:
                        {
                            _scoreHandler.AddFruitWithMultiplier(mysteryBoxEvent.Amount);

                            // E.g. 10 fruit at multiplier 2 add 20 to the game tally and the
                            // mission.
                            _fruitCollected += mysteryBoxEvent.Amount * _scoreHandler.FruitMultiplier;
                            _missionManager.ActionDone(Mission.Action.FruitCollected, mysteryBoxEvent.Amount * _scoreHandler.FruitMultiplier);

                            break;
                        }
                    case MysteryBoxAwardType.FruitMultiplier:
                        {
                            _scoreHandler.AddFruitMultiplier(mysteryBoxEvent.Amount);
                            _missionManager.ActionDone(Mission.Action.MultipliersCollected, mysteryBoxEvent.Amount);
                            break;
                        }
                    case MysteryBoxAwardType.FreeRewind:
                        {
                            _freeRewindAvailable = true;
                            break;
                        }
                }
            }

            Settings.WriteSetting<Int32>("mysteryboxcount", _mysteryBoxesCollected);
        }

        private void EffectTransition()
        {
            // Every effect in the old list is phased out and the list rebuilt from the level's
            // effect types in list order; types not handled here add nothing.
            for (int cnt = 0; cnt < _activeEffectList.Count; cnt++)
            {
                _activeEffectList[cnt].PhaseOut();
            }

            _activeEffectList.Clear();
            if (_level.ScreenEffectList != null)
            {
                foreach (ScreenEffectType type in _level.ScreenEffectList)
                {
                    switch (type)
                    {
                        case ScreenEffectType.Distortion:
                            {
                                _activeEffectList.Add(_screenDistortionEffect);
                                break;
                            }
                        case ScreenEffectType.LCDRaster:
                            {
                                _activeEffectList.Add(_screenLCDRasterEffect);
                                break;
                            }
                        case ScreenEffectType.LEDRaster:
                            {
                                _activeEffectList.Add(_screenLEDRasterEffect);
                                break;
                            }
                        case ScreenEffectType.LEDGridRaster:
                            {
                                _activeEffectList.Add(_screenLEDGridRasterEffect);
                                break;
                            }
                        case ScreenEffectType.GameboyRaster:
                            {
                                _activeEffectList.Add(_screenGameboyRasterEffect);
                                break;
                            }
                        case ScreenEffectType.Light:
                            {
                                _activeEffectList.Add(_screenLightEffect);
                                break;
                            }
                        case ScreenEffectType.RGBShift:
                            {
                                _activeEffectList.Add(_screenRGBShiftEffect);
                                break;
                            }
                        case ScreenEffectType.Scanline:
                            {
                                _activeEffectList.Add(_screenScanlineRasterEffect);
                                break;
                            }
                        case ScreenEffectType.Shadow:
                            {
                                _activeEffectList.Add(_screenShadowEffect);
                                break;
                            }
                        case ScreenEffectType.Border:
                            {
                                _activeEffectList.Add(_screenBorderEffect);
                                break;
                            }
                        case ScreenEffectType.Rollbar:
                            {
                                _activeEffectList.Add(_screenRollbarEffect);
                                break;
                            }
                    }
                }
            }
            for (int cnt = 0; cnt < _activeEffectList.Count; cnt++)
            {
                // Each new effect phases in over 3000.
                _activeEffectList[cnt].PhaseIn(3000);
            }
            
            EnableParticleEffects();
            
            // Snake drawing steps and grid and gradient colours are taken from the level; colours
            // fade over 2000.
            _snake.PercentageStep = _level.PercentageStep;
            _snake.PercentageOffset = _level.PercentageOffset;

            _matoGrid.PhaseColors(_level.SnakeObjectColor, _level.FruitObjectColor, _level.WallObjectColor, _level.ShadowObjectAlpha, _level.ShadowObjectOffset, 2000);
            _screenGradientEffect.PhaseColors(_level.BgTopColor, _level.BgMidColor, _level.BgBottomColor, 2000);
        }

        private void EnableParticleEffects()
        {
            // Continuous tail emission stops here; with SnakeTrail in the level only the flag is
            // set, and the next SnakeTailMoved event starts emission.
            _snakeTailParticleEffect.ParticlesPerSecond = 0;
            if (_level.ParticleEffectList != null)
            {
                foreach (ParticleEffectType type in _level.ParticleEffectList)
                {
                    switch (type)
                    {
                        case ParticleEffectType.SnakeTrail:
                            {
                                _snakeTrailEnabled = true;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Called by snake after collecting a fruit.
        /// </summary>
        private void EatingFruit(MatoObject matoObject)
        {
            // Called for every eaten fruit whoever ate it; a grid object with no fruit attached
            // counts only the any-object mission.
            int time = 20000;
            FruitType particleDrop = FruitType.None;

            _missionManager.ActionDone(Mission.Action.AnyObjectsCollected);
            FruitObject fruitObject = matoObject.AttachedFruitObject;

            if (fruitObject != null)
            {
                switch (matoObject.AttachedFruitObject.FruitObjectType)
                {
                    case FruitType.Point:
                        {
                            // The multiplier is read before scoring, so the indicator shows the
                            // points this fruit gives, e.g. 3 at multiplier 3.
                            int scoreMultiplier = _scoreHandler.ScoreMultiplier;

                            _audioPolicy.PlaySound(_fruitSound, 1f, 0f, false, true);

                            if (_pointIndStrings.ContainsKey(scoreMultiplier))
                            {
                                _pointIndicators.Add(matoObject.DrawPosition, _pointIndStrings[scoreMultiplier], _scoreFont , 0.2f, _level.PointIndColor, _level.PointIndOutlineColor, _level.IndGlowColor, _level.IndGlowScale);
                            }
                            else
                            {
                                string ind = scoreMultiplier.ToString();
                                _pointIndStrings.Add(scoreMultiplier, ind);
                                _pointIndicators.Add(matoObject.DrawPosition, ind, _scoreFont, 0.2f, _level.PointIndColor, _level.PointIndOutlineColor, _level.IndGlowColor, _level.IndGlowScale);
                            }

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(4, matoObject.AttachedFruitObject.ParticleColor1);
                            
                            // One point and one fruit, each multiplied by the current multipliers.
                            _scoreHandler.AddScoreWithMultiplier(1);
                            _scoreHandler.AddFruitWithMultiplier(1);

                            _missionManager.ActionDone(Mission.Action.FruitCollected);
                            _missionManager.ActionDone(Mission.Action.PointsCollected, scoreMultiplier);

                            _fruitCollected += _scoreHandler.FruitMultiplier;

                            // Every point fruit grows the snake by one cell.
                            _snake.TargetLength = _snake.TargetLength + 1;
                            // The eaten fruit is still counted here because it is removed at the
                            // end of this method; e.g. with a limit of 3 and 3 on the board a
                            // replacement is queued, while extra pollenator fruit above the limit
                            // get no replacement.
                            if (_fruits.GetFruitAmount(FruitType.Point) <= _simultaneousPointFruits)
                                { particleDrop = FruitType.Point; }

                            break;
                        }
                    case FruitType.ScoreMultiplier:
                        {
                            // The multiplier is raised first, so the indicator shows the new
                            // value, e.g. 4 becomes "5x".
                            _scoreHandler.AddScoreMultiplier(1);
                            int scoreMultiplier = _scoreHandler.ScoreMultiplier;

                            _audioPolicy.PlaySound(_multiplierSound, 1f, 0f, false, true);

                            if (_multiplierIndStrings.ContainsKey(scoreMultiplier))
                            {
                                _pointIndicators.Add(matoObject.DrawPosition, _multiplierIndStrings[scoreMultiplier], _multiplierFont, 0.3f, _level.ScoreXIndColor, Color.Transparent, _level.IndGlowColor, _level.IndGlowScale);
                            }
                            else
                            {
                                _pointIndicators.Add(matoObject.DrawPosition, (_scoreHandler.ScoreMultiplier.ToString() + "x"), _multiplierFont, 0.3f, _level.ScoreXIndColor, Color.Transparent, _level.IndGlowColor, _level.IndGlowScale);
                            }

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(5, matoObject.AttachedFruitObject.ParticleColor1);

                            _missionManager.ActionDone(Mission.Action.MultipliersCollected);
                            break;
                        }
                    case FruitType.FruitMagnet:
                        {
                            _audioPolicy.PlaySound(_fruitMagnetSound, 1f, 0f, false, true);

                            _pointIndicators.Add(matoObject.DrawPosition, Vector2.Zero, Localization.String_FruitMagnet_Title, 1000, ScreenManager.Font, 1f, _level.FruitTextIndColor, Color.Transparent, _level.TextIndGlowColor, _level.TextIndGlowScale);

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(5, matoObject.AttachedFruitObject.ParticleColor1);
                            _fruitBreakParticleEffect.Burst(2, matoObject.AttachedFruitObject.ParticleColor2);

                            _missionManager.ActionDone(Mission.Action.FruitMangetsCollected);

                            time = 20000;
                            int trackRadius = 31;

                            // Magnet time and radius come from the item level; the tracking range
                            // is twice the magnet range, e.g. 46 and 92 at level 0.
                            GetFruitMagnetTimeAndRadius(out time, out trackRadius);

                            _fruitMagnet.SetMagnetRange(trackRadius);
                            _fruitMagnet.SetTrackingRange(trackRadius * 2);
                            _fruitMagnet.SetActive(true);
                            _fruitMagnetPhaser.StartFloatPhaser(time, 1f, 0f, Phaser.PhaseFunction.Linear);

                            break;
                        }
                    case FruitType.SuperSize:
                        {
                            _audioPolicy.PlaySound(_superSizerSound, 1f, 0f, false, true);

                            _pointIndicators.Add(matoObject.DrawPosition, Vector2.Zero, Localization.String_SuperSizer_Title, 1000, ScreenManager.Font, 1f, _level.FruitTextIndColor, Color.Transparent, _level.TextIndGlowColor, _level.TextIndGlowScale);

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(5, matoObject.AttachedFruitObject.ParticleColor1);

                            _missionManager.ActionDone(Mission.Action.SuperSizersCollected);

                            _snake.Grow(GetSuperSizerGrowth());

                            break;
                        }
                    case FruitType.SnailSnake:
                        {
                            _audioPolicy.PlaySound(_snailSound, 1f, 0f, false, true);

                            _pointIndicators.Add(matoObject.DrawPosition, Vector2.Zero, Localization.String_SnailSnake_Title, 1000, ScreenManager.Font, 1f, _level.FruitTextIndColor, Color.Transparent, _level.TextIndGlowColor, _level.TextIndGlowScale);

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(6, matoObject.AttachedFruitObject.ParticleColor1);
                            _fruitBreakParticleEffect.Burst(1, matoObject.AttachedFruitObject.ParticleColor2);

                            _missionManager.ActionDone(Mission.Action.SnailsCollected);

                            // The snail slows the snake only while it is alive, not while crashed
                            // or rewinding.
                            if (_snake.GetState() == Snake.State.Alive)
                            {
                                float decreasePercent = 0f;
                                int damperDuration = 0;

                                GetSnailSpeedDamp(out decreasePercent, out damperDuration);
                                _snake.SetSnail(damperDuration, 0.5f);

                                _snake.SlowDown(decreasePercent);
                            }

                            break;
                        }
                    case FruitType.MultiPoint:
                        {
                            _audioPolicy.PlaySound(_multipointSound, 1f, 0f, false, true);

                            // Multipoint gives 5 times the score multiplier, e.g. 20 at multiplier
                            // 4.
                            int points = 5 * _scoreHandler.ScoreMultiplier;
                            _pointIndicators.Add(matoObject.DrawPosition, points.ToString(), _scoreFont, 0.2f, _level.PointIndColor, _level.PointIndOutlineColor, _level.IndGlowColor, _level.IndGlowScale);

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(4, matoObject.AttachedFruitObject.ParticleColor1);
                            _fruitBreakParticleEffect.Burst(1, matoObject.AttachedFruitObject.ParticleColor2);

                            _scoreHandler.AddScore(points);

                            _missionManager.ActionDone(Mission.Action.MultipointsCollected);
                            _missionManager.ActionDone(Mission.Action.PointsCollected, points);

                            break;
                        }
                    case FruitType.MysteryBox:
                        {
                            _audioPolicy.PlaySound(_mysteryBoxSound, 1f, 0f, true, false);

                            _pointIndicators.Add(matoObject.DrawPosition, Vector2.Zero, Localization.String_MysteryBox, 1000, ScreenManager.Font, 1f, _level.FruitTextIndColor, Color.Transparent, _level.TextIndGlowColor, _level.TextIndGlowScale);

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(8, matoObject.AttachedFruitObject.ParticleColor1);

                            _mysteryBoxesCollected++;

                            _missionManager.ActionDone(Mission.Action.MysteryBoxesCollected);

                            Settings.WriteSetting<Int32>("mysteryboxcount", _mysteryBoxesCollected);

                            break;
                        }
                    case FruitType.TrailBlazer:
                        {
                            _audioPolicy.PlaySound(_trailBlazerSound, 1f, 0f, false, true);

                            _pointIndicators.Add(matoObject.DrawPosition, Vector2.Zero, Localization.String_TrailBlazer_Title, 1000, ScreenManager.Font, 1f, _level.FruitTextIndColor, Color.Transparent, _level.TextIndGlowColor, _level.TextIndGlowScale);

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(5, matoObject.AttachedFruitObject.ParticleColor1);

                            _missionManager.ActionDone(Mission.Action.TrailBlazersCollected);

                            // A trail blazer clears the queue, the board, magnet links and shadow
                            // casters; fruitObject is set to null because the eaten fruit is
                            // already gone, so the cleanup at the end is skipped.
                            _fruitsToAdd.Clear();
                            _fruitsToAddExpiryTime.Clear();
                            _fruits.RemoveAllFruits();
                            _fruitMagnet.RemoveAllFruitConnections();
                            _screenShadowEffect.RemoveAllShadowCasters();

                            fruitObject = null;

                            if (_fruitMagnet.IsActive())
                            {
                                _fruitMagnet.SetActive(false);
                            }

                            // The length is saved for restoring later, then the snake is set to 5
                            // for the run.
                            _snakeOriginalLength = _snake.TargetLength;
                            _snake.TargetLength = 5;

                            // Fruit reward unless the equipped trail-blazer type is pointblazer;
                            // the reward uses the matching multiplier and colour.
                            Boolean fruitTrailBlazer = (_stashManager.GetActiveItem("trailblazertype") != "pointblazer");
                            if (fruitTrailBlazer == true)
                                { _trailBlazer.SetRewardParams(true, _scoreHandler.FruitMultiplier, _level.FruitIndColor); }
                            else
                                { _trailBlazer.SetRewardParams(false, _scoreHandler.ScoreMultiplier, _level.PointIndColor); }

                            _trailBlazer.Start();

                            break;
                        }
                    case FruitType.HeadStartBox:
                        {
                            // E.g. 150 head-start points at multiplier 3 give 450, shown and added
                            // as a flat score.
                            int headStartPointsWithMultiplier = (_headStartPoints * _scoreHandler.ScoreMultiplier);

                            _audioPolicy.PlaySound(_pointCubeSound, 1f, 0f, true, false);

                            _pointIndicators.Add(matoObject.DrawPosition, headStartPointsWithMultiplier.ToString(), _scoreFont, 0.2f, _level.PointIndColor, _level.PointIndOutlineColor, _level.IndGlowColor, _level.IndGlowScale);

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(5, matoObject.AttachedFruitObject.ParticleColor1);

                            _scoreHandler.AddScore(headStartPointsWithMultiplier);
                            
                            _missionManager.ActionDone(Mission.Action.PointsCollected, (_headStartPoints * _scoreHandler.ScoreMultiplier));

                            break;
                        }
                    case FruitType.FruitBomb:
                        {
                            _audioPolicy.PlaySound(_fruitBombSound, 1f, 0f, true, false);

                            _pointIndicators.Add(matoObject.DrawPosition, Vector2.Zero, Localization.String_SmartBomb, 1000, ScreenManager.Font, 1f, _level.FruitTextIndColor, Color.Transparent, _level.TextIndGlowColor, _level.TextIndGlowScale);

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(6, matoObject.AttachedFruitObject.ParticleColor1);
                            _fruitBreakParticleEffect.Burst(1, matoObject.AttachedFruitObject.ParticleColor2);

                            // All other fruit are eaten; the 1000 ms delay holds new fruit back
                            // for a second.
                            _fruits.EatAllFruitsExcept(matoObject.AttachedFruitObject);

                            _missionManager.ActionDone(Mission.Action.FruitBombsCollected);

                            _fruitToAddElapsed = 1000;

                            break;
                        }
                    case FruitType.ParadiseBonus:
                        {
                            _audioPolicy.PlaySound(_paradiseBonusSound, 1f, 0f, true, false);

                            // E.g. score 2000 with 2 rewinds gives 2000 times 0.6, so a bonus of
                            // 1200.
                            int paradiseBonus = (int)(_scoreHandler.Score * _paradiseBonusTable[MathHelper.Clamp(_rewindCount, 0, _paradiseBonusTable.Length - 1)]);
                            _scoreHandler.AddScore(paradiseBonus);

                            _pointIndicators.Add(matoObject.DrawPosition, paradiseBonus.ToString(), _scoreFont, 0.2f, _level.PointIndColor, _level.PointIndOutlineColor, _level.IndGlowColor, _level.IndGlowScale);

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(6, matoObject.AttachedFruitObject.ParticleColor1);

                            break;
                        }
                    case FruitType.Pollenator:
                        {
                            _audioPolicy.PlaySound(_pollenatorSound, 1f, 0f, true, false);

                            _fruitBreakParticleEffect.Position = matoObject.DrawPosition;
                            _fruitBreakParticleEffect.Burst(2, matoObject.AttachedFruitObject.ParticleColor1);
                            _fruitBreakParticleEffect.Burst(2, matoObject.AttachedFruitObject.ParticleColor2);

                            _pointIndicators.Add(matoObject.DrawPosition, Vector2.Zero, Localization.String_Pollenator_Title, 1000, ScreenManager.Font, 1f, _level.FruitTextIndColor, Color.Transparent, _level.TextIndGlowColor, _level.TextIndGlowScale);
                            _pollenatorParticleEffect.Position = matoObject.DrawPosition;
                            _pollenatorParticleEffect.Burst(30, matoObject.AttachedFruitObject.ParticleColor1);

                            _missionManager.ActionDone(Mission.Action.PollenatorCollected);

                            // New fruit wait a second, then come at least 200 ms apart, e.g. an
                            // interval of 30 becomes 200 while 350 stays.
                            _fruitToAddElapsed = 1000;
                            _fruitToAddInterval = (_fruitToAddInterval < 200) ? 200 : _fruitToAddInterval;

                            // The planted point fruit go to the queue front and are counted for
                            // missions as one batch.
                            for( int cnt = 0; cnt < _pollenatorFruitAmount; cnt++ )
                            {
                                QueueFruit(FruitType.Point, -1, true);
                            }

                            _missionManager.ActionDone(Mission.Action.PollenatorFruitPlanted, _pollenatorFruitAmount);

                            break;
                        }
                }

                // The replacement point fruit is queued at the front so it is placed next.
                if (particleDrop != FruitType.None)
                {
                    QueueFruit(particleDrop, -1, true);
                }

                // Removal order: magnet link, then shadow casters, then the fruit itself.
                if (fruitObject != null)
                {
                    _fruitMagnet.RemoveFruitConnection(fruitObject);
                    List<Int32> shadowCastList = fruitObject.GetShadowCasterList();
                    foreach (int id in shadowCastList)
                    {
                        _screenShadowEffect.RemoveShadowCaster(id);
                    }
                    _fruits.RemoveFruit(fruitObject);
                }
            }
        }

        private void QueueFruit(FruitType fruitType, int lifeTime, bool addToFront)
        {
            // Front inserts make the latest front item come out first, so fruit pushed in a loop
            // leave in reverse order.
            if (addToFront == true)
            {
                _fruitsToAdd.Insert(0, fruitType);
                _fruitsToAddExpiryTime.Insert(0, lifeTime);
            }
            else
            {
                _fruitsToAdd.Add(fruitType);
                _fruitsToAddExpiryTime.Add(lifeTime);
            }
        }

        private void DequeueFruit(GameTime gameTime)
        {
            // Only the head entry is tried; the countdown runs only while something is queued.
            if (_fruitsToAdd.Count > 0)
            {
                _fruitToAddElapsed -= gameTime.ElapsedGameTime.Milliseconds;
                if (_fruitToAddElapsed <= 0)
                {
                    FruitType fruitType = _fruitsToAdd[0];
                    int lifeTime = _fruitsToAddExpiryTime[0];
                    // If AddFruit returns null the head stays queued and, with the countdown still
                    // at or below zero, is tried again on the next update.
                    FruitObject fruitObject = AddFruit(fruitType, lifeTime);
                    if (fruitObject != null)
                    {
                        _fruitsToAdd.RemoveAt(0);
                        _fruitsToAddExpiryTime.RemoveAt(0);
                        // E.g. an interval of 30 becomes 35 after one fruit and 80 after ten;
                        // growth stops at 500.
                        _fruitToAddInterval += (_fruitToAddInterval < 500) ? 5 : 0;
                        _fruitToAddElapsed = _fruitToAddInterval;
                    }
                }
            }
            else
            {
                // An empty queue resets the timing, so the next batch starts quickly.
                _fruitToAddInterval = 30;
                _fruitToAddElapsed = 30;
            }
        }

        private FruitObject AddFruit(FruitType fruitType, int lifeTime)
        {
            FruitObject fruitObject = _fruits.AddFruit(fruitType, lifeTime);

            // Shadow casters are added when the level lists the Shadow effect, using the current
            // orientation, and their ids are stored on the fruit for later removal.
            if ((fruitObject != null) && (_level.ScreenEffectList != null) && _level.ScreenEffectList.Contains(ScreenEffectType.Shadow))
            {
                List<List<Vector2>> shadowCasterList = _fruits.GetShadowCasterList(fruitType, _sensorManager.GetOrientationMatrix());
                foreach (List<Vector2> shadowCaster in shadowCasterList)
                {
                    int shadowCasterId = _fruits.GetUniqueId();
                    _screenShadowEffect.AddShadowCaster(shadowCasterId, shadowCaster, fruitObject.AttachedMatoObject.DrawPosition);
                    fruitObject.AddShadowCasterId(shadowCasterId); 
                }
            }

            return fruitObject;
        }

        public override void PreDraw(GameTime gameTime)
        {
            // Draws the whole frame into the screen buffer in layer order, from gradient up to
            // rollbar; Draw then copies it to the screen.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Game matrix at the current camera zoom, shared by every sprite batch in this pass.
            Matrix matrix = _camera.GetGameMatrix(Vector2.One);

            ScreenManager.GraphicsDevice.SetRenderTarget(_screenBuffers.InBuffer);
            ScreenManager.GraphicsDevice.Clear(Color.Black);

            // Gradient.
            _screenGradientEffect.Draw(_screenBuffers);
            
            // Special graphic first layer.
            if (_level.SpecialGraphicLayer == 1)
            {
                // A level rotation of -1 is a sentinel: the sprite takes the device's draw
                // rotation and its scale is multiplied by the matching rotation scale.
                float finalRotation = _specialGraphicRotation;
                Vector2 finalGraphicScale = _specialGraphicScale;

                if (finalRotation == -1)
                {
                    finalRotation = _sensorManager.GetDrawRotation();
                    finalGraphicScale *= _sensorManager.GetDrawRotationScale(); 
                }

                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, matrix);
                spriteBatch.Draw(_spriteSheet, _specialGraphicPosition, _specialGraphicRect, _level.SpecialGraphicColor, finalRotation, _specialGraphicOrigin, finalGraphicScale, SpriteEffects.None, 0.5f);
                spriteBatch.End();
            }

            // TrailBlazer
            _trailBlazer.Draw(spriteBatch, _screenBuffers, matrix);

            // Grid.
            _matoGrid.DrawGridLines(_level.GridLineColor);
            // Grid lines use the level's line colour before the cells are drawn over them.
            _matoGrid.Draw(spriteBatch);

            // Shadows.
            _screenShadowEffect.Draw(_screenBuffers, _fgColor);
            
            // Effect: LED
            _screenLEDRasterEffect.Draw(_screenBuffers);
            _screenLEDGridRasterEffect.Draw(_screenBuffers, matrix);

            // Snake.
            _snake.DrawImpactShield(spriteBatch, _level.EffectColor);
            
            // Effect: Gameboy
            _screenGameboyRasterEffect.Draw(_screenBuffers);

            // Orbs.
            _fruitMagnet.Draw(gameTime);
            // The plasma ball is drawn in its own batch with the game matrix after the magnet's
            // own drawing.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, matrix);
            _fruitMagnet.DrawPlasmaBall(spriteBatch);
            spriteBatch.End();

            // Effect: LCD
            _screenLCDRasterEffect.Draw(_screenBuffers);

            // Particles.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, matrix);
            _snakeTailParticleEffect.Draw(gameTime, spriteBatch);
            spriteBatch.End();

            // RGB Shift.
            _screenRGBShiftEffect.Draw(_screenBuffers);

            // Effect: Scanlines.
            _screenScanlineRasterEffect.Draw(_screenBuffers);

            // Border.
            _screenBorderEffect.Draw(_screenBuffers);

            // Effect: Crash wave.
            DrawCrashWave(spriteBatch);

            // Texts.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, matrix);
            _pointIndicators.Draw();
            _trailBlazer.DrawPoints(spriteBatch);
            spriteBatch.End();
            
            // Particles.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, matrix);
            _fruitBreakParticleEffect.Draw(gameTime, spriteBatch);
            _pollenatorParticleEffect.Draw(gameTime, spriteBatch);
            spriteBatch.End();

            // Special graphic second layer.
            if (_level.SpecialGraphicLayer == 2)
            {
                // Same sentinel rule as layer 1, for a graphic drawn above particles and text.
                float finalRotation = _specialGraphicRotation;
                Vector2 finalGraphicScale = _specialGraphicScale;

                if (finalRotation == -1)
                {
                    finalRotation = _sensorManager.GetDrawRotation();
                    finalGraphicScale *= _sensorManager.GetDrawRotationScale();
                }

                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, matrix);
                spriteBatch.Draw(_spriteSheet, _specialGraphicPosition, _specialGraphicRect, _level.SpecialGraphicColor, finalRotation, _specialGraphicOrigin, finalGraphicScale, SpriteEffects.None, 0.5f);
                spriteBatch.End();
            }

            // Effect: distortion.
            _screenDistortionEffect.Draw(_screenBuffers);

            _screenBorderEffect.DrawSmall(_screenBuffers);

            // Draw score and fruit
            _scoreHandler.Draw(ScreenManager.SpriteBatch, _hudMatrix);
            
            // Effect: Light.
            _screenLightEffect.Draw(_screenBuffers);

            // Snake Head.
            Vector2 headPosition = _camera.NativeToGame(_snake.GetPercentageHeadDrawPosition(), Vector2.One);
            // The cosmetic head is shifted by the distortion at its position and scaled with the
            // ripple, so it moves with the crash ripple; its alpha follows the grid's alpha.
            Rectangle sourceRectangle = ScreenManager.GraphicsDevice.Viewport.Bounds;
            Vector2 displacement = _screenDistortionEffect.GetDisplacement(headPosition, new Vector2(sourceRectangle.Center.X, sourceRectangle.Center.Y), new Vector2(sourceRectangle.Width, sourceRectangle.Height));
            _snake.DrawCosmeticHead(spriteBatch, Color.White * _matoGrid.Alpha, _camera.GameToNative(displacement, Vector2.One), _screenDistortionEffect.GetRippleScale());

            if (_mysteryBoxAward != null)
            {
                _mysteryBoxAward.Draw(spriteBatch);
            }

            _screenRollbarEffect.Draw(_screenBuffers);
            
            // Base PreDraw runs last, after everything has been drawn into the buffer.
            base.PreDraw(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, null);
            // Copies the composed frame to the screen; the controls are drawn on top with the HUD
            // matrix.
            spriteBatch.Draw((Texture2D)_screenBuffers.InBuffer, _screenBuffers.ScreenBounds, _screenBuffers.Bounds, Color.White);
            spriteBatch.End();

            _snakeController.Draw(spriteBatch, _hudMatrix);

            // White overlay and color transition.
            float whitePercentage = _gridFullWhitePhaser.CurrentFloat;

            // The paradise fade covers the screen with white at the phaser's current strength.
            if (whitePercentage > 0f)
            {
                spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, null);
                spriteBatch.Draw(ScreenManager.BlankTexture, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.White * whitePercentage);
                spriteBatch.End();
            } 

            if (TransitionPosition > 0f || pauseAlpha > 0f || _rewindSpinner.DrawAlpha > 0)
            {
                // Darkening blends the transition fade with pause and rewind, e.g. fully faded in
                // and paused gives 0.7, rewind adds up to 0.45 more.
                float backFade = MathHelper.Lerp(1f - TransitionAlpha, 1f, (pauseAlpha * 0.7f) + (_rewindSpinner.DrawAlpha * 0.45f));

                ScreenManager.FadeBackBufferToBlack(backFade);
                // Fruit is drawn again after the fade so it stays visible over the darkening.
                _scoreHandler.DrawFruit(ScreenManager.SpriteBatch, backFade, _hudMatrix);
            }

            if (_coveredByOtherScreen == false)
            {
                _pauseButton.Draw(ScreenManager.SpriteBatch, _hudMatrix);
            }

            _rewindSpinner.Draw(spriteBatch, _hudMatrix);
        }

        public void DrawCrashWave(SpriteBatch spriteBatch)
        {
            // Draws two scaled plasma sprites at the head while the crash phaser runs, the second
            // at 75 percent of the first's scale.
            if (!_crashAnimPhaser.IsEnded())
            {
                Vector2 headPosition = _snake.GetHeadDrawPosition();

                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null, _camera.GetGameMatrix(Vector2.One));
                spriteBatch.Draw(_commonSpriteSheet, headPosition, _crashAnimRect, _level.CrashWaveColor, 0f, _crashAnimOrigin, _crashAnimPhaser.CurrentFloat, SpriteEffects.None, 0.05f);
                spriteBatch.Draw(_commonSpriteSheet, headPosition, _crashAnimRect, _level.CrashWaveColor, 0f, _crashAnimOrigin, _crashAnimPhaser.CurrentFloat * 0.75f, SpriteEffects.None, 0.05f);
                spriteBatch.End();
            }
        }

        void SocialManagerCallback(object sender, SocialEvent socialEvent)
        {
            // While an authentication request is shown, _coveredByOSScreen pauses game logic and
            // input and starts the fade; success or failure ends it.
            switch (socialEvent.EventType)
            {
                case SocialEventType.GameCenter_RequestAuthenticationOngoing:
                    {
                        _coveredByOSScreen = true;
                        break;
                    }
                case SocialEventType.GameCenter_RequestAuthenticationOk:
                case SocialEventType.GameCenter_RequestAuthenticationFail:
                    {
                        _coveredByOSScreen = false;
                        break;
                    }
            }
        }
    }
}
