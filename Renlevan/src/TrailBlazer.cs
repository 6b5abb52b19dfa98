using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using GameStateManagement;

using PlatformSupport;
using Renlevan.Common.Localization;
using System.IO.IsolatedStorage;

namespace Renlevan
{
	/// <summary>
	/// Shows a dotted Trail on the grid, advances it as the snake steps on each point in order, and
	/// fails it on a wrong step or when the entry timeout runs out.
	/// </summary>
	public class TrailBlazer
	{
		ISensorManager _sensorManager;
		IGameState _gameState;

		GraphicsDevice _graphicsDevice;
		SpriteBatch _spriteBatch;

		MatoGrid _grid;

		#region Graphical Data
		Texture2D _spriteSheet;
		BlendState _blendState;
		Color _drawColor;

		SpriteFont _font;

		Rectangle _onRect;
		Rectangle _offRect;
		Rectangle _arrowRect;

		Rectangle _startRect;
		#endregion Graphical Data


		#region Trail Data
		/// <summary>
		/// Count of how many Trails were created.
		/// </summary>
		int _trailsCreated;
		/// <summary>
		/// Count of how many Trails have been finished.
		/// </summary>
		int _trailsFinished;
		/// <summary>
		/// Index into _trailDefinitionList, selecting the last Trail
		/// that was used.
		/// </summary>
		int _lastTrailIndex = 0;
		/// <summary>
		/// Whether the last Trail was finished.
		/// </summary>
		bool _lastTrailFinished = true;
		#endregion TrailData

		List<Point> _currentTrail = null;

		int _rewardAmount = 0;
		string _rewardString;
		int _rewardMultiplier = 1;

		int _trailStep = 0;
		public bool IsActive { get { return !(_currentTrail == null); } }
		public bool IsStarted { get { return (_trailStep > 0); } }

		List<Vector2> _drawPositions;
		List<Vector2> _fadePositions;
		int _entryTimeout = 0;

		int _drawIndex = 0;
		int _drawOnIndex = 0;

		int _drawElapsed = 0;
		int _drawInterval = 10;


		int _fadeIndex = 0;
		int _fadeOnIndex = 0;

		Vector2 _origin;

		Phaser _startPhaser;
		Vector2 _rewardStringOrigin = Vector2.Zero;

		float _startRotation = 0;
		Phaser _fadeAlpha;

		Color _rewardColor = Color.LightGreen;

		bool _rewardIsFruit = true;

		Random _random;

		List<int[]> _trailDefinitionList = new List<int[]>();

