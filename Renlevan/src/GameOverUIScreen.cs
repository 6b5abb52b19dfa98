/*
 * Shows the results menu after a run: score, new-high-score and rank lines, fruit stash and
 * collected fruit, mission progress, a spinning replay button and the credits, settings and sounds
 * buttons. The constructor stores the run statistics, looks up game services, submits the score
 * and gets the local rank back at once; global and social ranks arrive later through
 * LeaderboardCallback, which writes them under _rankLock and refreshes the rank text if it already
 * exists. Activate builds the component tree only on first activation, and Update animates the
 * title and the replay graphics every frame. Screens opened from the buttons report back through
 * MenuExit, and Unload detaches the leaderboard callback.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using GameStateManagement;
using Renlevan.Common.Localization;
using PlatformSupport;

namespace Renlevan
{
	/// <summary>
	/// Results screen that submits the finished run's score and then lets the player replay or open
	/// the leaderboard, stash, level, settings and credits screens.
	/// </summary>
	public class GameOverUIScreen : PhoneUIScreen
	{
		// Game mechanics
		IGameState _gameState;
		IMissionManager _missionManager;
		ILevelManager _levelManager;

		// Performance status
		int _collectedFruit = 0;
		/// <summary>
		/// Currency balance read from the game state in the constructor and read again when a
		/// sub-screen reports FruitUpdated.
		/// </summary>
		int _stashFruit;
		int _score = 0;
		int _rewindCount = 0;
		int _mysteryBoxesCollected = 0;
		int _highScore = 0;

		/// <summary>
		/// Rank returned by NewScore, counted from 0: 0 shows the new-high-score line, and
		/// SetRankingText displays it plus one.
		/// </summary>
		int _local_rank = 0;
		/// <summary>
		/// Global and social ranks come only from LeaderboardCallback; 0 means no rank is known and
		/// the rank text falls back to the next kind.
		/// </summary>
		int _global_rank = 0;
		int _social_rank = 0;
		/// <summary>
		/// Ranks stored by the previous game-over screen, used to show how far the player moved up
		/// or down; 0 means none was stored.
		/// </summary>
		int _global_prev, _social_prev;

		/// <summary>
		/// Next player to overtake, taken from a successful leaderboard result and passed to the
		/// gameplay screen on replay; null means no target.
		/// </summary>
		string _overtakeName = null;
		int _overtakeScore = 0;

		// Menu UI
		UIAnimation _mysteryBoxGraphic;
		/// <summary>
		/// Component the rank text is placed below: the score text, or the new-high-score text when
		/// that is shown.
		/// </summary>
		UIComponent _scoreAlignComponent;
		/// <summary>
		/// Width left in the performance container to the right of the score button, shared by
		/// every text in that column.
		/// </summary>
		float _dynamicWidth;

		// Title animation
		Phaser _titlePhaser = new Phaser();
		/// <summary>
		/// Step of the title animation run in Update: 0 start, 1 wait, 2 fade and swap the title, 3
		/// wait for the fade-in, 4 finished.
		/// </summary>
		int _titleChangeStep = 0;

		// Replay animation
		Phaser _rewindPhaser = new Phaser();
		UIAnimation _rewindGraphic;

		// --- UI Components ---

		// Score and fruit status
		UIGraphicLabelButton _scoreButton;
		UIGraphicLabelButton _stashButton;
		UIGraphicLabelButton _levelButton;
		UIContainer _perfContainer;
		UIText _scoreText;
		UIText _highScoreText;
		UIText _rankScoreText;
		UIText _collectedFruitsText;
		UIText _stashFruitsText;

		// Mission status
		UIText _missionTitle;
		UIText _missionStatusText;
		UIText _missionRewardText;

		// Replay button and info
		UIContainer _playButtonContainer;
		UIText _playText;
		UIText _mysteryBoxText;

		// Menu buttons
		UIGraphicLabelButton _creditsButton;
		UIGraphicLabelButton _settingsButton;
		UIGraphicLabelButton _soundsButton;

		static Color _grayColor = new Color(180,180,180);

		// --- LEADERBOARD ---
		ILeaderboardManager _leaderboardManager;
		/// <summary>
		/// Guards the rank fields, the overtake fields and _rankScoreText against the leaderboard
		/// callback running at the same time as Activate.
		/// </summary>
		readonly object _rankLock = new object();

		// ---

		public GameOverUIScreen(EventHandler<MenuEvent> clientEvent, int collectedFruit, int score, int rewindCount, int mysteryBoxesCollected, int playCount, int playDays)
			: base(clientEvent)
		{
			// Retrieve the game state object
			_collectedFruit = collectedFruit;
			_score = score;
			_rewindCount = rewindCount;
			_mysteryBoxesCollected = mysteryBoxesCollected;

			// Each service must already be registered with the game; _gameState is used right
			// below and the others in Activate.
			Game game = GlobalData.RenlevanGame;
			{
				_gameState = (IGameState)game.Services.GetService(typeof(IGameState));
				_missionManager = (IMissionManager)game.Services.GetService(typeof(IMissionManager));
				_levelManager = (ILevelManager)game.Services.GetService(typeof(ILevelManager));
			}
			_stashFruit = _gameState.GetCurrencyBalance();

			// --- SETUP LEADERBOARDS ---
			_global_prev = Settings.ReadSetting<int>("global_prev", 0);
			_social_prev = Settings.ReadSetting<int>("social_prev", 0);

			_leaderboardManager = (ILeaderboardManager)game.Services.GetService(typeof(ILeaderboardManager));
			// Registered before the score is submitted so that any NewScoreAdded event for this
			// score can reach this screen; Unload removes it.
			_leaderboardManager.SetClientCallback(LeaderboardCallback);
			// A returned 0 means this score heads the local list, which Activate shows as a new
			// high score.
			_local_rank = _leaderboardManager.NewScore(score, rewindCount, playCount, playDays, true);
			_highScore = _leaderboardManager.GetHighScore();
		}

		/// <summary>
		/// Builds the whole UI on first activation only; when the instance is preserved the
		/// existing components, and the references held in the fields, stay as they are.
		/// </summary>
		public override void Activate(bool instancePreserved)
		{
			base.Activate( instancePreserved);

			if (!instancePreserved)
			{
				// Create the outer container with a raster - this is the root container for all the UI on this screen
				UIContainer rasterContainer = new UIContainer(_contentManager);
				// No-flow layout, so every child is positioned only by its own alignment rules
				// against the container or a sibling.
				rasterContainer.SetLayout(new Vector2(432, 976), FlowRule.NoFlow);
				rasterContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
				rasterContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
				rasterContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
				rasterContainer.DrawRaster = true;
				_UIRoot.AddChild(rasterContainer);
				SetTitle(Localization.String_GameOver, Color.Teal, rasterContainer);

				// Calculate the space available for the performance container
				float perfWidth = rasterContainer.GetAvailableWidth( null, null);

				// Create the performance container
				_perfContainer = new UIContainer(_contentManager);
				// Fills the raster's inner width and holds the score, stash and mission rows, each
				// a graphic button with texts to its right.
				_perfContainer.SetLayout(new Vector2(perfWidth, 400), FlowRule.NoFlow);
				_perfContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 0));
				_perfContainer.SetHAlign(HAlignRule.CenterInContainer, rasterContainer);
				_perfContainer.SetVAlign(VAlignRule.TopInContainer, rasterContainer);
				_perfContainer.BackgroundColor = Color.Black;
				_perfContainer.AddTo(rasterContainer);
				// Components in this list receive rotation updates from the base screen.
				_rotationList.Add(_perfContainer);		// Needs rotation updates

				// Score button
				_scoreButton = new UIGraphicLabelButton(_contentManager, Localization.String_TopLists, ScreenManager.Font, "leaderboards_ui", 2.0f);
				_scoreButton.SetHAlign(-16, HAlignRule.LeftInContainer, _perfContainer);
				_scoreButton.SetVAlign(-16, VAlignRule.TopInContainer, _perfContainer);
				_scoreButton.SetClientEvent(LeaderboardButton_Tapped);
				_scoreButton.AddTo(_perfContainer);

				// Score text, calculate the available width first
				_dynamicWidth = _perfContainer.GetAvailableWidth(_scoreButton, null);
				_scoreText = new UIText(_contentManager, String.Format(Localization.String_ScoreLabel, _score), ScreenManager.Font, Color.White);
				_scoreText.SetAvailableWidth(_dynamicWidth);
				_scoreText.Scale = new Vector2(1.5f);
				_scoreText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_scoreText.SetHAlign(HAlignRule.RightOfSibling, _scoreButton);
				_scoreText.SetVAlign(VAlignRule.TopOfSibling, _scoreButton);
				_scoreText.SetClientEvent(LeaderboardButton_Tapped);
				_scoreText.IsTappable = true;
				_scoreText.AddTo(_perfContainer);
				// Starts as the score text and is replaced below if the high-score line is added,
				// so the rank text always sits under the lowest of them.
				_scoreAlignComponent = _scoreText;

				// High score text
				if (_local_rank == 0)
				{
					// Created only when the local rank is 0; LanguageChanged checks it for null
					// for the same reason.
					_highScoreText = new UIText(_contentManager, Localization.String_NewHighScore, ScreenManager.Font, Color.Orange);
					_highScoreText.SetAvailableWidth(_dynamicWidth);
					_highScoreText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
					_highScoreText.SetHAlign(HAlignRule.LeftInSibling, _scoreText);
					_highScoreText.SetVAlign(VAlignRule.BelowSibling, _scoreText);
					_highScoreText.SetClientEvent(LeaderboardButton_Tapped);
					_highScoreText.IsTappable = true;
					_highScoreText.AddTo(_perfContainer);
					_scoreAlignComponent = _highScoreText;
				}

				// Ranking text, including any ranks reported before the UI existed
				lock (_rankLock)
				{
					// Has to run after _scoreAlignComponent and _dynamicWidth are set; it creates
					// _rankScoreText here, and from then on the callback refreshes that text
					// itself.
					SetRankingText();
				}

				// Stash button
				_stashButton = new UIGraphicLabelButton(_contentManager, Localization.String_Store, ScreenManager.Font, "fruit_ui", 2.0f);
				_stashButton.SetHAlign(HAlignRule.LeftInSibling, _scoreButton);
				// Stacked 8 pixels below the score button; the level button below repeats this,
				// forming a left column of three buttons.
				_stashButton.SetVAlign(8, VAlignRule.BelowSibling, _scoreButton);
				_stashButton.SetClientEvent(StashButton_Tapped);
				_stashButton.AddTo(_perfContainer);

				// Stash text
				_stashFruitsText = new UIText(_contentManager, String.Format( Localization.String_StashLabel, _stashFruit), ScreenManager.Font, Color.White);
				_stashFruitsText.SetAvailableWidth(_dynamicWidth);
				_stashFruitsText.SetHAlign(HAlignRule.RightOfSibling, _stashButton);
				_stashFruitsText.SetVAlign(VAlignRule.TopOfSibling, _stashButton);
				_stashFruitsText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_stashFruitsText.Scale = new Vector2(1.5f);
				_stashFruitsText.SetClientEvent(StashButton_Tapped);
				_stashFruitsText.IsTappable = true;
				_stashFruitsText.AddTo(_perfContainer);

				// Collected fruits and text label
				_collectedFruitsText = new UIText(_contentManager, String.Format(Localization.String_CollectedLabel, _collectedFruit), ScreenManager.Font, _grayColor);
				_collectedFruitsText.SetAvailableWidth(_dynamicWidth);
				_collectedFruitsText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				// Aligned with the stash text rather than the button, so it appears as a second
				// line of the stash row.
				_collectedFruitsText.SetHAlign(HAlignRule.LeftInSibling, _stashFruitsText);
				_collectedFruitsText.SetVAlign(VAlignRule.BelowSibling, _stashFruitsText);
				_collectedFruitsText.SetClientEvent(StashButton_Tapped);
				_collectedFruitsText.IsTappable = true;
				_collectedFruitsText.AddTo(_perfContainer);

				// Level button
				_levelButton = new UIGraphicLabelButton(_contentManager, Localization.String_Levels, ScreenManager.Font, "levels_ui", 1.5f);
				_levelButton.SetHAlign(HAlignRule.LeftInSibling, _stashButton);
				_levelButton.SetVAlign(8, VAlignRule.BelowSibling, _stashButton);				
				_levelButton.SetClientEvent(LevelButton_Tapped);
				_levelButton.AddTo(_perfContainer);

				// Missions title
				_missionTitle = new UIText(_contentManager, Localization.String_LevelsAndMissions, ScreenManager.Font, Color.White);
				_missionTitle.Scale = new Vector2(1.5f);
				_missionTitle.SetAvailableWidth(_dynamicWidth);
				_missionTitle.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_missionTitle.SetHAlign(HAlignRule.RightOfSibling, _levelButton);
				_missionTitle.SetVAlign(VAlignRule.TopOfSibling, _levelButton);
				_missionTitle.SetClientEvent(LevelButton_Tapped);
				_missionTitle.IsTappable = true;
				_missionTitle.AddTo(_perfContainer);

				// Mission statistics
				UpdateMissionStatusTexts();

				// Play button
				_playButtonContainer = new UIContainer(_contentManager);
				// Square container as wide as the performance box, tappable as a whole, so a tap
				// anywhere in it replays.
				_playButtonContainer.SetSize(new Vector2(perfWidth, perfWidth));
				_playButtonContainer.SetHAlign(HAlignRule.CenterInContainer, rasterContainer);
				_playButtonContainer.SetVAlign(VAlignRule.BelowSibling, _perfContainer);
				_playButtonContainer.SetDefaultSpacing(new Vector2(8, 8), new Vector2(4, 4));
				_playButtonContainer.IsTappable = true;
				_playButtonContainer.SetClientEvent(PlayButton_Tapped);
				_playButtonContainer.DrawBevelEdge = true;
				_playButtonContainer.AddTo(rasterContainer);
				_rotationList.Add(_playButtonContainer);	// Needs rotation updates

				// Play button graphic
				UIAnimation playGraphic = new UIAnimation(_contentManager);
				playGraphic.SetAnimName("ui", "playbutton", Color.White);
				playGraphic.SetHAlign(HAlignRule.CenterInContainer, _playButtonContainer);
				playGraphic.SetVAlign(VAlignRule.CenterInContainer, _playButtonContainer);
				playGraphic.Scale = new Vector2(3.0f);
				playGraphic.AddTo(_playButtonContainer);

				// Rewind graphic
				Color rewindGraphicColor = _mysteryBoxesCollected > 0 ? Color.LightPink * 0.5f : Color.White;
				_rewindGraphic = new UIAnimation(_contentManager);
				_rewindGraphic.SetAnimName("ui", "rewind", rewindGraphicColor);
				_rewindGraphic.SetHAlign(HAlignRule.CenterOfSibling, playGraphic);
				_rewindGraphic.SetVAlign(VAlignRule.CenterOfSibling, playGraphic);
				_rewindGraphic.Scale = new Vector2(3.0f);
				_playButtonContainer.AddChild(_rewindGraphic);

				// Play text
				_playText = new UIText(_contentManager, Localization.String_Replay, ScreenManager.Font, Color.White);
				_playText.SetHAlign(HAlignRule.CenterOfSibling, playGraphic);
				_playText.SetVAlign(VAlignRule.BelowSibling, playGraphic);
				_playText.AddTo(_playButtonContainer);

				// Mystery box pieces and text label
				if (_mysteryBoxesCollected > 0)
				{
					// Placed at the play graphic's centre; Update then moves it around that centre
					// on a circle each frame.
					_mysteryBoxGraphic = new UIAnimation(_contentManager);
					_mysteryBoxGraphic.SetAnimName("ui","mysterybox", Color.White);
					_mysteryBoxGraphic.SetHAlign(HAlignRule.CenterOfSibling, playGraphic);
					_mysteryBoxGraphic.SetVAlign(VAlignRule.CenterOfSibling, playGraphic);
					_mysteryBoxGraphic.Scale = new Vector2(2.0f);
					_playButtonContainer.AddChild(_mysteryBoxGraphic);

					_mysteryBoxText = new UIText(_contentManager, Localization.String_MysteryBoxCollected, ScreenManager.Font, Color.LightPink);
					_mysteryBoxText.SetHAlign(HAlignRule.CenterInContainer, _playButtonContainer);
					_mysteryBoxText.SetVAlign(VAlignRule.BottomInContainer, _playButtonContainer);
					_mysteryBoxText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
					_mysteryBoxText.Scale = new Vector2(1.0f);
					_mysteryBoxText.AddTo(_playButtonContainer);
				}

				// Credits button
				_creditsButton = new UIGraphicLabelButton(_contentManager, Localization.String_Credits, ScreenManager.Font, "credits_ui", 1.5f);
				_creditsButton.SetHAlign(HAlignRule.LeftInContainer, rasterContainer);
				_creditsButton.SetVAlign(VAlignRule.BelowSibling, _playButtonContainer);
				_creditsButton.SetClientEvent(CreditsButton_Tapped);
				_creditsButton.AddTo(rasterContainer);
				_rotationList.Add(_creditsButton);

				// Settings button
				_settingsButton = new UIGraphicLabelButton(_contentManager, Localization.String_Settings, ScreenManager.Font, "settings_ui", 1.5f);
				_settingsButton.SetHAlign(HAlignRule.CenterInContainer, rasterContainer);
				_settingsButton.SetVAlign(VAlignRule.BelowSibling, _playButtonContainer);
				_settingsButton.SetClientEvent(SettingsButton_Tapped);
				_settingsButton.AddTo(rasterContainer);
				_rotationList.Add(_settingsButton);

				// Sound button
				string label = Localization.String_Sounds;
				string graphicName = "sounds_master_on_ui";
				_soundsButton = new UIGraphicLabelButton(_contentManager, label, ScreenManager.Font, graphicName, 1.5f);
				_soundsButton.SetHAlign(HAlignRule.RightInContainer, rasterContainer);
				_soundsButton.SetVAlign(VAlignRule.BelowSibling, _playButtonContainer);
				_soundsButton.SetClientEvent(SoundsButton_Tapped);
				_soundsButton.AddTo(rasterContainer);
				_rotationList.Add(_soundsButton);
				// The icon starts from the current master audio state, since audio may already be
				// off when this screen opens.
				if (!_audioPolicy.IsAudioTypeEnabled(AudioType.Master))
				{
					_soundsButton.SetGraphic("sounds_master_off_ui");
				}
				// Start replay rotation
				_rewindPhaser.StartFloatPhaser(3000, MathHelper.TwoPi, 0, Phaser.PhaseFunction.Linear);
			}
		}

		/// <summary>
		/// Detaches the callback so leaderboard events stop reaching this screen once it is
		/// unloaded.
		/// </summary>
		public override void Unload()
		{
			_leaderboardManager.RemoveClientCallback(LeaderboardCallback);
			base.Unload();
		}

		/// <summary>
		/// Chooses one rank line, trying social first, then global, then local, and creates the
		/// text on the first call or replaces and repositions it later. Callers hold _rankLock when
		/// ranks can change concurrently.
		/// </summary>
		void SetRankingText()
		{
			// Ranking status strings
			string rankingText = null;
			// Social rank 3 with previous 5 gives "3, up 2"; with previous 0 just "3". An
			// unchanged rank sets no text and falls through to the global rank.
			if (_social_rank > 0)
			{
				int deltaRank = Math.Abs(_social_rank - _social_prev);
				if (_social_prev == 0)
				{
					rankingText = string.Format(Localization.String_RankSocialN, _social_rank);
				}
				else if (_social_rank < _social_prev)
				{
					rankingText = string.Format(Localization.String_RankSocialNUpM, _social_rank, deltaRank);
				}
				else if (_social_rank > _social_prev)
				{
					rankingText = string.Format(Localization.String_RankSocialNDownM, _social_rank, deltaRank);
				}
			}
			// Global rank is tried only if the social branch produced nothing.
			if ((_global_rank > 0) && (rankingText == null))
			{
				int deltaRank = Math.Abs(_global_rank - _global_prev);
				// Global positions are shown only inside the top 1000. At 1200 after a previous
				// 800, the player is told they left the top 1000; at 1200 after 1500 nothing is
				// set here.
				if (_global_rank < 1000)
				{
					if (_global_prev == 0)
					{
						rankingText = string.Format(Localization.String_RankGlobalN, _global_rank);
					}
					else if (_global_rank < _global_prev)
					{
						rankingText = string.Format(Localization.String_RankGlobalNUpM, _global_rank, deltaRank);
					}
					else if (_global_rank > _global_prev)
					{
						rankingText = string.Format(Localization.String_RankGlobalNDownM, _global_rank, deltaRank);
					}
				}
				else if (_global_prev > 0 && _global_prev < 1000)
				{
					rankingText = string.Format(Localization.String_RankGlobalDownTopN, 1000);
				}
			}
			// Local fallback: a stored 0-based rank of 4 is shown as 5. Rank 0 sets nothing here
			// because the new-high-score line already covers it.
			if ((_local_rank > 0) && (rankingText == null))
			{
				rankingText = String.Format(Localization.String_RankLocalN, _local_rank + 1);
			}

			// update rank string
			if (_rankScoreText == null)
			{
				// Line-splitting layout lets long localized rank texts wrap within the column
				// instead of shrinking.
				_rankScoreText = new UIText(_contentManager, rankingText, ScreenManager.Font, _grayColor);
				_rankScoreText.SetAvailableWidth(_dynamicWidth);
				_rankScoreText.SetTextLayout(UIText.UITextLayout.SplitLines);
				_rankScoreText.SetHAlign(HAlignRule.LeftInSibling, _scoreAlignComponent);
				_rankScoreText.SetVAlign(VAlignRule.BelowSibling, _scoreAlignComponent);
				_rankScoreText.SetClientEvent(LeaderboardButton_Tapped);
				_rankScoreText.IsTappable = true;
				_rankScoreText.AddTo(_perfContainer);
			}
			else
			{
				// Repositioned after the text changes because its size, and so its placement under
				// the anchor, can change.
				_rankScoreText.SetText(rankingText, _grayColor);
				_rankScoreText.CalculateDrawPosition(_perfContainer, _scoreAlignComponent);
			}
		}

		/// <summary>
		/// Called from MenuExit after a language change: every localized string is fetched again
		/// and each changed text is repositioned against the same anchor used when it was built.
		/// </summary>
		void LanguageChanged()
		{
			// Update menu title
			UpdateTitle(Localization.String_SnakeRewind, Color.Teal);

			// Update top list info
			_scoreButton.SetLabel(Localization.String_TopLists,Color.White);
			_scoreText.SetText(String.Format(Localization.String_ScoreLabel, _score), Color.White);
			// Each SetText is followed by CalculateDrawPosition, because the new string's size
			// moves the text relative to its anchor.
			_scoreText.CalculateDrawPosition(_perfContainer,null);
			if (_highScoreText != null)
			{
				_highScoreText.SetText(Localization.String_NewHighScore, Color.Orange);
				_highScoreText.CalculateDrawPosition(_perfContainer,_scoreText);
			}
			// Rebuilds the rank line in the new language from the ranks already known.
			SetRankingText();

			// Update archive info
			_stashButton.SetLabel(Localization.String_Store, Color.White);
			_stashFruitsText.SetText(String.Format(Localization.String_StashLabel, _stashFruit), Color.White);
			_stashFruitsText.CalculateDrawPosition(_perfContainer, _stashButton);
			_collectedFruitsText.SetText(String.Format(Localization.String_CollectedLabel, _collectedFruit), _grayColor);
			_collectedFruitsText.CalculateDrawPosition(_perfContainer, _stashFruitsText);

			_levelButton.SetLabel(Localization.String_Levels, Color.White);
			_missionTitle.SetText(Localization.String_LevelsAndMissions, Color.White);
			_missionTitle.CalculateDrawPosition(_perfContainer, null);
			// Rebuilds the mission texts, which also depend on the current mission counts.
			UpdateMissionStatusTexts();

			// Update replay button status
			_playText.SetText(Localization.String_Replay, Color.White);
			_playText.CalculateDrawPosition(_playButtonContainer, null);
			if (_mysteryBoxText != null)
			{
				_mysteryBoxText.SetText(Localization.String_MysteryBoxCollected, Color.LightPink);
				_mysteryBoxText.CalculateDrawPosition(_playButtonContainer, null);
			}

			// Update menu button labels
			_creditsButton.SetLabel(Localization.String_Credits, Color.White);
			_settingsButton.SetLabel(Localization.String_Settings, Color.White);
			string label = Localization.String_Sounds;
			_soundsButton.SetLabel(label, Color.White);
		}

		// UI Callbacks

		protected void LeaderboardButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound(_buttonSound);
			// Shared by the score button and all score and rank texts, which are tappable for
			// this.
			ScreenManager.AddScreen(new LeaderboardUIScreen(),ControllingPlayer);
		}

		protected void LevelButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound(_buttonSound);
			// MenuExit is passed so this screen learns of changes made in the level screen, such
			// as missions or fruit.
			ScreenManager.AddScreen(new LevelUIScreen(MenuExit), ControllingPlayer);
		}

		protected void PlayButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound(_buttonSound);
			// A new gameplay screen is built on each replay; an overtake target is attached only
			// when a successful leaderboard result supplied one.
			MatoPeliScreen gameplayScreen = new MatoPeliScreen();
			if (_overtakeName != null)
			{
				gameplayScreen.SetOvertakePlayer( _overtakeName, _overtakeScore);
			}
			LoadingScreen.Load(ScreenManager, true, PlayerIndex.One, gameplayScreen);
		}

		protected void SettingsButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound(_buttonSound);
			ScreenManager.AddScreen(new SettingsUIScreen(MenuExit),ControllingPlayer);
		}

		protected void CreditsButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound(_buttonSound);
			ScreenManager.AddScreen(new CreditsUIScreen(),ControllingPlayer);
		}

		protected void SoundsButton_Tapped(object sender, UIEvent e)
		{
			// The icon and the audio state are switched together, so the icon always shows the
			// state after the tap.
			if (_audioPolicy.IsAudioTypeEnabled( AudioType.Master))
			{
				_audioPolicy.PlaySound(_buttonSound); // Needs to be above DisableAudioType - otherwise the button sound is not played

				_soundsButton.SetGraphic("sounds_master_off_ui");
				_audioPolicy.DisableAudioType( AudioType.Master);
			}
			else
			{
				_soundsButton.SetGraphic("sounds_master_on_ui");
				_audioPolicy.EnableAudioType( AudioType.Master);

				_audioPolicy.PlaySound(_buttonSound); // Needs to be below EnableAudioType - otherwise the sound is not played
			}
		}

		protected void StashButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound(_buttonSound);
			ScreenManager.AddScreen(new StashUIScreen(MenuExit, 0), ControllingPlayer);
		}

		/// <summary>
		/// Receives results from the level, settings and stash screens. Items that concern this
		/// screen's texts or icon are handled here; control and fruit-multiplier items are passed
		/// on to this screen's own client through SendClientEvent.
		/// </summary>
		void MenuExit(object sender, MenuEvent menuEvent)
		{
			MenuEvent.MenuItem item = menuEvent.GetItem();
			switch (item)
			{
				case MenuEvent.MenuItem.SoundsChanged:
					if (!_audioPolicy.IsAudioTypeEnabled(AudioType.Master))
					{
						_soundsButton.SetGraphic("sounds_master_off_ui");
					}
					else
					{
						_soundsButton.SetGraphic("sounds_master_on_ui");
					}
					break;
				case MenuEvent.MenuItem.LanguageChanged:
					LanguageChanged();
					break;
				case MenuEvent.MenuItem.ControlSchemeChanged:
					SendClientEvent(item);
					break;
				case MenuEvent.MenuItem.ControlDividerChanged:
					SendClientEvent(item);
					break;
				case MenuEvent.MenuItem.ControlVisibilityChanged:
					SendClientEvent(item);
					break;
				case MenuEvent.MenuItem.DPadButtonScaleChanged:
					SendClientEvent(item);
					break;
				case MenuEvent.MenuItem.SwipeSensitivityChanged:
					SendClientEvent(item);
					break;
				case MenuEvent.MenuItem.FruitUpdated:
					// The balance is read again because the stash screen can spend or add fruit;
					// the change is also passed on to the client.
					_stashFruit = _gameState.GetCurrencyBalance();
					_stashFruitsText.SetText(String.Format(Localization.String_StashLabel, _stashFruit), Color.White);
					SendClientEvent(item);
					break;
				case MenuEvent.MenuItem.FruitMultiplierUpdated:
					SendClientEvent(item);
					break;
				case MenuEvent.MenuItem.MissionsChanged:
					// Missions can change in the level screen, so the status and reward lines are
					// rebuilt.
					UpdateMissionStatusTexts();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Derives the mission lines from the mission manager and the game state. Inside a level: 0
		/// open missions shows all done plus a new level unlocked, 1 the singular prompt, N the
		/// plural prompt with N. Outside a level, the reward line appears while fewer than 3
		/// missions are open or the last level is still locked; with 5 open and the last level
		/// unlocked it is removed.
		/// </summary>
		void UpdateMissionStatusTexts()
		{
			// Whether the last level is unlocked is used only to decide whether the reward line is
			// shown outside a level.
			bool lastLevelCompleted = _gameState.IsLevelUnlocked( _levelManager.GetLastLevelId());     // WARNING: assumes the missions are attached to levels
			// A result of -1 means the current missions are not tied to a level.
			bool isInLevel = _gameState.MissionsBelongToLevel(PlatformSupport.GlobalData.RenlevanGame) != -1;
			int uncompletedMissionCount = _missionManager.GetUncompletedMissionCount();
			int rewardFruitCount = _missionManager.GetCompletedMissionsReward();
			string missionStatusText = null;
			string missionRewardText = null;
			if (isInLevel)
			{
				// Mission status text
				if (uncompletedMissionCount == 0)
				{
					missionStatusText = Localization.String_AllMissionsCompleted;
					missionRewardText = Localization.String_NewLevelUnlocked;
				}
				else
				{
					missionStatusText = uncompletedMissionCount == 1
						? Localization.String_Complete1MissionToUnlockLevel
						: Localization.String_CompleteNMissionsToUnlockLevel;
					// The chosen string is formatted with the count, so 3 open missions yields the
					// plural prompt filled with 3.
					missionStatusText = string.Format(missionStatusText, uncompletedMissionCount);
				}
			}
			else
			{
				// Mission status text
				missionStatusText = uncompletedMissionCount == 0
					? Localization.String_AllMissionsCompleted
					: Localization.String_CompleteMissionsToClaimReward;

				// Mission reward text
				missionRewardText = uncompletedMissionCount < 3 || !lastLevelCompleted
					? Localization.String_RewardAvailable
                    : null;
			}

			// Created on the first call; later calls only change the text and reposition it under
			// the mission title.
			if (_missionStatusText == null)
			{
				_missionStatusText = new UIText(_contentManager, missionStatusText, ScreenManager.Font, _grayColor);
				_missionStatusText.SetAvailableWidth( _dynamicWidth + 2);
				_missionStatusText.SetTextLayout(UIText.UITextLayout.SplitLines);
				_missionStatusText.SetHAlign(HAlignRule.LeftInSibling, _missionTitle);
				_missionStatusText.SetVAlign(-4, VAlignRule.BelowSibling, _missionTitle);
				_missionStatusText.SetClientEvent(LevelButton_Tapped);
				_missionStatusText.IsTappable = true;
				_missionStatusText.AddTo(_perfContainer);
			}
			else
			{
				_missionStatusText.SetText(missionStatusText, _grayColor);
				_missionStatusText.CalculateDrawPosition(_perfContainer, _missionTitle);
			}

			// Lines below it anchor to the status text, so the reward text is recreated or
			// repositioned after the status text has been updated.
			if (missionRewardText != null)
			{
				if (_missionRewardText == null)
				{
					_missionRewardText = new UIText(_contentManager, missionRewardText, ScreenManager.Font, Color.Orange);
				
					_missionRewardText.SetAvailableWidth( _dynamicWidth);
					_missionRewardText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
					_missionRewardText.SetHAlign(HAlignRule.LeftInSibling, _missionTitle);
					_missionRewardText.SetVAlign(VAlignRule.BelowSibling, _missionStatusText);
					_missionRewardText.AddTo(_perfContainer);
				}
				else
				{
					_missionRewardText.SetText(missionRewardText, Color.Orange);
					_missionRewardText.CalculateDrawPosition(_perfContainer, _missionStatusText);
				}
			}
			else
			{
				if (_missionRewardText != null)
				{
					// Removed from the container and cleared, so the next call that needs a reward
					// line creates it again.
					_perfContainer.RemoveChild( _missionRewardText);	
					_missionRewardText = null;
				}
			}
		}

		/// <summary>
		/// Runs every frame: the title animation steps, then the rewind spin and the mystery box
		/// orbit, all driven by Phaser values.
		/// </summary>
		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

			// Animate heading
			switch (_titleChangeStep)
			{
				// Step 0 starts a phaser aimed at 1 and moves on at once; step 1 waits for it to
				// end before starting the fade of steps 2 and 3.
				case 0:
					_titlePhaser.StartFloatPhaser(0, 0.0f, 1.0f, Phaser.PhaseFunction.Linear);
					_titleChangeStep = 1;
					break;
				case 1:
					if (_titlePhaser.IsEnded())
					{
						// A phaser from 1 to 0, whose value fades the title out.
						_titlePhaser.StartFloatPhaser(5000, 1000, 1.0f, 0.0f, Phaser.PhaseFunction.Linear);
						_titleChangeStep = 2;
					}
					break;
				case 2:
					_titlePhaser.Update( gameTime);
					if (_titlePhaser.IsEnded())
					{
						// Once the fade-out ends the title text is switched and faded back in from
						// 0 to 1; step 4 matches no case, so the title then stays as it is.
						UpdateTitle( Localization.String_SnakeRewind, Color.Teal);
						_titlePhaser.StartFloatPhaser(2000, 0.0f, 1.0f, Phaser.PhaseFunction.Linear);
						_titleChangeStep = 3;
					}
					break;
				case 3:
					if (_titlePhaser.IsEnded())
					{
						_titleChangeStep = 4;
					}
					break;
			}
			_titlePhaser.Update( gameTime);
			// The title's transparency follows the phaser on every frame, whatever the step.
			_titleAlpha = _titlePhaser.CurrentFloat;

			// Animate replay button rotation
			_rewindPhaser.Update(gameTime);
			// The phaser value is used directly as the rotation in radians.
			_rewindGraphic.EffectRotation = _rewindPhaser.CurrentFloat;

			// Restart replay rotation
			if (_rewindPhaser.CurrentFloat == 0)
			{
				// Restarted as soon as the value reaches exactly 0, so the graphic keeps spinning
				// in a loop that repeats every 3000.
				_rewindPhaser.StartFloatPhaser(3000, MathHelper.TwoPi, 0, Phaser.PhaseFunction.Linear);
			}

			// Rotate replay button mystery box
			if (_mysteryBoxGraphic != null)
			{
				// The box orbits 126 pixels from the play graphic centre, trailing the rewind
				// graphic by 0.1 radians. At rotation 0 the offset is (0,126), straight below; at
				// π/2 it is (-126,0), to the left.
				float rotation = _rewindPhaser.CurrentFloat - 0.1f;
				Vector2 position = Vector2.Transform( new Vector2(0,126), Matrix.CreateRotationZ(rotation));
				_mysteryBoxGraphic.EffectPosition = position;
				_mysteryBoxGraphic.EffectRotation = rotation;
			}
		}


		protected override void OnCancel()
		{
			base.OnCancel();
			// Back on this screen closes the game instead of returning to an earlier screen.
			ScreenManager.Game.Exit();
		}

		/// <summary>
		/// Handles results of the score submission; both branches change the rank fields under
		/// _rankLock and refresh the text only if Activate has already created it, otherwise
		/// Activate picks up the new values.
		/// </summary>
		void LeaderboardCallback(object sender, LeaderboardEvent leaderboardEvent)
		{
			object eventData = leaderboardEvent.EventData;
			string eventText = eventData != null ? eventData.ToString() : null;

			switch (leaderboardEvent.EventType)
			{
				case LeaderboardEventType.NewScoreAddedOk:
					// The leaderboard callback may arrive off the update thread; locking on the
					// rank lock serialises rank changes and their text update.
					lock(_rankLock)
					{
						// For this event type the payload must be a ScorePositionData; any other
						// non-null type makes the cast throw.
						ScorePositionData positionData = (ScorePositionData)eventData;
						if (positionData != null)
						{
							_global_rank = positionData.global_position;
							_social_rank = positionData.social_position;
							// The new ranks are saved as the previous ones for the next game-over
							// screen; _global_prev and _social_prev here keep their older values,
							// so this screen shows movement relative to the last game.
							Settings.BeginAtomicSetting( true);
							Settings.WriteAtomicSetting<int>("global_prev", _global_rank);
							Settings.WriteAtomicSetting<int>("social_prev", _social_rank);
							Settings.EndAtomicSetting();
							if (_social_rank != 0)
							{
								// Overtake target is taken only when a social rank exists.
								_overtakeName = positionData.next_name;
								_overtakeScore = positionData.next_score;
							}
							if (_rankScoreText != null)
								SetRankingText();
						}
					}
					break;
				case LeaderboardEventType.NewScoreAddedFail:
					lock(_rankLock)
					{
						// On failure all ranks and the overtake target are cleared, so the rank
						// line falls back to the local rank and replay gets no target.
						_global_rank = 0;
						_social_rank = 0;
						_overtakeName = null;
						_overtakeScore = 0;
						if (_rankScoreText != null)
							SetRankingText();
					}
					break;
			}
		}
	}
}
