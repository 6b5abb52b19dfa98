/*
 * Base game class for the Android host. The constructor sets up graphics and the view layout.
 * Initialize creates and registers every manager as a game service, then restores mission state
 * and sets up screens, purchases and ads. Android activity callbacks (OnStart, OnResume, OnPause,
 * OnStop, OnRestart, OnDestroy, activity results, sensor events) are forwarded to those managers.
 * StartGame shows screens only once five flags agree, and it is called from each event that can
 * set the last one: Initialize, LoadContent, device creation, device reset and OnResume.
 * Subclasses fill AddInitialScreens, InitAdServices and InitPurchaseServices.
 */
namespace Renlevan
{
    using System;
    using System.Collections.Generic;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Hardware;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using GameStateManagement;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Android.Gms.Common;
    using Android.Gms.Games;
    using Android.Gms.Common.Apis;
    using AdManagement;
    using PurchaseManagement;

    public class RenlevanGameTemplate : Microsoft.Xna.Framework.Game
	{
		protected GraphicsDeviceManager graphicsDeviceManager;
		public ScreenManager screenManager;
		protected ScreenFactory screenFactory;
		protected DisplayOrientation supportedOrientations;


		// MY DATA
		private Camera2D _camera;
		public SpriteBatch CameraSpriteBatch { get{return _spriteBatch;}}
		/// <summary>
		/// Null until the first graphics device is created, in GraphicsDeviceCreated.
		/// </summary>
		public Camera2D Camera { get{return _camera;}}

		private SpriteBatch _spriteBatch;

		private IAudioPolicy _audioPolicy;
        private IMissionManager _missionManager;
        private ILevelManager _levelManager;
        private IStashManager _stashManager;
        private ILeaderboardManager _leaderboardManager;
        private IGameState _gameState;
        private ISensorManager _sensorManager;
        private IBackEndManager _backEndManager;
        private ISocialManager _socialManager;

		/// <summary>
		/// Flags read together by StartGame: the device exists and is not resetting, the activity
		/// is resumed, content is loaded, and Initialize has finished.
		/// </summary>
		bool _graphicsDeviceResetting;
		bool _graphicsDeviceCreated;
        /// <summary>
        /// Counts OnStart calls, so Initialize can tell whether OnStart already ran before the
        /// social manager existed.
        /// </summary>
        int _startCalled = 0;
		bool _lifecycleAlive = false;
		bool _contentLoaded = false;
		bool _intializeCalled = false;
		private int _oneTwoThreeSound;

		protected IPurchaseManager purchaseManager;
		protected string[] _licenseKey;
		protected int[] _orderTable;
		protected Dictionary<string, string> _replacementTable;
		/// <summary>
		/// Assigned in Initialize; each activity callback checks its manager for null because
		/// Android can call them earlier.
		/// </summary>
		protected IAdManager adManager;

