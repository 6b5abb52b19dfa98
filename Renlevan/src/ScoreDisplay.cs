using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformSupport;
using Renlevan.Common.Localization;

namespace Renlevan
{
	/// <summary>
	/// Displays the score on every size.
	/// So we get a good visibility on every of the four edges of the screen.
	/// </summary>
	internal class ScoreDisplay
	{
		/// <summary>
		/// Shared scratch space for AppendNumber. Eleven slots hold every digit of int.MaxValue
		/// (ten digits), so no int above zero overflows it. Because the buffer is static, all
		/// instances share it and it is not reentrant.
		/// </summary>
		private static readonly char[] numberBuffer = new char[11];

		// Our accelerometer
		private ISensorManager _sensorManager;

		// Score and multiplier string
		private Microsoft.Xna.Framework.Graphics.SpriteFont _scoreFont;
		private Microsoft.Xna.Framework.Graphics.SpriteFont _multiplierFont;
		private Microsoft.Xna.Framework.Graphics.SpriteFont _overtakeFont;

		/// The phaser which counts from old fruit to new fruit.
		private Phaser _fruitPhaser;

		// The real show values which are shown on display.
		private int _score, _scoreMultiplier, _fruit, _fruitMultiplier;

		// Overtake Opponents name and score
		private string _overtakeName;
		private int _overtakeScore;
		private EventHandler<EventArgs> _overtakeHandler;

		/// <summary>
		/// Gets the score.
		/// </summary>
		/// <value>The score.</value>
		public int Score {
			get { return _score; }
		}

		/// <summary>
		/// Gets the fruit.
		/// </summary>
		/// <value>The fruit.</value>
		public int Fruit {
			// Returns the phaser's target value, not the value currently being counted up on
			// screen. Adds during an animation therefore build on the final count.
			get { return _fruitPhaser.EndInt; }
		}

		/// <summary>
		/// Gets the score multiplier.
		/// </summary>
		/// <value>The score multiplier.</value>
		public int ScoreMultiplier {
			get { return _scoreMultiplier; }
		}

		/// <summary>
		/// Gets the fruit multiplier.
		/// </summary>
		/// <value>The fruit multiplier.</value>
		public int FruitMultiplier {
			get { return _fruitMultiplier; }
		}

		// The clip window of the virtual 2D-space.
		private Rectangle _bounds = Rectangle.Empty;

		// The padding on every size.
		private Vector2 _padding = new Vector2(16, 16);

		// The spacing inside the four-edge middle position.
		private Vector2 _spacing = new Vector2(10, 10);

		// The spacing from the pause button
		private Vector2 _pauseButtonSpacing = new Vector2(78, 78);

		// The string and multiplier string scale values.
		private Vector2 _scoreStringScale = new Vector2(0.8f);
		private Vector2 _fruitStringScale = new Vector2(0.8f);
		private Vector2 _multiplierStringScale = new Vector2(1);
		private Vector2 _overtakeStringScale = new Vector2(2);

		// The strings and the multiplier strings.
		private Color _scoreColor = Color.White, _scoreXColor = Color.Orange,
									_fruitColor = Color.LightGreen, _fruitXColor = Color.Green, _overTakeColor = Color.White;
		private StringBuilder _scoreString = new StringBuilder("0", 50), _scoreMultiplierString = new StringBuilder("0", 20);
		private StringBuilder _fruitString = new StringBuilder("0", 50), _fruitMultiplierString = new StringBuilder("0", 20);
		/// <summary>
		/// Set to null to hide the overtake text, and recreated by SetOvertakeInfo.
		/// </summary>
		private StringBuilder _overtakeString = null;

		// The size of the strings
		private Vector2 _scoreSize = Vector2.Zero;
		private Vector2 _scoreMultiplierSize = Vector2.Zero;
		private Vector2 _fruitSize = Vector2.Zero;
		private Vector2 _fruitMultiplierSize = Vector2.Zero;

		// The position on score and multiplier on up
		private Vector2 _upScorePosition = Vector2.Zero;
		private Vector2 _upScoreMultiplierPosition = Vector2.Zero;
		private Vector2 _upFruitPosition = Vector2.Zero;
		private Vector2 _upFruitMultiplierPosition = Vector2.Zero;
		private Vector2 _upOvertakePosition = Vector2.Zero;
		private float _upAlpha = 0;
		/// <summary>
		/// Rotations are in radians and turn each edge's text to read from that edge: up 0, down
		/// PI, left 3PI/2, right PI/2.
		/// </summary>
		private float _upRotation = 0;	// top: 0, down: PI