		/// <summary>
		/// Returns whether the current reward is a fruit.
		/// </summary>
		public bool IsRewardFruit
		{
			get
			{
				return _rewardIsFruit;
			}
		}
		/// <summary>
		/// Returns the amount of the last reward given by a TrailBlazer Trail.
		/// </summary>
		public int RewardAmount
		{
			get
			{
				return _rewardAmount;
			}
		}
		public TrailBlazer (GraphicsDevice graphicsDevice, SpriteBatch spriteBatch, ContentManager content,
			Texture2D spriteSheet, Dictionary<string, Rectangle> spriteMap, string keyBase,
			MatoGrid grid, SpriteFont font, Color drawColor, BlendState blendState)
		{
			_graphicsDevice = graphicsDevice;
			_spriteBatch = spriteBatch;
			_grid = grid;
			_spriteSheet = spriteSheet;

			_font = font;
			_drawColor = drawColor;
			_blendState = blendState;

			// Both services must be registered before construction; the casts throw if the
			// registered objects have other types.
			_gameState = (IGameState)GlobalData.RenlevanGame.Services.GetService (typeof(IGameState));
			_sensorManager = (ISensorManager)GlobalData.RenlevanGame.Services.GetService (typeof(ISensorManager));

			_random = new Random();

			_drawPositions = new List<Vector2> ();
			_fadePositions = new List<Vector2> ();

			_onRect = spriteMap [keyBase + "_on"];
			_offRect = spriteMap [keyBase + "_off"];
			_arrowRect = spriteMap [keyBase + "_start_arrow"];

			// Every dot is drawn centred on its grid position, using the on rect's size for both
			// rects.
			_origin = new Vector2 (_onRect.Width / 2f, _onRect.Height / 2f);

			_startPhaser = new Phaser ();
			_startPhaser.StartFloatPhaser (0, 1, 1, Phaser.PhaseFunction.Linear);

			_fadeAlpha = new Phaser ();
			_fadeAlpha.StartFloatPhaser (0, 0, 0, Phaser.PhaseFunction.Linear);

			LoadData ();
			#region Trail Map
			// Create trails by index number, to use in ChooseTrailIndex() method,
			// and have the guaranteed order of complexity as they are added to the map.
			_trailDefinitionList.Add (Trails.TrailLine);							// 1  line, length 5
			_trailDefinitionList.Add (Trails.TrailSquareMedium);					// 2  square, 20 long side
			_trailDefinitionList.Add (Trails.TrailEezy1Big);						// 3  Easy shape
			_trailDefinitionList.Add (Trails.TrailEezy2Big);						// 4  Easy shape
			_trailDefinitionList.Add (Trails.TrailSnail);							// 5  Snail
			_trailDefinitionList.Add (Trails.TrailSquareBig);						// 6  square, 30 long side
			_trailDefinitionList.Add (Trails.TrailTrailBlazer);						// 7  TrailBlazer - text reduced so it still fits (20 left, 3 down, remove two lower o loops to fit in 70 wide)
			_trailDefinitionList.Add (Trails.TrailSquareBiggest);					// 8  square, 40 long side
			_trailDefinitionList.Add (Trails.TrailPoles);							// 9  Planet poles
			_trailDefinitionList.Add (Trails.TrailEezy3Big);						// 10 Easy shape
			_trailDefinitionList.Add (Trails.TrailFruitBomb);						// 11 fruit bomb
			_trailDefinitionList.Add (Trails.TrailMagnet);							// 12 Magnet
			_trailDefinitionList.Add (Trails.TrailSuperSizer);						// 13 Super Sizer
			_trailDefinitionList.Add (Trails.TrailButtonSideways);					// 14 Button
			_trailDefinitionList.Add (Trails.TrailKnobEasy);						// 15 Knob
			_trailDefinitionList.Add (Trails.TrailSwirl1);							// 16 Swirl
			_trailDefinitionList.Add (Trails.TrailRadiatorSmallUnbalanced);			// 17 Radiator small unbalanced
			_trailDefinitionList.Add (Trails.TrailLetterH);							// 18 letter H
			_trailDefinitionList.Add (Trails.TrailLetterSMedium);					// 19 medium letter S
			_trailDefinitionList.Add (Trails.TrailMultipoint);						// 20 Multipoint
			_trailDefinitionList.Add (Trails.TrailRadiatorSmallVertical);			// 21 Radiator small vertical
			_trailDefinitionList.Add (Trails.TrailPollenator);						// 22 one below top, shift 2 in so fits in 29 wide
			_trailDefinitionList.Add (Trails.HelmetBatman);							// 23 Helmet - batman
			_trailDefinitionList.Add (Trails.HelmetKnightSimple);					// 24 Helmet - knight (not grill)
			_trailDefinitionList.Add (Trails.TrailSpiral);							// 25 Spiral inward
			_trailDefinitionList.Add (Trails.TrailRadiatorSmall);					// 26 Radiator small
			_trailDefinitionList.Add (Trails.TrailPusla);							// 27 Pusla
			_trailDefinitionList.Add (Trails.HelmetKnightSpartan);					// 28 Spartan
			_trailDefinitionList.Add (Trails.TrailZigguratSmall);					// 29 Ziggurat, 30 tall, 10 wide
			_trailDefinitionList.Add (Trails.TrailMultiplier);						// 30 Multiplier, x2 in LB
			_trailDefinitionList.Add (Trails.TrailWaves);							// 31 Waves
			_trailDefinitionList.Add (Trails.TrailCastle);							// 32 Castle
			_trailDefinitionList.Add (Trails.TrailRadiatorBig);						// 33 Radiator big
			_trailDefinitionList.Add (Trails.TrailMazeMediumSwirl);					// 34 Medium maze with swirl in middle
			_trailDefinitionList.Add (Trails.TrailSquareRounded);					// 35 Rounded corner square
			_trailDefinitionList.Add (Trails.TrailSaguaroCactusBig);				// 36 Saguaro Cactus, fat arms
			_trailDefinitionList.Add (Trails.TrailMazeSmall);						// 37 Maze small - entirely within default start
			_trailDefinitionList.Add (Trails.TrailMazeMediumBalanced);				// 38 Compact maze, fits within default start
			_trailDefinitionList.Add (Trails.TrailThumbsUp);						// 39 Thumbs up
			_trailDefinitionList.Add (Trails.HelmetKnightGrill);					// 40 Helmet - knight (grill)
			_trailDefinitionList.Add (Trails.TrailSubmarine);						// 41 Submarine with periscope
			_trailDefinitionList.Add (Trails.TrailSaguaroCactusThinBig);			// 42 Saguaro Cactus, thin arms - LB
			_trailDefinitionList.Add (Trails.TrailDonaldDuck);						// 43 Donald Duck
			_trailDefinitionList.Add (Trails.TrailMoose);							// 44 Moose
			_trailDefinitionList.Add (Trails.TrailLollipop);						// 45 Spiral Lollipop
			_trailDefinitionList.Add (Trails.TrailAlienSpaceInvader);				// 46 Space invader
			_trailDefinitionList.Add (Trails.TrailDogFace);							// 47 Dog face
			_trailDefinitionList.Add (Trails.TrailHouse);							// 48 House
			_trailDefinitionList.Add (Trails.TrailOak);								// 49 Oak
			_trailDefinitionList.Add (Trails.TrailUmbrella);						// 50 Umbrella
			_trailDefinitionList.Add (Trails.TrailMazeBigOpenCenter);				// 51 8 Lanes, open middle
			_trailDefinitionList.Add (Trails.TrailPacMan);							// 52 PacMan
			_trailDefinitionList.Add (Trails.TrailMickeyMouse);						// 53 MickeyMouse
			_trailDefinitionList.Add (Trails.TrailAlienDefender);					// 54 AlienDefender
			_trailDefinitionList.Add (Trails.TrailCatFace);							// 55 Cat face
			#endregion TrailMap
		}