		public float _refreshRate = 30.0f;
		public RenlevanGameTemplate(DisplayOrientation initialOrientation, float gameRefreshRate)
		{
            // Store game inside the globaldata
            PlatformSupport.GlobalData.RenlevanGame = this;

            // Replaces the 30 default; Initialize turns it into TargetElapsedTime.
            _refreshRate = gameRefreshRate;

			// Content Manager settings
			Content.RootDirectory = "Android/Assets/Content";

			// Initializes graphics - with default orientation
			InitializeGraphics (DisplayOrientation.Portrait);
		}
		/// <summary>
		/// Allows the game to perform any initialization it needs to before starting to run.
		/// This is where it can query for any required services and load any non-graphic
		/// related content. Calling base.Initialize will enumerate through any components
		/// and initialize them as well.
		/// </summary>
		protected override void Initialize()
		{
			// Done first, so the ad manager's locale set later reads the applied language.
			Common.Localization.LocalizationUtils.ApplyLanguageSetting();

            // Set refresh rate
            TargetElapsedTime = TimeSpan.FromTicks((long)(10000000 / _refreshRate));

            // Initialize Audio Manager
            _audioPolicy = new AudioPolicy(this);
            // Added both as a component, so it gets Update calls, and as a service others can look
            // up.
            this.Components.Add((GameComponent)_audioPolicy);
            Services.AddService(typeof(IAudioPolicy), _audioPolicy);

            // Initialize Mission Manager
            _missionManager = new MissionManager(3);
            Services.AddService(typeof(IMissionManager), _missionManager);
            // Missions are initialised here and restored later by Deserialize, before the
            // active-mission check.
            _missionManager.InitMissions ();

            // Initialize Level Manager
            _levelManager = new LevelManager();
            Services.AddService(typeof(ILevelManager), _levelManager);
            _levelManager.InitLevels();

            // Initialize Stash Manager
            _stashManager = new StashManager();
            Services.AddService(typeof(IStashManager), _stashManager);


            // Initialize Game state
            _gameState = new GameState();
            Services.AddService(typeof(IGameState), _gameState);


            // Initialize Sensor Manager

            _sensorManager = new SensorManager(this);
            Services.AddService(typeof(ISensorManager), _sensorManager);
            this.Components.Add((GameComponent)_sensorManager);

            // OnResume may run before Initialize. In that case the accelerometer is started here,
            // because OnResume skipped it while _sensorManager was still null.
            if (_lifecycleAlive == true)
            {
                _sensorManager.StartAccelerometer();
            }

            // Initialize backend manager

            // RENLEVAN_GAME_SERVER (e.g. http://127.0.0.1:5080) points the back end at another server.
            string gameServer = Environment.GetEnvironmentVariable ("RENLEVAN_GAME_SERVER");
            _backEndManager = new BackEndManager();
            // Both URIs share one base and differ only in the path appended to it.
            _backEndManager.SetTableURI (gameServer != null ? gameServer + "/tables" : "https://game-backend.example/tables");
			_backEndManager.SetApiURI (gameServer != null ? gameServer + "/api" : "https://game-backend.example/api");
			_backEndManager.AddWebRequestHeader ("X-ZUMO-APPLICATION", "YOUR_AZURE_APPLICATION_KEY");

			Services.AddService(typeof(IBackEndManager), _backEndManager);

            // Initialize social services (before that, the ID of the player has to be filled)

            _backEndManager.Azure_GetPlayerId(true);

            _socialManager = new SocialManager(this);

            _socialManager.SetBaseId("com.allalin.snake");
            _socialManager.Facebook_SetParams("YOUR_FACEBOOK_APP_ID", "http://www.gamestudio.example/app/index.php");

            _socialManager.GameCenter_SetAuthenticationHandler();

            _socialManager.GooglePlay_Setup ();
			// OnStart skipped auto-connect if it ran before _socialManager existed, so a positive
			// count means the connection is made here instead.
			if (_startCalled > 0)
			{
				_socialManager.GooglePlay_AutoConnect ();
			}

            _socialManager.SetClientCallback(SocialManagerCallback);

            Services.AddService(typeof(ISocialManager), _socialManager);

            // Initialize leaderboards
            _leaderboardManager = new LeaderboardManager();
            Services.AddService(typeof(ILeaderboardManager), _leaderboardManager);

			// Reussite de missions
			_missionManager.Deserialize();

			int lastLevelId = _levelManager.GetLastLevelId ();
			int lastUnlockedLevelId = _gameState.GetLastUnlockedLevel ();
			// The 3 here matches the count passed to the MissionManager constructor and the three
			// mission IDs added per level. Example: last level 20 and last unlocked 20 activates
			// the reward missions; last unlocked 7 activates the three missions of level 7.
			if (_missionManager.GetCurrentActiveMissions () < 3)
			{
				if (lastLevelId == lastUnlockedLevelId)
				{
					// Recommence les missions de premier niveau
					// ou au moins tant qu'il n'y pas les missions de base validees
					_missionManager.ActivateRewardMissions ();
				}
				else
				{
					// Ajoute juste le prochain niveau
					Level currentLevel =  _levelManager.GetLevel (_gameState.GetLastUnlockedLevel ());
					_missionManager.ActivateMission(currentLevel.Mission0Id);
					_missionManager.ActivateMission(currentLevel.Mission1Id);
					_missionManager.ActivateMission(currentLevel.Mission2Id);
				 }
			}

            // The factory is registered before the ScreenManager is created and added as a
            // component.
            screenFactory = new ScreenFactory();
			Services.AddService(typeof(IScreenFactory), screenFactory);
			screenManager = new ScreenManager(this);
			Components.Add(screenManager);

            // Add the purchase manager
            purchaseManager = new PurchaseManager();
            Services.AddService(typeof(IPurchaseManager), purchaseManager);
            // The manager is assigned and registered before the hook runs, so an override can use
            // purchaseManager.
            InitPurchaseServices();

            // Test / real mode for ads
            bool test = false;

            // Add the Admanager
            adManager = new AdManager(this, PlatformSupport.GlobalData.Context, PlatformSupport.GlobalData.Layout);
            Services.AddService(typeof(IAdManager), adManager);
            // Init Language
            adManager.SetLocale(Common.Localization.LocalizationUtils.GetGameCultureName());

            // Runs after _backEndManager exists, so the base override can read the player ID or
            // register BackEndCallback.
            InitAdServices (test);

			// Per the library, base.Initialize initializes the components and calls LoadContent.
			// LoadContent's StartGame call therefore still sees _intializeCalled false.
			base.Initialize();

			_intializeCalled = true;

			// Runs only when no first version is stored. The reward day is day-of-year, 1 to 366.
			if (!PlatformSupport.Settings.ExistsSetting<string>("firstversion"))
			{
				PlatformSupport.Settings.WriteSetting<string>("firstversion", PlatformSupport.GlobalData.GameVersion);

				if (!PlatformSupport.Settings.ExistsSetting<string>("lastrewardday"))
				{
					int day =  System.DateTime.Today.DayOfYear;
					PlatformSupport.Settings.WriteSetting<Int32>("lastrewardday", day);
				}
			}

			String currentVersion = PlatformSupport.Settings.ReadSetting<string> ("currentversion", null);
			// On a fresh install the read returns null, so the current version is written.
			if (currentVersion != PlatformSupport.GlobalData.GameVersion)
			{
				// Fill current version
				PlatformSupport.Settings.WriteSetting<string>("currentversion", PlatformSupport.GlobalData.GameVersion);
			}

			// Retries the start now that _intializeCalled is true, since the call made during
			// LoadContent was refused.
			StartGame ();

        }