		// The position on score and multiplier on down
		private Vector2 _downScorePosition = Vector2.Zero;
		private Vector2 _downScoreMultiplierPosition = Vector2.Zero;
		private Vector2 _downFruitPosition = Vector2.Zero;
		private Vector2 _downFruitMultiplierPosition = Vector2.Zero;
		private Vector2 _downOvertakePosition = Vector2.Zero;
		private float _downAlpha = 0;
		private float _downRotation = (float)Math.PI;  // top: 0, down: PI


		// The position on score and multiplier on left
		private Vector2 _leftScorePosition = Vector2.Zero;
		private Vector2 _leftScoreMultiplierPosition = Vector2.Zero;
		private Vector2 _leftFruitPosition = Vector2.Zero;
		private Vector2 _leftFruitMultiplierPosition = Vector2.Zero;
		private Vector2 _leftOvertakePosition = Vector2.Zero;
		private float _leftAlpha = 0;
		private float _leftRotation = 3 * (float)Math.PI / 2;  // left: 3*PI/2, right: PI/2

		// The position on score and multiplier on right
		private Vector2 _rightScorePosition = Vector2.Zero;
		private Vector2 _rightScoreMultiplierPosition = Vector2.Zero;
		private Vector2 _rightFruitPosition = Vector2.Zero;
		private Vector2 _rightFruitMultiplierPosition = Vector2.Zero;
		private Vector2 _rightOvertakePosition = Vector2.Zero;
		private float _rightAlpha = 0;
		private float _rightRotation = (float)Math.PI / 2;  // left: 3*PI/2, right: PI/2

		/// <summary>
		/// Initializes a new instance of the <see cref="ScoreDisplay"/> class.
		/// </summary>
		/// <param name="scoreFont">Score font.</param>
		/// <param name="multiplierFont">Multiplier font.</param>
		/// <param name="padding">Padding.</param>
		/// <param name="spacing">Spacing.</param>
		public ScoreDisplay(Microsoft.Xna.Framework.Graphics.SpriteFont scoreFont, Microsoft.Xna.Framework.Graphics.SpriteFont multiplierFont,
												Vector2 padding, Vector2 spacing,
												Vector2 scoreStringScale, Vector2 fruitStringScale, Vector2 multiplierStringScale)	{
			// Init the sensor manager.
			_sensorManager = (ISensorManager)PlatformSupport.GlobalData.RenlevanGame.Services.GetService(typeof (ISensorManager));

			// Store the font value.
			_scoreFont = scoreFont;
			_multiplierFont = multiplierFont;

			// Store the scaling.
			_scoreStringScale = scoreStringScale;
			_fruitStringScale = fruitStringScale;
			_multiplierStringScale = multiplierStringScale;

			// Initialize the phaser.
			_fruitPhaser = new Phaser();
			// A zero length phaser at 0, so CurrentInt and EndInt are valid before any fruit is
			// set.
			_fruitPhaser.StartIntPhaser(0, 0, 0, Phaser.PhaseFunction.Linear);

			// Get the camera display bounds as native.
			Camera2D camera = (Camera2D)PlatformSupport.GlobalData.Camera;
			// Every position below is derived from these bounds, so they must be set before the
			// Init calls.
			_bounds = camera.GetDisplayBoundsAsNative();

			// Offset it by the padding value.
			_bounds.X += (int)padding.X;
			_bounds.Y += (int)padding.Y;
			_bounds.Width -= 2 * (int)padding.X;
			_bounds.Height -= 2 * (int)padding.Y;

			// Initialize the score position for every direction.
			InitScorePosition();

			// Initialize the multiplier positions for every direction.
			InitScoreMultiplierPosition();

			// Initialize the multiplier positions for every direction.
			InitFruitMultiplierPosition();

			// Initialize the fruit positions for evert direction. Must after init fruit multiplier positions.
			InitFruitPosition();
		}

