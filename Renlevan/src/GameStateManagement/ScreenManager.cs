using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    /// <summary>
    /// Holds the stack of screens: updates them and feeds the input to the top one, draws them
    /// bottom to top, and saves and brings back the serializable ones when the game goes to the
    /// background and comes back.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        const string StateFilename = "ScreenManager.xml";

        /// <summary>
        /// One saved screen; public only because XmlSerializer needs it so.
        /// </summary>
        public class SavedScreen
        {
            public string Type;
            public PlayerIndex? ControllingPlayer;
        }

        readonly List<GameScreen> _screens = new List<GameScreen>();
        readonly List<GameScreen> _screensToUpdate = new List<GameScreen>();
        readonly InputState _input = new InputState();
        bool _isInitialized;

        public SpriteBatch SpriteBatch { get; private set; }

        /// <summary>
        /// The UI font, shared by every screen.
        /// </summary>
        public SpriteFont Font { get; private set; }

        /// <summary>
        /// A white 1x1 texture to draw plain rectangles with.
        /// </summary>
        public Texture2D BlankTexture { get; private set; }

        /// <summary>
        /// While set (an ad covers the game) no screen is drawn.
        /// </summary>
        public bool DisableDraw { get; set; }

        public ScreenManager(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            _isInitialized = true;
        }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Game.Content.Load<SpriteFont>("menufont");
            BlankTexture = new Texture2D(GraphicsDevice, 1, 1);
            BlankTexture.SetData(new Color[] { Color.White });

            // Screens added before the manager was initialized are activated now.
            foreach (GameScreen screen in _screens)
            {
                screen.Activate(false);
            }
        }

        /// <summary>
        /// Updates every screen from the top down. The first screen that is showing gets the
        /// input; the screens under it are told another screen has the focus and that they are
        /// covered.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            _input.Update();

            _screensToUpdate.Clear();
            _screensToUpdate.AddRange(_screens);

            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            while (_screensToUpdate.Count > 0)
            {
                GameScreen screen = _screensToUpdate[_screensToUpdate.Count - 1];
                _screensToUpdate.RemoveAt(_screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(gameTime, _input);
                        otherScreenHasFocus = true;
                    }
                    coveredByOtherScreen = true;
                }
            }
        }

        /// <summary>
        /// PreDraw on every shown screen first (they may draw into render targets), then each
        /// shown screen draws to the back buffer, bottom first.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (DisableDraw)
            {
                return;
            }

            foreach (GameScreen screen in _screens)
            {
                PhoneScreen phoneScreen = screen as PhoneScreen;
                if (phoneScreen != null && screen.ScreenState != ScreenState.Hidden)
                {
                    phoneScreen.PreDraw(gameTime);
                }
            }

            GraphicsDevice.SetRenderTarget(null);
            GraphicsDevice.Clear(Color.Black);

            foreach (GameScreen screen in _screens)
            {
                if (screen.ScreenState != ScreenState.Hidden)
                {
                    screen.Draw(gameTime);
                }
            }
        }

        /// <summary>
        /// Puts a screen on top; it is activated at once if the manager is already running.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            if (_isInitialized)
            {
                screen.Activate(false);
            }

            _screens.Add(screen);

            TouchPanel.EnabledGestures = screen.EnabledGestures;
        }

        /// <summary>
        /// Takes a screen away at once (ExitScreen fades it out first).
        /// </summary>
        internal void RemoveScreen(GameScreen screen)
        {
            if (_isInitialized)
            {
                screen.Unload();
            }

            _screens.Remove(screen);
            _screensToUpdate.Remove(screen);

            if (_screens.Count > 0)
            {
                TouchPanel.EnabledGestures = _screens[_screens.Count - 1].EnabledGestures;
            }
        }

        public GameScreen[] GetScreens()
        {
            return _screens.ToArray();
        }

        /// <summary>
        /// Draws black over the whole back buffer; alpha 0 leaves it as is, 1 makes it black.
        /// </summary>
        public void FadeBackBufferToBlack(float alpha)
        {
            SpriteBatch.Begin();
            SpriteBatch.Draw(BlankTexture, GraphicsDevice.Viewport.Bounds, Color.Black * alpha);
            SpriteBatch.End();
        }

        /// <summary>
        /// Removes every screen, unloading each.
        /// </summary>
        public void Unload()
        {
            foreach (GameScreen screen in _screens.ToArray())
            {
                RemoveScreen(screen);
            }
        }

        /// <summary>
        /// The game goes to the background: saves the serializable screens (type and player) so
        /// Activate can bring them back, then deactivates every screen.
        /// </summary>
        public void Deactivate()
        {
            List<SavedScreen> saved = new List<SavedScreen>();
            foreach (GameScreen screen in _screens)
            {
                if (screen.IsSerializable && !screen.IsExiting)
                {
                    saved.Add(new SavedScreen { Type = screen.GetType().AssemblyQualifiedName, ControllingPlayer = screen.ControllingPlayer });
                }
            }

            using (IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (IsolatedStorageFileStream storageStream = storageFile.OpenFile(StateFilename, FileMode.Create))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(List<SavedScreen>));
                    xml.Serialize(storageStream, saved);
                }
            }

            foreach (GameScreen screen in _screens.ToArray())
            {
                screen.Deactivate();
            }
        }

        /// <summary>
        /// The game comes back. With the instance preserved the screens in memory are activated
        /// again; otherwise the screens still held are dropped and the ones saved by Deactivate
        /// are made again through the IScreenFactory service. Returns false when there was
        /// nothing to bring back, so the caller starts with its first screens.
        /// </summary>
        public bool Activate(bool instancePreserved)
        {
            if (instancePreserved)
            {
                foreach (GameScreen screen in _screens.ToArray())
                {
                    screen.Activate(true);
                }
                return _screens.Count > 0;
            }

            Unload();

            List<SavedScreen> saved = null;
            using (IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storageFile.FileExists(StateFilename))
                {
                    using (IsolatedStorageFileStream storageStream = storageFile.OpenFile(StateFilename, FileMode.Open))
                    {
                        XmlSerializer xml = new XmlSerializer(typeof(List<SavedScreen>));
                        saved = xml.Deserialize(storageStream) as List<SavedScreen>;
                    }
                    // The saved screens are brought back once only.
                    storageFile.DeleteFile(StateFilename);
                }
            }

            if (saved == null || saved.Count == 0)
            {
                return false;
            }

            IScreenFactory screenFactory = (IScreenFactory)Game.Services.GetService(typeof(IScreenFactory));
            foreach (SavedScreen savedScreen in saved)
            {
                GameScreen screen = screenFactory.CreateScreen(Type.GetType(savedScreen.Type, true));
                AddScreen(screen, savedScreen.ControllingPlayer);
            }
            return true;
        }
    }
}