		/// <summary>
		/// Platform-specific game content loading behaviour.
		/// </summary>
		protected override void LoadContent()
		{
			base.LoadContent();

			_contentLoaded = true;
			// On a cold start this runs during base.Initialize and is refused; the later calls in
			// Initialize or OnResume complete the start.
			StartGame ();
		}
        
		/// <summary>
		/// Allows the game to do some stuff when language changes
		/// </summary>
		public void LanguageChanged()
		{
		}

		//-----------------------------------------------------------------
		private void GraphicsDeviceReset(object sender, EventArgs e) 
		{
		    _graphicsDeviceResetting = false;
		    // Retries the start that was held back while the device was resetting.
		    StartGame();
		}

		private void GraphicsDeviceResetting(object sender, EventArgs e) 
		{
			_graphicsDeviceResetting = true;
			GraphicsDeviceStatus status = GraphicsDevice.GraphicsDeviceStatus;
		}

		private void GraphicsDeviceCreated(object sender, EventArgs e) 
		{
		    // The camera is built once, from the first device's viewport. Later device creations
		    // keep its platform zoom and do not subscribe the reset handlers again.
		    if (_camera == null)
		    {
		        // The native size comes from Constants, so PlatformZoom fits 720x1080 onto this
		        // viewport.
		        _camera = new Camera2D(graphicsDeviceManager.GraphicsDevice.Viewport, new Vector2(Constants.nativeViewWidth, Constants.nativeViewHeight));

		        // Update default position and other settings
		        _camera.GamePosition = Vector2.Zero;
		        _camera.GameRotation = MathHelper.ToRadians(0f);
		        _camera.GameZoom = 1f;
                _camera.MenuZoom = 1f;

                PlatformSupport.GlobalData.Camera = _camera;

                GraphicsDevice.DeviceResetting += new EventHandler<EventArgs>(GraphicsDeviceResetting);
		        GraphicsDevice.DeviceReset += new EventHandler<EventArgs>(GraphicsDeviceReset);
            }

            _graphicsDeviceCreated = true;
			StartGame ();
		}
		