		/// <summary>
		/// Sets the colors.
		/// </summary>
		/// <param name="scoreColor">Score color.</param>
		/// <param name="scoreXColor">Score X color.</param>
		/// <param name="fruitColor">Fruit color.</param>
		/// <param name="fruitXColor">Fruit X color.</param>
		/// <param name="overTakeColor">Over take color.</param>
		public void SetColors(Color scoreColor, Color scoreXColor, Color fruitColor, Color fruitXColor, Color overTakeColor) {
			_scoreColor = scoreColor;
			_scoreXColor = scoreXColor;
			_fruitColor = fruitColor;
			_fruitXColor = fruitXColor;
			_overTakeColor = overTakeColor;

		}

		/// <summary>
		/// Appends the number.
		/// </summary>
		/// <param name="sb">Sb.</param>
		/// <param name="number">Number.</param>
		private static void AppendNumber(StringBuilder sb, int number)
		{
			// Fill the blocks.
			int p = numberBuffer.Length;
			do {
				// Digits are written from the end of the buffer backwards, so they come out in
				// reading order. For example, 407 fills slots 10, 9 and 8 with '7', '0' and '4',
				// and "407" is appended. The do/while runs at least once, so zero gives "0".
				numberBuffer[--p] = (char)('0' + (char)(number % 10));
				number /= 10;
			} while (number > 0);
			sb.Append(numberBuffer, p, numberBuffer.Length - p);
		}		

		#region Score

		/// <summary>
		/// Sets the score.
		/// </summary>
		/// <param name="score">Score.</param>
		public void SetScore(int score) {
			// Store the score value.
			_score = score;

			// Clear score string.
			_scoreString.Clear();

			// Append the score value to score string.
			AppendNumber(_scoreString, _score);

			// Measure score string.
			_scoreSize = _scoreFont.MeasureString(_scoreString) * _scoreStringScale;

			// Update the active score positions(height).
			UpdateScorePosition();
			// The multiplier sits beside the score, so it must move after the score position has
			// been updated.
			UpdateScoreMultiplierPosition();
		}

		/// <summary>
		/// Adds the score.
		/// </summary>
		/// <param name="addScore">Add score.</param>
		public void AddScore(int addScore) {
			// Increase the score value by the add value.
			_score += addScore;

			// Clear score string.
			_scoreString.Clear();

			// Append the score value to score string.
			AppendNumber(_scoreString, _score);

			// Measure score string.
			_scoreSize = _scoreFont.MeasureString(_scoreString) * _scoreStringScale;

			// Update the active score positions(height).
			UpdateScorePosition();
			UpdateScoreMultiplierPosition();

			// Update the overtake information score
			UpdateOvertakeInfo(_overtakeScore - _score);
		}

		/// <summary>
		/// Adds the score with multiplier.
		/// </summary>
		/// <param name="addScore">Add score.</param>
		public void AddScoreWithMultiplier(int addScore) {
			// Increase the score value by the add value.
			_score += addScore * _scoreMultiplier;

			// Clear score string.
			_scoreString.Clear();

			// Append the score value to score string.
			AppendNumber(_scoreString, _score);

			// Measure score string.
			_scoreSize = _scoreFont.MeasureString(_scoreString) * _scoreStringScale;

			// Update the active score positions(height).
			UpdateScorePosition();
			UpdateScoreMultiplierPosition();

			// Update the overtake information score
			UpdateOvertakeInfo(_overtakeScore - _score);
		}

		/// <summary>
		/// Sets the score multiplier.
		/// </summary>
		/// <param name="scoreMultiplier">Score multiplier.</param>
		public void SetScoreMultiplier(int scoreMultiplier) {
			// Store the score multiplier value.
			_scoreMultiplier = scoreMultiplier;

			// Clear score multiplier string.
			_scoreMultiplierString.Clear();

			// Append the score value to score string.
			AppendNumber(_scoreMultiplierString, _scoreMultiplier);
			// The 'x' is included before measuring, so the width covers it.
			_scoreMultiplierString.Append('x');

			// Measure score string.
			_scoreMultiplierSize = _multiplierFont.MeasureString(_scoreMultiplierString) * _multiplierStringScale;

			// Update the active score positions(height).
			UpdateScoreMultiplierPosition();
		}