		public void SaveData()
		{
			// The four progress values are written as one group, so Trail choice after a restart
			// uses a consistent snapshot.
			PlatformSupport.Settings.BeginAtomicSetting(true);
			PlatformSupport.Settings.WriteAtomicSetting<int>("trailscreated", _trailsCreated);
			PlatformSupport.Settings.WriteAtomicSetting<int>("trailsfinished", _trailsFinished);
			PlatformSupport.Settings.WriteAtomicSetting<int>("lasttrailindex", _lastTrailIndex);
			PlatformSupport.Settings.WriteAtomicSetting<bool>("lasttrailfinished", _lastTrailFinished);
			PlatformSupport.Settings.EndAtomicSetting();
		}

		public void LoadData()
		{
			PlatformSupport.Settings.BeginAtomicSetting(false);
			_trailsCreated = PlatformSupport.Settings.ReadAtomicSetting<int>("trailscreated", 0);
			_trailsFinished = PlatformSupport.Settings.ReadAtomicSetting<int>("trailsfinished", 0);
			_lastTrailIndex = PlatformSupport.Settings.ReadAtomicSetting<int>("lasttrailindex", 0);
			// With no saved data, the last Trail counts as failed, unlike the field default of
			// true.
			_lastTrailFinished = PlatformSupport.Settings.ReadAtomicSetting<bool>("lasttrailfinished", false);
			PlatformSupport.Settings.EndAtomicSetting();
		}

		public void WriteSerializedData()
		{
			SerializeData pausedStateData = _gameState.GetGameStateData();
			this.SaveData();
		}

		public void ReadSerializedData()
		{
		}