		//-----------------------------------------------------------------
		protected override void Update (GameTime gameTime)
		{
			base.Update (gameTime);

		    // Components have already been updated by base.Update; only this frame's draw is
		    // skipped while the device resets.
		    if(_graphicsDeviceResetting == true)
            {
				base.SuppressDraw();
                return;
            }

        }
        
		//-----------------------------------------------------------------
		private void InitializeGraphics (DisplayOrientation orientation)
		{
		    graphicsDeviceManager = new GraphicsDeviceManager (this);

			// Go full screen Android style (without buttons bar)
			graphicsDeviceManager.IsFullScreen = true;

			// Performance & antialiasing settings
            graphicsDeviceManager.PreferMultiSampling = false; 
		    graphicsDeviceManager.SynchronizeWithVerticalRetrace = false;
		    // With a variable time step, Update and Draw run once per frame instead of being paced
		    // by TargetElapsedTime.
		    IsFixedTimeStep = false;

			// -----------------
			// Set screen resolution so that AdMob can refer to it
			RelativeLayout mainlayout = new RelativeLayout (Microsoft.Xna.Framework.Game.Activity);
			View surface_view = (View)Services.GetService (typeof(View));
			mainlayout.AddView (surface_view);

			Microsoft.Xna.Framework.Game.Activity.SetContentView (mainlayout);
			mainlayout.Id = 12345;
			surface_view.Id = 123456;

			int width = 100;
			int height = 100;
			DisplayMetrics metrics = new DisplayMetrics();
			Microsoft.Xna.Framework.Game.Activity.WindowManager.DefaultDisplay.GetMetrics(metrics);
			width = metrics.WidthPixels;
			height = metrics.HeightPixels;
            // Stores the full display size in pixels for other code to read; the 100 defaults are
            // always overwritten by the metrics.
            PlatformSupport.GlobalData.ViewResolution = new Rectangle (0,0,width,height);

			// -----------------
			graphicsDeviceManager.SupportedOrientations = orientation;
			// The camera is created in this handler, once the device exists.
			graphicsDeviceManager.DeviceCreated += GraphicsDeviceCreated;
		}

        //-----------------------------------------------------------------
        public void OrientationChanged(DeviceOrientation orientation)
        {
            if (_sensorManager != null)
            {
                _sensorManager.SetOrientation(orientation, false);
            }
        }

		//-----------------------------------------------------------------
		// Code to determine when the game can start
		//-----------------------------------------------------------------
		void StartGame ()
		{
			// Activate(false) returning false means there were no screens to resume, so a cold
			// start adds the initial ones. After a pause it resumes the existing screens instead.
			if ((_graphicsDeviceCreated == true) && (_graphicsDeviceResetting == false) && (_lifecycleAlive == true) && (_contentLoaded == true) && (_intializeCalled == true))
			{
                // Restart game?
                if (screenManager.Activate(false) == false)
                {
                    // If no, add initial screens
                    AddInitialScreens();
                }
            }
		}