		/// <summary>
		/// Adds the score multiplier.
		/// </summary>
		/// <param name="addScoreMultiplier">Add score multiplier.</param>
		public void AddScoreMultiplier(int addScoreMultiplier) {
			// Increase the score multiplier value by the add value.
			_scoreMultiplier += addScoreMultiplier;

			// Clear score multiplier string.
			_scoreMultiplierString.Clear();

			// Append the score value to score string.
			AppendNumber(_scoreMultiplierString, _scoreMultiplier);
			_scoreMultiplierString.Append('x');

			// Measure score string.
			_scoreMultiplierSize = _multiplierFont.MeasureString(_scoreMultiplierString) * _multiplierStringScale;

			// Update the active score positions(height).
			UpdateScoreMultiplierPosition();
		}
		
		#endregion Score
		#region Fruit

		/// <summary>
		/// Sets the fruit position.
		/// </summary>
		/// <param name="fruit">Fruit.</param>
		public void SetFruit(int fruit) {
			// A zero duration makes the count jump straight to the new value. Starting from
			// CurrentInt keeps a running animation from snapping back.
			_fruitPhaser.StartIntPhaser(0, _fruitPhaser.CurrentInt, fruit, Phaser.PhaseFunction.Linear);
		}

		/// <summary>
		/// Sets the fruit animated.
		/// </summary>
		/// <param name="fruit">Fruit.</param>
		public void SetFruitAnimated(int fruit)
		{
			// Counts from the currently shown value to the new one over 2000, easing with
			// InversePower.
			_fruitPhaser.StartIntPhaser(2000, _fruitPhaser.CurrentInt, fruit, Phaser.PhaseFunction.InversePower);
		}

		/// <summary>
		/// Adds the fruit position.
		/// </summary>
		/// <param name="addFruit">Add fruit.</param>
		public void AddFruit(int addFruit) {
			// Start phaser
			_fruitPhaser.StartIntPhaser(0, _fruitPhaser.CurrentInt, _fruitPhaser.EndInt + addFruit, Phaser.PhaseFunction.Linear);
		}

		/// <summary>
		/// Adds the fruit with multiplier.
		/// </summary>
		/// <param name="addFruit">Add fruit.</param>
		public void AddFruitWithMultiplier(int addFruit) {
			// Start phaser
			_fruitPhaser.StartIntPhaser(0, _fruitPhaser.CurrentInt, _fruitPhaser.EndInt + addFruit * _fruitMultiplier, Phaser.PhaseFunction.Linear);
		}


		/// <summary>
		/// Subtracts the fruit.
		/// </summary>
		/// <param name="subtractFruit">Subtract fruit.</param>
		public void SubtractFruit(int subtractFruit)
		{
			// Start phaser
			_fruitPhaser.StartIntPhaser(0, _fruitPhaser.CurrentInt, _fruitPhaser.EndInt - subtractFruit, Phaser.PhaseFunction.Linear);
		}

		/// <summary>
		/// Updates the fruit string.
		/// </summary>
		private void UpdateFruitString() {
			// Only rebuilds and remeasures when the shown integer changes. This avoids work on
			// every frame of an idle or slow phaser.
			if (_fruit != _fruitPhaser.CurrentInt) {
				// Store the fruit value.
				_fruit = _fruitPhaser.CurrentInt;

				// Clear fruit string.
				_fruitString.Clear();
				// The fruit symbol is part of the measured text, so its width counts in
				// _fruitSize.
				_fruitString.Append(Localization.String_FruitSymbol);

				// Append the fruit value to fruit string.
				AppendNumber(_fruitString, _fruit);

				// Measure fruit string.
				_fruitSize = _scoreFont.MeasureString(_fruitString) * _fruitStringScale;
			}
		}

		/// <summary>
		/// Sets the fruit multiplier.
		/// </summary>
		/// <param name="fruitMultiplier">Fruit multiplier.</param>
		public void SetFruitMultiplier(int fruitMultiplier) {
			// Store the score multiplier value.
			_fruitMultiplier = fruitMultiplier;

			// Clear fruit multiplier string.
			if (_fruitMultiplier < 2)
			{
				// Clear fruit multiplier string.
				_fruitMultiplierString.Clear();
				_fruitMultiplierSize = Vector2.Zero;
				UpdateFruitPosition();
			}
			else
			{
				// Clear fruit multiplier string.
				_fruitMultiplierString.Clear();

				// Append the score value to score string.
				AppendNumber(_fruitMultiplierString, _fruitMultiplier);
				_fruitMultiplierString.Append('x');

				// Measure score string.
				_fruitMultiplierSize = _multiplierFont.MeasureString(_fruitMultiplierString) * _multiplierStringScale;

				// Update the active fruit positions.
				UpdateFruitPosition();
			}
		}