		/// <summary>
		/// Chooses a Trail index based on how many Trails were created and finished,
		/// and whether the last Trail was finished.
		/// </summary>
		/// <returns>Selected Trail index.</returns>
		private int ChooseTrailIndex()
		{
			int numTrails = _trailDefinitionList.Count;
			int minTrail = 0;
			int maxTrail = numTrails;
			int retTrail;
			bool storeLast = true;
			// The first four Trails are shown in order until four have been finished, so a failed
			// beginner sees the same Trail again.
			if (_trailsFinished < 4)
			{
				// Set it to whatever the finished count is, so each new Trails will be added.
				retTrail = _trailsFinished;
			}
			else
			{
				// Counts 10, 20, ... pick from the upper half of the list without recording the
				// index, so the adaptive progression resumes from the previous Trail afterwards.
				if (_trailsCreated % 10 == 0)
				{
					// Every once and again, go for something in the middle of the list.
					minTrail = numTrails / 2;
					storeLast = false;
				}
				else if (_lastTrailFinished)
				{
					// Last Trail finished - advance to more complex Trail.
					minTrail = _lastTrailIndex + 1;
					// Keeps the three-wide window inside the list, e.g. with 55 Trails the window
					// is at most 52 to 54.
					minTrail = MathHelper.Clamp(minTrail, 0, numTrails - 3);
					maxTrail = minTrail + 3;
				}
				else
				{
					// Last Trail failed - Give the player an easier Trail.
					minTrail = _lastTrailIndex - 3;
					// The lower bound of 1 means the first Trail is never chosen again on a
					// failure.
					minTrail = MathHelper.Clamp(minTrail, 1, numTrails - 3);
					maxTrail = minTrail + 3;
				}
				retTrail = _random.Next(minTrail, maxTrail);
			}
			if (storeLast)
			{
				_lastTrailIndex = retTrail;
			}
			return retTrail;
		}

		public void Start()
		{
			_entryTimeout = 20000;
			_trailsCreated++;
			_startRect = _arrowRect;
			_currentTrail = new List<Point>();

			Matrix sensorMatrix = _sensorManager.GetOrientationMatrix();

			int[] trailDef = null;
			// A saved index or count that no longer fits the list falls back to the first Trail.
			try
			{
				trailDef = _trailDefinitionList[ChooseTrailIndex()];
			}
			catch
			{
				trailDef = _trailDefinitionList[0];
				_lastTrailIndex = 0;
			}
			bool sensorAdjust = trailDef[0] == 1 ? true : false;
			// The multiplier is applied when the Trail starts, so SetRewardParams only affects
			// later Trails.
			_rewardAmount = trailDef[1] * _rewardMultiplier;
			_rewardString = _rewardAmount.ToString ();
			if (_rewardIsFruit)
			{
				_rewardString += Localization.String_FruitSymbol;
			}
			_rewardStringOrigin = _font.MeasureString (_rewardString) * 0.5f;
			Vector2 curPos = new Vector2(trailDef[2], trailDef[3]);
			Vector2 origin;
			if (sensorAdjust)
			{
				#region non-zero _startRotation
				_startRotation = _sensorManager.GetOrientationRotation();
				origin = new Vector2(13 * 0.5f, 21 * 0.5f);
				// Rotates the start point about the centre of a 13 by 21 area; segment vectors
				// below are rotated with the orientation matrix instead, without an offset.
				curPos = Vector2.Transform(curPos - origin, Matrix.CreateRotationZ(_sensorManager.GetOrientationRotation())) + origin;
				#endregion non-zero _startRotation
			}
			else
			{
				_startRotation = 0;
			}
			Point curPoint = new Point((int)Math.Round(curPos.X), (int)Math.Round(curPos.Y));

			_currentTrail.Add(curPoint);
			Vector2 baseVec = _grid.GetObject(curPoint.X, curPoint.Y).DrawPosition;
			_drawPositions.Add(baseVec);

			Vector2 lastDrawPos = baseVec;
			// Entries 0 and 1 are the sensor flag and reward, 2 and 3 the start point; each later
			// pair is one segment vector, so pair index i starts at 2. An odd trailing int is
			// ignored by the integer division.
			for (int i = 2; i < trailDef.Length / 2; ++i)
			{
				curPos.X = trailDef[(i * 2)];
				curPos.Y = trailDef[(i * 2) + 1];
				if (sensorAdjust)
				{
					curPos = Vector2.Transform(curPos, sensorMatrix);
				}
				// Each segment is expected to run along one axis or a diagonal, e.g. (0,5) gives
				// length 5 and unit step (0,1), adding five points. A zero vector gives length 0
				// and a divide by zero.
				int length = (int)Math.Round(Math.Max(Math.Abs(curPos.X), Math.Abs(curPos.Y)));
				curPos = curPos / length;
				for (int j = 0; j < length; ++j)
				{
					Point newPoint = new Point(curPoint.X + (int)Math.Round(curPos.X), curPoint.Y + (int)Math.Round(curPos.Y));
					_currentTrail.Add(newPoint);
					curPoint = newPoint;
					baseVec = _grid.GetObject(newPoint.X, newPoint.Y).DrawPosition;
					// Every grid point adds a midpoint dot and then the point's own dot, so each
					// step owns two draw positions, matching the += 2 on _drawOnIndex.
					_drawPositions.Add(Vector2.Lerp(lastDrawPos, baseVec, 0.5f));
					_drawPositions.Add(baseVec);
					lastDrawPos = baseVec;
				}
			}

			_drawIndex = 0;
			_drawOnIndex = 0;
			_trailStep = 0;

			// The whole Trail is revealed in about 3000 ms whatever its size, e.g. 151 positions
			// gives a 19 ms interval. More than 3000 positions would make the interval 0 and stall
			// the reveal loop in Update.
			_drawInterval = 3000 / _drawPositions.Count;
			// Starting at a full interval delays the first dot by one interval.
			_drawElapsed = _drawInterval;

			_startPhaser.StartFloatPhaser (0, 1000, 1, 0, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Loop, new EventHandler<EventArgs>(ArrowBlink));
		}