		//-----------------------------------------------------------------
		// Lifecycle
		//-----------------------------------------------------------------
		public void OnDestroy()
		{
			// Destroy purchase manager
			if (purchaseManager != null)
			{
				purchaseManager.ContextDestroy();
			}
		}

		//-----------------------------------------------------------------
		public void OnStart()
		{
            // Counted even before Initialize so that Initialize can do the auto-connect that was
            // skipped here.
            _startCalled++;

			// Start purchase manager
			if (purchaseManager != null)
			{
				purchaseManager.ContextStart();
			}

            // Google Play services connection
	        if(_socialManager != null)
	        {
		        _socialManager.GooglePlay_AutoConnect();
	        }
		}

		
		//-----------------------------------------------------------------
		public void OnStop()
		{
			// Stop purchase manager
			if (purchaseManager != null)
			{
				purchaseManager.ContextStop();
			}			

			// Stop music
			if(_audioPolicy != null)
			{
				_audioPolicy.StopSong ();
			}

			// Stop Accelerometer
			if (_sensorManager != null)
			{
				_sensorManager.StopAccelerometer();
			}

            // Google Play services disconnection
            if (_socialManager != null)
            {
                _socialManager.GooglePlay_AutoDisconnect();
            }
        }
        
		//-----------------------------------------------------------------
		public void OnRestart()
		{
			// Resumes music
			if(_audioPolicy != null)
			{
				_audioPolicy.ResumeStoppedSong ();
			}

            // Restart Accelerometer if needed
		    if (_sensorManager != null)
		    {
		        _sensorManager.StartAccelerometer();
            }
		}

        //-----------------------------------------------------------------
        public void OnResume()
		{
			// Marks the activity as running, one of StartGame's five conditions.
			_lifecycleAlive = true;

			if (graphicsDeviceManager.GraphicsDevice != null)
			{
				// Content loaded before the pause counts as loaded whether the device kept its
				// resources or lost them with the surface, as the lost ones come back with it.
				_contentLoaded = true;
			}

            // Restart Accelerometer if needed
            if (_sensorManager != null)
            {
                _sensorManager.StartAccelerometer();
            }

			if (_backEndManager != null)
			{
				String playerId = _backEndManager.Azure_GetPlayerId (false);
				if (playerId != null)
				{
					// Player data is requested only when an ID is already known; otherwise nothing
					// is fetched on this resume.
					_backEndManager.Azure_RequestPlayerData (playerId);
				}
			}

			// Often the last event of a resume, so this call is usually the one that reactivates
			// the screens.
			StartGame ();
		}

        //-----------------------------------------------------------------
        public void OnPause()
		{
			// Cleared first, so no StartGame call can pass its gate while the activity is paused.
			_lifecycleAlive = false;

			// Ensure pause to clear all screen ressources in any case
			if (screenManager != null)
			{
				// Every screen is paused before the manager deactivates them.
				PauseGame ();
				screenManager.Deactivate();
			}

            // Save all pending data
            if (_missionManager != null)
            {
                // Missions are saved on each pause, because the process may not get another
                // chance.
                _missionManager.Serialize();
            }

            // Stop Accelerometer
            if (_sensorManager != null)
            {
                _sensorManager.StopAccelerometer();
            }
        }

		//-----------------------------------------------------------------
		public void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
            // Each request code goes to its own handler; codes not listed are ignored.
            switch (requestCode)
            {
                // In-app billing
                case 1001:					
					if (purchaseManager != null)
					{
						purchaseManager.ContextCallback(new PurchaseManagement.ContextCallBackData(requestCode, resultCode, data));
					}
					break;

                // Google Play Games Services Connection
                case 1002:
                // Gms Sign-In activity
                case 1003:
					if(_socialManager != null)
					{
						_socialManager.GooglePlay_HandleResult (requestCode, resultCode, data);
					}
					break;
            }
		}