		/// <summary>
		/// Adds the fruit multiplier.
		/// </summary>
		/// <param name="addFruitMultiplier">Add fruit multiplier.</param>
		public void AddFruitMultiplier(int addFruitMultiplier) {
			// Increase the score multiplier value by the add value.
			_fruitMultiplier += addFruitMultiplier;

			// Clear fruit multiplier string.
			if (_fruitMultiplier < 2)
			{
				// Clear fruit multiplier string.
				_fruitMultiplierString.Clear();
				_fruitMultiplierSize = Vector2.Zero;
				UpdateFruitPosition();
			}
			else
			{
				// Clear fruit multiplier string.
				_fruitMultiplierString.Clear();

				// Append the score value to score string.
				AppendNumber(_fruitMultiplierString, _fruitMultiplier);
				_fruitMultiplierString.Append('x');

				// Measure score string.
				_fruitMultiplierSize = _multiplierFont.MeasureString(_fruitMultiplierString) * _multiplierStringScale;

				// Update the active fruit positions.
				UpdateFruitPosition();
			}
		}

		#endregion Fruit
		#region OvertakeInfo

		/// <summary>
		/// The font is only stored when a name is given. Draw uses it only while the overtake
		/// string is not null.
		/// </summary>
		public void SetOvertakeInfo(string name, int score, SpriteFont overtakeFont, EventHandler<EventArgs> overtakeHandler)
		{
			// Store the handler
			_overtakeHandler = overtakeHandler;

			// A null name switches the overtake text off. Draw tests the StringBuilder for null,
			// not the name.
			if (name == null)
			{
				// Clear string
				_overtakeString = null;
			}
			else
			{
				// Store the handler
				this._overtakeHandler = overtakeHandler;

				// Store font
				this._overtakeFont = overtakeFont;

				// Store name
				this._overtakeName = name;

				// Store score
				this._overtakeScore = score;

				// Recreate the string if it was cleared before
				if (_overtakeString == null)
					_overtakeString = new StringBuilder(200);
	
				// Convert score
				_overtakeString.Clear();
				_overtakeString.Append(_overtakeName);
				_overtakeString.Append(':');
				_overtakeString.Append(' ');
				AppendNumber(_overtakeString, _overtakeScore);

				// Measure string
				Vector2 overtakeStringSize = overtakeFont.MeasureString(_overtakeString) * _overtakeStringScale;
				Vector2 halfSize = overtakeStringSize * 0.5f;

				// Update the positions
				_upOvertakePosition = new Vector2(_bounds.Center.X - halfSize.X, _bounds.Bottom - overtakeStringSize.Y);
				_downOvertakePosition = new Vector2(_bounds.Center.X + halfSize.X, _bounds.Top);
				_leftOvertakePosition = new Vector2(_bounds.Right - halfSize.Y, _bounds.Center.Y + halfSize.X);
				_rightOvertakePosition = new Vector2(_bounds.Left + halfSize.Y, _bounds.Center.Y - halfSize.X);
			}
		}


		/// <summary>
		/// Rebuilds the overtake text with the given number in place of the stored rival score. The
		/// text size and the positions set in SetOvertakeInfo are not remeasured.
		/// </summary>
		public void UpdateOvertakeInfo(int score)
		{
			if (_overtakeString != null)
			{
				// Convert score
				_overtakeString.Clear();
				_overtakeString.Append(_overtakeName);
				_overtakeString.Append(':');
				_overtakeString.Append(' ');
				AppendNumber(_overtakeString, score);

				// Fire deactivate event if score is below or equals zero.
				if (score <= 0)
				{
					// Clear string
					_overtakeString = null;

					// Fire!
					if (_overtakeHandler != null)
						_overtakeHandler(this, null);
				}
			}
		}

		#endregion OvertakeInfo
		#region PositionHandling

		/// <summary>
		/// Initializes the score position.
		/// </summary>
		private void InitScorePosition() {
			// Update it up.
			_upScorePosition = new Vector2(_bounds.Right - _scoreSize.X, _bounds.Top);

			// Update it down.
			_downScorePosition = new Vector2(_bounds.Left + _scoreSize.X, _bounds.Bottom);

			// Update it left.
			_leftScorePosition = new Vector2(_bounds.Left, _bounds.Y + _scoreSize.X);

			// Update it right.
			_rightScorePosition = new Vector2(_bounds.Right, _bounds.Bottom - _scoreSize.X);
		}