		/// <summary>
		/// Event handler triggered by the _startPhaser routine.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void ArrowBlink(object sender, EventArgs e)
		{
			_grid.SendGridEvent (this, GridEventType.TrailBlazerArrowBlink, null);
		}

		/// <summary>
		/// Stop a Trail from being drawn - usually when the player fails
		/// to properly follow the path, or when another event causes the
		/// game to exit from the current level.
		/// </summary>
		public void Stop()
		{
			if (!(_currentTrail == null))
			{
				// Set up the fading trail, that will finish drawing the Trail.
				_fadeAlpha.StartFloatPhaser (2000, 1, 0, Phaser.PhaseFunction.Linear);
				// The fade takes over the live list by reference; a new list is made for
				// _drawPositions so the two never share later additions.
				_fadePositions = _drawPositions;
				_fadeOnIndex = _drawOnIndex;
				_fadeIndex = _drawIndex;

				_drawIndex = 0;
				_drawPositions = new List<Vector2>();

				_currentTrail = null;

				_trailStep = 0;
			}
		}

		public void EmitParticles(ParticleEmitter emitter, Color color)
		{
			int maxParticles = emitter.MaxNumParticles;
			// Spreads the emitter budget across the faded dots, from 1 to 3 particles each.
			int drawCount = (int)MathHelper.Clamp((float)maxParticles / (float)_fadePositions.Count, 1f, 3f);

			for (int i = 0; i < _fadePositions.Count; ++i)
			{
				emitter.Position = _fadePositions[i];
				emitter.Burst(drawCount, color * 0.5f, 3, 7);
			}
		}

		/// <summary>
		/// Set the reward parameters used by the next Trails.
		/// </summary>
		/// <param name="rewardIsFruit">Whether the reward is a fruit.</param>
		/// <param name="multiplier">Reward multiplier.</param>
		/// <param name="color">Color of the reward text.</param>
		public void SetRewardParams(bool rewardIsFruit, int multiplier, Color color)
		{
			_rewardIsFruit = rewardIsFruit;
			_rewardMultiplier = multiplier;
			_rewardColor = color;
		}

		public void SnakeMoved(Point gridPoint)
		{
			if (!(_currentTrail == null))
			{
				// Points must be stepped on strictly in order. Before the first step any other
				// position is ignored, so the player may wander until reaching the start.
				if (gridPoint == _currentTrail[_trailStep])
				{
					_grid.SendGridEvent(this, GridEventType.TrailBlazerStep, null);
					_trailStep++;
					_drawOnIndex += 2;

					// Start and completion are checked as alternatives, so a Trail of a single
					// point is never reported completed.
					if (_trailStep == 1)
					{
						_grid.SendGridEvent(this, GridEventType.TrailBlazerStarted, null);
					}
					else if (_trailStep == _currentTrail.Count)
					{
						_trailsFinished++;
						_lastTrailFinished = true;
						this.Stop();
						_grid.SendGridEvent(this, GridEventType.TrailBlazerCompleted, null);
					}
				}
				else if (_trailStep != 0)
				{
					_lastTrailFinished = false;
					// Backs off one position so the dot of the missed step is drawn as off.
					_drawOnIndex--;
					this.Stop();
					_rewardAmount = 0;
					_grid.SendGridEvent(this, GridEventType.TrailBlazerFailed, null);
				}
			}
		}