		//-----------------------------------------------------------------
		public void OnSensorChanged(SensorEvent e)
		{
			if (_sensorManager != null)
			{
				_sensorManager.AccelerometerEvent(e);
			}
		}

		//-----------------------------------------------------------------
		public void GameToForeGround(){
			// Screens are unloaded and then reactivated, so their resources are recreated.
			screenManager.Unload();
			screenManager.Activate (false);
		}

        //-----------------------------------------------------------------
        // Google Play Services implementation
        //-----------------------------------------------------------------
        public void GooglePlayConnected (Bundle connectionHint) {
			if (_socialManager != null)
			{
				_socialManager.GooglePlay_Connected (connectionHint);
			}
		}

        //-----------------------------------------------------------------
        public void GooglePlayConnectionSuspended (int cause) {
			if (_socialManager != null)
			{
				_socialManager.GooglePlay_ConnectionSuspended (cause);
			}
		}

		//-----------------------------------------------------------------
		public void GooglePlayConnectionFailed(ConnectionResult result)
		{
			if (_socialManager != null)
			{
				_socialManager.GooglePlay_ConnectionFailed (result);
			}
		}

        //-----------------------------------------------------------------
        public void PauseGame()
		{
			if (screenManager != null)
			{
				// Each screen must be a PhoneScreen; the cast throws InvalidCastException for any
				// other type.
				GameScreen[] screens = screenManager.GetScreens();
                foreach(GameScreen screen in screens)
                {
                    ((PhoneScreen)screen).Pause();
                }
			}
		}

		//-----------------------------------------------------------------
		protected virtual void AddInitialScreens()
		{
		}

        //-----------------------------------------------------------------
        // Ad Lib services initialization
        //-----------------------------------------------------------------
        protected virtual void InitAdServices(bool testMode)
        {
			// If the player ID is already known, it goes to the ad manager now. Otherwise
			// BackEndCallback supplies it when the ID request succeeds.
			if (_backEndManager != null)
			{
				string id = _backEndManager.Azure_GetPlayerId (false);

				if (id != null)
				{
					adManager.SetDeviceId (id);
				}
				else
				{
					_backEndManager.SetClientCallback (BackEndCallback);
				}
			}
        }

        //-----------------------------------------------------------------
        // Purchase services initialization
        //-----------------------------------------------------------------
        protected virtual void InitPurchaseServices()
        {
        }

		//-----------------------------------------------------------------
		// Call me when I have back end events!
		//-----------------------------------------------------------------
		private void BackEndCallback(object sender, BackEndEvent backEndEvent)
		{
			object eventData = (object)backEndEvent.EventData;
			if (eventData != null)
			{
				eventData.ToString ();
			}

			// Only a successful player ID request does anything: it passes the new ID to the ad
			// manager. The other events listed have no effect.
			switch (backEndEvent.EventType) {
				case BackEndEventType.Azure_RequestPlayerIdOk:
					{
						string id = _backEndManager.Azure_GetPlayerId (false);
						adManager.SetDeviceId (id);
					}
					break;

				case BackEndEventType.Azure_UpdateGameStatsOk:
					{
					}
					break;

				case BackEndEventType.Azure_UpdateGameStatsFail:
					{
					}
					break;

				case BackEndEventType.Azure_RequestPlayerDataOk:
					{
					}
					break;
			}
		}

        private void SocialManagerCallback(object sender, SocialEvent socialEvent)
        {
            object eventData = (object)socialEvent.EventData;
            if (eventData != null)
            {
                eventData.ToString();
            }

            switch (socialEvent.EventType)
            {
                case SocialEventType.GooglePlay_RequestAuthenticationOk:
                    // After Google Play sign-in succeeds, achievements are brought in line with
                    // the level manager and game state.
                    _socialManager.GooglePlay_ForceCompleteAchievements(_levelManager, _gameState);
                    break;
				case SocialEventType.GameCenter_RequestAuthenticationOk:
					break;
            }
        }
    }	
}