		/// <summary>
		/// Updates the score positions.
		/// </summary>
		private void UpdateScorePosition() {
			// Update it up.
			_upScorePosition.X = _bounds.Right - _scoreSize.X;

			// Update it down.
			_downScorePosition.X = _bounds.Left + _scoreSize.X;

			// Update it left.
			_leftScorePosition.Y = _bounds.Y + _scoreSize.X;

			// Update it right
			_rightScorePosition.Y = _bounds.Bottom - _scoreSize.X;
		}

		/// <summary>
		/// Initializes the score multiplier position.
		/// </summary>
		private void InitScoreMultiplierPosition() {
			// Update it up.
			_upScoreMultiplierPosition = new Vector2(_upScorePosition.X - _spacing.X - _scoreMultiplierSize.X, _bounds.Top);

			// Update it down.
			_downScoreMultiplierPosition = new Vector2(_downScorePosition.X + _spacing.X + _scoreMultiplierSize.X, _bounds.Bottom);

			// Update it left.
			_leftScoreMultiplierPosition = new Vector2(_bounds.Left, _leftScorePosition.Y + _scoreMultiplierSize.X + _spacing.X);

			// Update it right.
			_rightScoreMultiplierPosition = new Vector2(_bounds.Right, _rightScorePosition.Y - _scoreMultiplierSize.X + _spacing.X);
		}

		/// <summary>
		/// Updates the score multiplier positions.
		/// </summary>
		private void UpdateScoreMultiplierPosition() {
			// Update it up.
			_upScoreMultiplierPosition.X = _upScorePosition.X - _spacing.X - _scoreMultiplierSize.X;

			// Update it down.
			_downScoreMultiplierPosition.X = _downScorePosition.X + _spacing.X + _scoreMultiplierSize.X;
			
			// Update it left.
			_leftScoreMultiplierPosition.Y = _leftScorePosition.Y + _scoreMultiplierSize.X + _spacing.X;

			// Update it right.
			_rightScoreMultiplierPosition.Y = _rightScorePosition.Y - _scoreMultiplierSize.X - _spacing.X;
		}

		/// <summary>
		/// Initializes the fruit position.
		/// </summary>
		private void InitFruitPosition() {
			// Check the pause button spacing
			float tempValue = (_fruitMultiplierSize.X == 0.0f ? 0.0f : _spacing.X);

			// Update it up.
			_upFruitPosition = new Vector2(_bounds.Left + _pauseButtonSpacing.X + _fruitMultiplierSize.X + tempValue, _bounds.Top);

			// Update it down.
			_downFruitPosition = new Vector2(_bounds.Right - _pauseButtonSpacing.X - _fruitMultiplierSize.X - tempValue, _bounds.Bottom);

			// Update it left.
			_leftFruitPosition = new Vector2(_bounds.Left, _bounds.Bottom - _pauseButtonSpacing.X - _fruitMultiplierSize.X - tempValue);

			// Update it right
			_rightFruitPosition = new Vector2(_bounds.Right, _bounds.Top + _pauseButtonSpacing.X + _fruitMultiplierSize.X + tempValue);
		}

		/// <summary>
		/// Updates the fruit position.
		/// </summary>
		private void UpdateFruitPosition() {
			// Check the pause button spacing
			float tempValue = (_fruitMultiplierSize.X == 0.0f ? 0.0f : _spacing.X);

			// Update it up.
			_upFruitPosition.X = _bounds.Left + _pauseButtonSpacing.X + _fruitMultiplierSize.X + tempValue;

			// Update it down.
			_downFruitPosition.X = _bounds.Right - _pauseButtonSpacing.X - _fruitMultiplierSize.X - tempValue;

			// Update it left.
			_leftFruitPosition.Y = _bounds.Bottom - _pauseButtonSpacing.X - _fruitMultiplierSize.X - tempValue;

			// Update it right
			_rightFruitPosition.Y = _bounds.Top + _pauseButtonSpacing.X + _fruitMultiplierSize.X + tempValue;
		}