		public void Update(GameTime gameTime)
		{
			if (!(_currentTrail == null))
			{
				_startPhaser.Update (gameTime);
				#region Waiting Timer
				if (_trailStep == 0)
				{
					if (_entryTimeout > 0)
					{
						// Only counts down before the first step; stepping on the start stops the
						// timeout.
						_entryTimeout -= gameTime.ElapsedGameTime.Milliseconds;
						if (_entryTimeout <= 0)
						{
							_lastTrailFinished = false;
							this.Stop();
							_rewardAmount = 0;
							_grid.SendGridEvent(this, GridEventType.TrailBlazerFailed, null);
						}
					}
				}
				else
				{
					_startRect = _onRect;
					// Once started, the blinking start arrow is swapped for a steady on dot with
					// full alpha.
					_startPhaser.StartFloatPhaser (0, 0, 1, 1, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, null);
				}
				#endregion Waiting Timer
				#region Drawing Timer
				if (_drawIndex < _drawPositions.Count - 1)
				{
					_drawElapsed -= gameTime.ElapsedGameTime.Milliseconds;
					// A long frame can reveal several dots at once; the clamp keeps the index on
					// the last position.
					while (_drawElapsed <= 0)
					{
						_drawElapsed += _drawInterval;
						_drawIndex++;
					}
					_drawIndex = MathHelper.Clamp(_drawIndex, 0, _drawPositions.Count - 1);
				}
				#endregion Drawing Timer
			}
			// The fade runs independently of the live Trail, so a new Trail can start while the
			// previous one is still fading.
			if (!(_fadePositions == null))
			{
				_fadeAlpha.Update (gameTime);
				if (_fadeAlpha.IsEnded ())
				{
					_fadePositions = null;
					_fadeIndex = 0;
				}
			}
		}

		public void Draw(SpriteBatch spriteBatch, ScreenBuffers screenBuffers, Matrix gameMatrix)
		{
			if (_drawIndex > 0 || _fadeIndex > 0)
			{
				spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, gameMatrix);
				if (_drawIndex > 0)
				{
					// Position 0 is the start dot, drawn with the arrow or on rect and faded by
					// the blink phaser; the loop below starts at 1.
					_spriteBatch.Draw (_spriteSheet, _drawPositions [0], _startRect, _drawColor * _startPhaser.CurrentFloat, _startRotation, _origin, 1, SpriteEffects.None, 0.5f);
					Rectangle drawRect;
					for (int i = _drawIndex; i >= 1; --i)
					{
						// The -2 lags the on dots by one step, so the dot just reached stays off.
						drawRect = i < (_drawOnIndex - 2) ? _onRect : _offRect;
						_spriteBatch.Draw (_spriteSheet, _drawPositions [i], drawRect, _drawColor, 0, _origin, 1, SpriteEffects.None, 0.5f);
					}
				}
				if (_fadeIndex > 0)
				{
					Rectangle drawRect;
					for (int i = 0; i <= _fadeIndex; ++i)
					{
						drawRect = i < _fadeOnIndex ? _onRect : _offRect;
						_spriteBatch.Draw (_spriteSheet, _fadePositions [i], drawRect, _drawColor * _fadeAlpha.CurrentFloat, 0, _origin, 1, SpriteEffects.None, 0.5f);
					}
				}
				spriteBatch.End();
			}
		}

		public void DrawPoints(SpriteBatch spriteBatch)
		{
			// The reward text shows only while the reveal sits on its final dot.
			if (_drawIndex > 0 && _drawIndex == _drawPositions.Count - 1)
			{
				// Just before final dot is drawn.
				spriteBatch.DrawString (_font, _rewardString, _drawPositions [_drawIndex], _rewardColor, _sensorManager.GetDrawRotation (), _rewardStringOrigin, 0.3f, SpriteEffects.None, 0.1f);
			}
		}
	}
}