		/// <summary>
		/// Initializes the multiplier position.
		/// </summary>
		private void InitFruitMultiplierPosition() {
			// Update it up.
			_upFruitMultiplierPosition = new Vector2(_bounds.Left + _pauseButtonSpacing.X, _bounds.Top);
			
			// Update it down.
			_downFruitMultiplierPosition = new Vector2(_bounds.Right - _pauseButtonSpacing.X, _bounds.Bottom);
			
			// Update it left.
			_leftFruitMultiplierPosition = new Vector2(_bounds.Left, _bounds.Bottom - _pauseButtonSpacing.X);
			
			// Update it right.
			_rightFruitMultiplierPosition = new Vector2(_bounds.Right, _bounds.Top + _pauseButtonSpacing.X);
		}

		#endregion PositionHandling
		#region Draw and Update

		/// <summary>
		/// Update this instance.
		/// </summary>
		public void Update(GameTime gameTime) {
			// Read the update alpha values.
			_upAlpha = _sensorManager.GetDrawPortraitUpAlpha();
			_downAlpha = _sensorManager.GetDrawPortraitDownAlpha();
			_leftAlpha = _sensorManager.GetDrawLandscapeLeftAlpha();
			_rightAlpha = _sensorManager.GetDrawLandscapeRightAlpha();

			// Update fruit phaser
			_fruitPhaser.Update(gameTime);

			// If needed update the fruit string
			UpdateFruitString();
		}

		/// <summary>
		/// Draws only the fruit text, with fixed colours rather than the ones from SetColors. The
		/// extra alpha fades the whole group on top of the tilt alpha.
		/// </summary>
		public void DrawFruit(SpriteBatch spriteBatch, float alpha, Matrix hudMatrix) {
			// Start sprite batch.
			spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, hudMatrix);

			// Draw up score.
			if (_upAlpha > 0.0f) {
				spriteBatch.DrawString(_scoreFont, _fruitString, _upFruitPosition, Color.LightGreen * _upAlpha * alpha, _upRotation, Vector2.Zero, _fruitStringScale, SpriteEffects.None, 1f);
				if (_fruitMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _fruitMultiplierString, _upFruitMultiplierPosition, Color.Green * _upAlpha * alpha, _upRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
			}

			// Draw down score.
			if (_downAlpha > 0.0f) {
				spriteBatch.DrawString(_scoreFont, _fruitString, _downFruitPosition, Color.LightGreen * _downAlpha * alpha, _downRotation, Vector2.Zero, _fruitStringScale, SpriteEffects.None, 1f);
				if (_fruitMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _fruitMultiplierString, _downFruitMultiplierPosition, Color.Green * _downAlpha * alpha, _downRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
			}

			// Draw left score.
			if (_leftAlpha > 0.0f) {
				spriteBatch.DrawString(_scoreFont, _fruitString, _leftFruitPosition, Color.LightGreen * _leftAlpha * alpha, _leftRotation, Vector2.Zero, _fruitStringScale, SpriteEffects.None, 1f);
				if (_fruitMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _fruitMultiplierString, _leftFruitMultiplierPosition, Color.Green * _leftAlpha * alpha, _leftRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
			}

			// Draw right score.
			if (_rightAlpha > 0.0f) {
				spriteBatch.DrawString(_scoreFont, _fruitString, _rightFruitPosition, Color.LightGreen * _rightAlpha * alpha, _rightRotation, Vector2.Zero, _fruitStringScale, SpriteEffects.None, 1f);
				if (_fruitMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _fruitMultiplierString, _rightFruitMultiplierPosition, Color.Green * _rightAlpha * alpha, _rightRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
			}

			// End sprite batch.
			spriteBatch.End();
		}

		/// <summary>
		/// Draw the specified spriteBatch and hudMatrix.
		/// </summary>
		/// <param name="spriteBatch">Sprite batch.</param>
		/// <param name="hudMatrix">Hud matrix.</param>
		public void Draw(SpriteBatch spriteBatch, Matrix hudMatrix) {
			// Start sprite batch.
			spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, hudMatrix);

			// Draw up score.
			if (_upAlpha > 0.0f) {
				// Layer depths are passed, but with SpriteSortMode.Deferred they do not reorder
				// drawing. Call order decides what is on top.
				spriteBatch.DrawString(_scoreFont, _scoreString, _upScorePosition, _scoreColor * _upAlpha, _upRotation, Vector2.Zero, _scoreStringScale, SpriteEffects.None, 1f);
				spriteBatch.DrawString(_scoreFont, _fruitString, _upFruitPosition, _fruitColor * _upAlpha, _upRotation, Vector2.Zero, _fruitStringScale, SpriteEffects.None, 1f);
				// Multipliers of 1 or less are hidden. The string is still kept up to date.
				if (_scoreMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _scoreMultiplierString, _upScoreMultiplierPosition, _scoreXColor * _upAlpha, _upRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
				if (_fruitMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _fruitMultiplierString, _upFruitMultiplierPosition, _fruitXColor * _upAlpha, _upRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
				// A null overtake string means no rival is set or the rival has been overtaken.
				if (_overtakeString != null)
					spriteBatch.DrawString(_overtakeFont, _overtakeString, _upOvertakePosition, _overTakeColor * _upAlpha, _upRotation, Vector2.Zero, _overtakeStringScale, SpriteEffects.None, 0.5f);
			}

			// Draw down score.
			if (_downAlpha > 0.0f) {
				spriteBatch.DrawString(_scoreFont, _scoreString, _downScorePosition, _scoreColor * _downAlpha, _downRotation, Vector2.Zero, _scoreStringScale, SpriteEffects.None, 1f);
				spriteBatch.DrawString(_scoreFont, _fruitString, _downFruitPosition, _fruitColor * _downAlpha, _downRotation, Vector2.Zero, _fruitStringScale, SpriteEffects.None, 1f);
				if (_scoreMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _scoreMultiplierString, _downScoreMultiplierPosition, _scoreXColor * _downAlpha, _downRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
				if (_fruitMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _fruitMultiplierString, _downFruitMultiplierPosition, _fruitXColor * _downAlpha, _downRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
				if (_overtakeString != null)
					spriteBatch.DrawString(_overtakeFont, _overtakeString, _downOvertakePosition, _overTakeColor * _downAlpha, _downRotation, Vector2.Zero, _overtakeStringScale, SpriteEffects.None, 0.5f);
			}

			// Draw left score.
			if (_leftAlpha > 0.0f) {
				spriteBatch.DrawString(_scoreFont, _scoreString, _leftScorePosition, _scoreColor * _leftAlpha, _leftRotation, Vector2.Zero, _scoreStringScale, SpriteEffects.None, 1f);
				spriteBatch.DrawString(_scoreFont, _fruitString, _leftFruitPosition, _fruitColor * _leftAlpha, _leftRotation, Vector2.Zero, _fruitStringScale, SpriteEffects.None, 1f);
				if (_scoreMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _scoreMultiplierString, _leftScoreMultiplierPosition, _scoreXColor * _leftAlpha, _leftRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
				if (_fruitMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _fruitMultiplierString, _leftFruitMultiplierPosition, _fruitXColor * _leftAlpha, _leftRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
				if (_overtakeString != null)
					spriteBatch.DrawString(_overtakeFont, _overtakeString, _leftOvertakePosition, _overTakeColor * _leftAlpha, _leftRotation, Vector2.Zero, _overtakeStringScale, SpriteEffects.None, 0.5f);
			}

			// Draw right score.
			if (_rightAlpha > 0.0f) {
				spriteBatch.DrawString(_scoreFont, _scoreString, _rightScorePosition, _scoreColor * _rightAlpha, _rightRotation, Vector2.Zero, _scoreStringScale, SpriteEffects.None, 1f);
				spriteBatch.DrawString(_scoreFont, _fruitString, _rightFruitPosition, _fruitColor * _rightAlpha, _rightRotation, Vector2.Zero, _fruitStringScale, SpriteEffects.None, 1f);
				if (_scoreMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _scoreMultiplierString, _rightScoreMultiplierPosition, _scoreXColor * _rightAlpha, _rightRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
				if (_fruitMultiplier > 1)
					spriteBatch.DrawString(_multiplierFont, _fruitMultiplierString, _rightFruitMultiplierPosition, _fruitXColor * _rightAlpha, _rightRotation, Vector2.Zero, _multiplierStringScale, SpriteEffects.None, 0.5f);
				if (_overtakeString != null)
					spriteBatch.DrawString(_overtakeFont, _overtakeString, _rightOvertakePosition, _overTakeColor * _rightAlpha, _rightRotation, Vector2.Zero, _overtakeStringScale, SpriteEffects.None, 0.5f);
			}

			// End sprite batch.
			spriteBatch.End();
		}

		#endregion Draw and Update
	}
}
