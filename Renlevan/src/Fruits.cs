/*
 * Keeps track of the fruits placed on a MatoGrid. Each fruit is a FruitObject linked both ways to
 * a grid cell that it reserves, and that cell's sprite, colour and particle colours are set by
 * fruit type. Running counts are kept for three of the types. Update runs once a frame: it updates
 * every fruit, sends at most one eat event and one timeout event to the grid, and then animates
 * Point fruits with two shared phasers. Fruits are saved and restored as three parallel lists on
 * the IGameState data. Removal goes through RemoveFruit or RemoveAllFruits, which release the grid
 * cells and keep the counters in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using PlatformSupport;

namespace Renlevan
{
	public class Fruits
	{
		/// <summary>
		/// Every live fruit in creation order. This order is used for saving, for GetFruitObject
		/// indexes and for the per-frame update.
		/// </summary>
		private List<FruitObject> _fruitList;
		public List<FruitObject> FruitList { get { return _fruitList; } }

		/// <summary>
		/// Fruits waiting for an eat event, handled first in, first out. Update takes one entry per
		/// frame. The same fruit can be queued more than once if both EatAll methods are called.
		/// </summary>
		private List<FruitObject> _fruitEatList;

		private MatoGrid _grid;
		private Dictionary<string, Rectangle> _spriteMap;

		/// <summary>
		/// Incremented before it is returned, so the first id handed out is 1.
		/// </summary>
		private int uniqueIdCounter = 0;
		/// <summary>
		/// Counters exist only for Point, ScoreMultiplier and MultiPoint. CreateFruitObject
		/// increments them, RemoveFruit decrements them and RemoveAllFruits sets them to zero.
		/// </summary>
		private int _pointFruitAmount = 0;
		private int _scoreMultiplierAmount = 0;
		private int _multiPointAmount = 0;
	    private Random _random;

		/// <summary>
		/// White means keep the particle colours set for each type. Any other colour replaces both
		/// particle colours of every new fruit.
		/// </summary>
		private Color _fruitColor = Color.White;

		private IGameState _gameState;

		/// <summary>
		/// The wobbly phaser drives TextureScale and the jump phaser drives ShadowHeight of Point
		/// fruits. Both are created only when wobbleTime is above zero, so every use has to sit
		/// behind that check.
		/// </summary>
		private Phaser _wobblyPhaser;
		private Phaser _jumpPhaser;
		/// <summary>
		/// Length of each swing when a phaser is restarted. Zero or less turns the wobble animation
		/// off.
		/// </summary>
		private int _wobbleTime = 500;
		/// <summary>
		/// Start and end values for the scale swing and the shadow-height swing. Wobble tests the
		/// current value for exact equality with these.
		/// </summary>
		private Vector2 _startWobble = new Vector2( 1.1f, 1.2f );
		private Vector2 _endWobble = new Vector2( 1.0f, 0.8f );
		private float _startJump = 4.0f;
		private float _endJump = 1.0f;

		/// <summary>
		/// Both phasers begin with a zero duration from their start to their end values. From then
		/// on, Wobble restarts them back and forth whenever they land on an end value.
		/// </summary>
		public Fruits( MatoGrid matoGrid, Dictionary<string, Rectangle> spriteMap, int wobbleTime, Color fruitColor )
		{
			_grid = matoGrid;
			_spriteMap = spriteMap;
			_fruitList = new List<FruitObject>();
			_fruitEatList = new List<FruitObject> ();
			_random = new Random();

			// Looks up the game-state service from the global game instance. ReadSerializedData
			// and WriteSerializedData both depend on it.
			_gameState = (IGameState)GlobalData.RenlevanGame.Services.GetService (typeof(IGameState));

			_wobbleTime = wobbleTime;
			if (_wobbleTime > 0) 
			{
				_wobblyPhaser = new Phaser();
				_wobblyPhaser.StartVector2Phaser( 0, _startWobble, _endWobble, Phaser.PhaseFunction.Linear );

				_jumpPhaser = new Phaser();
				_jumpPhaser.StartFloatPhaser( 0, _startJump, _endJump, Phaser.PhaseFunction.Linear );
			}

			_fruitColor = fruitColor;
		}

		/// <summary>
		/// Rebuilds the fruit set from three parallel lists, where index i holds the type, grid
		/// position and remaining time of one fruit. The loop runs to the length of the position
		/// list, so the other two lists must be at least that long. A saved position with no grid
		/// cell is skipped, because AddFruit returns null for it.
		/// </summary>
		public void ReadSerializedData()
		{
			var data = _gameState.GetGameStateData ();
			var posList = data.FruitPositionList;
			var typeList = data.FruitTypeList;
			var timeList = data.FruitTimeList;

			// Clears the existing fruits first, so restored fruits do not stack on current ones
			// and the counters start again from zero.
			RemoveAllFruits ();

			for (int i = 0; i < posList.Count; i++) 
			{
				AddFruit (typeList [i], posList [i], timeList [i]);
			}
		}

		/// <summary>
		/// Writes each fruit's grid position, type and remaining time into three new lists at the
		/// same index, in _fruitList order. The old lists on the data object are replaced, not
		/// changed.
		/// </summary>
		public void WriteSerializedData()
		{
			var data = _gameState.GetGameStateData ();
			var posList = new List<Point>();
			var typeList = new List<FruitType>();
			var timeList = new List<int>();

			MatoObject matoObject = null;

			foreach ( var fruitObject in _fruitList )
			{
				matoObject = fruitObject.AttachedMatoObject;
				posList.Add( matoObject.GridPosition );
				typeList.Add( fruitObject.FruitObjectType );
				timeList.Add( fruitObject.GetRemainingTime() );
			}

			data.FruitPositionList = posList;
			data.FruitTypeList = typeList;
			data.FruitTimeList = timeList;
		}

		/// <summary>
		/// Lets the grid pick and reserve a cell, and passes -1 as the lifetime. Returns null if
		/// ReserveObject gives no cell.
		/// </summary>
		public FruitObject AddFruit( FruitType fruitType )
		{
			var matoObject = _grid.ReserveObject();
			var fruitObject = CreateFruitObject( matoObject, fruitType, -1 );
			return fruitObject;
		}

		/// <summary>
		/// Places a fruit on the cell at the given grid position and reserves that exact cell.
		/// Returns null when GetObject finds no cell there.
		/// </summary>
		public FruitObject AddFruit( FruitType fruitType, Point fruitPosition, int lifeTime )
		{
			FruitObject fruitObject = null;

			var matoObject = _grid.GetObject ( fruitPosition.X, fruitPosition.Y );
			if( matoObject != null )
			{
				_grid.ReserveObject ( matoObject );
				fruitObject = CreateFruitObject ( matoObject, fruitType, lifeTime );
			}

			return fruitObject;
		}

		/// <summary>
		/// Same as the single-argument overload but with a caller-given lifetime. Returns null when
		/// no cell can be reserved.
		/// </summary>
		public FruitObject AddFruit( FruitType fruitType, int lifeTime )
		{
			FruitObject fruitObject = null;
			var matoObject = _grid.ReserveObject();
			if( matoObject != null )
			{
				fruitObject = CreateFruitObject( matoObject, fruitType, lifeTime );
			}

			return fruitObject;
		}

		/// <summary>
		/// Links the new FruitObject to its cell, marks the cell as Fruit and gives it the sprite
		/// for the type. Every sprite-map lookup uses the dictionary indexer, so a missing key
		/// throws KeyNotFoundException. A type not listed in the switch gets no sprite or particle
		/// colour here. A null cell gives null with no side effects.
		/// </summary>
		private FruitObject CreateFruitObject( MatoObject matoObject, FruitType fruitType, int lifeTime )
		{
			FruitObject fruitObject = null;
			if ( matoObject != null )
			{
				fruitObject = new FruitObject( matoObject, fruitType );
				fruitObject.SetRemainingTime( lifeTime );
				// Defaults to true. It is set back to false for Point, ScoreMultiplier,
				// MultiPoint, MysteryBox and HeadStartBox, which are exactly the types whose
				// shadow polygons GetShadowCasterList returns without applying the transform
				// matrix.
				fruitObject.ShadowCastersNeedRotation = true;

				matoObject.ObjectType = MatoObjectType.Fruit;
				matoObject.ObjectColor = _fruitColor;
				matoObject.AttachedFruitObject = fruitObject;
				fruitObject.FruitObjectType = fruitType;
				switch ( fruitType ) {
				  case FruitType.Point:
						matoObject.SourceRectangle = _spriteMap["fruit_cross"];
						fruitObject.ShadowCastersNeedRotation = false;
						fruitObject.ParticleColor1 = Color.LightGreen;
						_pointFruitAmount++;
						break;
				  case FruitType.ScoreMultiplier:
						matoObject.SourceRectangle = _spriteMap["fruit_x"];
						fruitObject.ShadowCastersNeedRotation = false;
						fruitObject.ParticleColor1 = Color.Orange;
						_scoreMultiplierAmount++;
						break;
				  case FruitType.MultiPoint:
						matoObject.SourceRectangle = _spriteMap["fruit_multipoint"];
						fruitObject.ShadowCastersNeedRotation = false;
						fruitObject.ParticleColor1 = new Color( 193, 242, 83 );
						fruitObject.ParticleColor2 = Color.White;
						_multiPointAmount++;
						break;
				  case FruitType.FruitMagnet:
						matoObject.SourceRectangle = _spriteMap["fruit_magnet"];
						fruitObject.ParticleColor1 = new Color(201, 61, 61);
						fruitObject.ParticleColor2 = Color.White;
						break;
				  case FruitType.SuperSize:
						matoObject.SourceRectangle = _spriteMap["fruit_supersizer"];
						fruitObject.ParticleColor1 = Color.LightGray;
						break;
				  case FruitType.SnailSnake:
						matoObject.SourceRectangle = _spriteMap["fruit_snail"];
						fruitObject.ParticleColor1 = new Color(175, 97, 97);
						fruitObject.ParticleColor2 = Color.White;
						break;
				  case FruitType.MysteryBox:
						fruitObject.ShadowCastersNeedRotation = false;
						matoObject.SourceRectangle = _spriteMap["fruit_square"];	
						fruitObject.ParticleColor1 = Color.LightPink;
						break;
				  case FruitType.TrailBlazer:
						matoObject.SourceRectangle = _spriteMap["fruit_trailblazer"];
						fruitObject.ParticleColor1 = new Color( 18, 191, 191 );
						break;
				  case FruitType.HeadStartBox:
						fruitObject.ShadowCastersNeedRotation = false;
						matoObject.SourceRectangle = _spriteMap["fruit_pointcube"];
						fruitObject.ParticleColor1 = Color.White;
						break;
					case FruitType.FruitBomb:
						matoObject.SourceRectangle = _spriteMap["fruit_smartbomb"];
						fruitObject.ParticleColor1 = new Color ( 255, 91, 27 );
						fruitObject.ParticleColor2 = Color.White;
						break;
					case FruitType.ParadiseBonus:
						matoObject.SourceRectangle = _spriteMap["fruit_paradisebonus"];
						fruitObject.ParticleColor1 = new Color ( 192, 67, 67 );
						break;
					case FruitType.Pollenator:
						matoObject.SourceRectangle = _spriteMap["fruit_pollenator"];
						fruitObject.ParticleColor1 = new Color ( 255, 109, 250 );
						fruitObject.ParticleColor2 = new Color ( 105, 196, 45 );
						break;
				}

				// For example, a Point fruit under a red fruitColor gets red for both particle
				// colours instead of LightGreen. A ParadiseBonus fruit, which has only
				// ParticleColor1 set above, also gets ParticleColor2 filled here.
				if (_fruitColor != Color.White) 
				{
					fruitObject.ParticleColor1 = _fruitColor;
					fruitObject.ParticleColor2 = _fruitColor;
				}

				// Added to the list only after all styling is done, so a fruit is never seen in
				// the list half set up.
				_fruitList.Add( fruitObject );
			}	

			return fruitObject;
		}

		/// <summary>
		/// Lowers the matching counter, returns the cell to the grid, and takes the fruit out of
		/// both the live list and the eat queue. That way Update never sends an event for a fruit
		/// that has been removed.
		/// </summary>
		public void RemoveFruit( FruitObject fruitObject )
		{
			switch (fruitObject.FruitObjectType) 
			{
				case FruitType.Point:
					_pointFruitAmount--;
					break;
				case FruitType.ScoreMultiplier:
					_scoreMultiplierAmount--;
					break;
				case FruitType.MultiPoint:
					_multiPointAmount--;
					break;
			}

			_grid.ReleaseObject( fruitObject.AttachedMatoObject );
			_fruitList.Remove( fruitObject );
			// RemoveAll takes out every copy, since the EatAll methods can queue one fruit several
			// times.
			_fruitEatList.RemoveAll( f => f == fruitObject );

		}

		/// <summary>
		/// Only queues the fruits; they stay live until RemoveFruit is called. Update sends one
		/// SmartBombEatingFruit event per frame, so five queued fruits need five frames.
		/// </summary>
		public void EatAllFruits()
		{
			for ( var i = 0; i < _fruitList.Count; i++ ) 
			{
				_fruitEatList.Add ( _fruitList [i] );
			}
		}

		/// <summary>
		/// Queues every live fruit except the one given, compared by reference. If the given fruit
		/// is null or not in the list, every fruit is queued.
		/// </summary>
		public void EatAllFruitsExcept( FruitObject fruitObject )
		{
			for ( var i = 0; i < _fruitList.Count; i++ ) 
			{
				if( _fruitList[i] != fruitObject )
				{
					_fruitEatList.Add ( _fruitList [i] );
				}
			}
		}

		/// <summary>
		/// Releases every cell, empties the live list and zeroes the three counters. The eat queue
		/// is left as it is.
		/// </summary>
		public void RemoveAllFruits()
		{
			MatoObject matoObject = null;

			for ( var i = 0; i < _fruitList.Count; i++ ) 
			{
				matoObject = _fruitList[i].AttachedMatoObject;
				_grid.ReleaseObject( matoObject );
			}

			_fruitList.Clear();

			_pointFruitAmount = 0;
			_scoreMultiplierAmount = 0;
			_multiPointAmount = 0;
		}

		/// <summary>
		/// Gives the exact count for the three tracked types. Any other type returns the total
		/// number of live fruits: with two Point fruits and one FruitMagnet, asking for FruitMagnet
		/// returns 3.
		/// </summary>
		public int GetFruitAmount( FruitType fruitType )
		{
			int returnValue = 0;
			switch ( fruitType ) 
			{
				case FruitType.Point:
					returnValue = _pointFruitAmount;
					break;
				case FruitType.ScoreMultiplier:
					returnValue = _scoreMultiplierAmount;
					break;
				case FruitType.MultiPoint:
					returnValue = _multiPointAmount;
					break;
				default:
					returnValue = _fruitList.Count;
					break;
			}

			return returnValue;
		}

		/// <summary>
		/// Ids come from a plain counter: the first call returns 1, the second 2, and so on.
		/// Nothing in this class resets it.
		/// </summary>
		public int GetUniqueId()
		{
			uniqueIdCounter++;
			return uniqueIdCounter;
		}

		/// <summary>
		/// Returns null for an index outside 0..Count-1 instead of throwing.
		/// </summary>
		public FruitObject GetFruitObject( int index )
		{
			FruitObject fruitObject = null;

			if ( index > -1 && index < _fruitList.Count ) 
			{
				fruitObject = _fruitList [index];
			}
			return fruitObject;
		}

		/// <summary>
		/// Builds the shadow-casting polygons for one fruit type. Each inner list is a four-corner
		/// shape in local offsets of about -11 to 10 around the fruit's centre. Some types pass
		/// every corner through transformMatrix so the shape follows it; others return raw offsets.
		/// A type not listed here gives an empty list.
		/// </summary>
		public List<List<Vector2>> GetShadowCasterList ( FruitType fruitType, Matrix transformMatrix )
		{
			List<Vector2> vectorList;
			List<List<Vector2>> vectorListList = new List<List<Vector2>> ();
				
			switch ( fruitType ) 
			{
				// Two bars forming a plus sign: a horizontal bar 21 wide and 6 high, and a
				// vertical bar 6 wide and 21 high.
				case FruitType.Point:
				case FruitType.MultiPoint:
					vectorList = new List<Vector2> ();
					vectorList.Add ( new Vector2 ( -11, -3 ) );
					vectorList.Add ( new Vector2 ( 10, -3 ) );
					vectorList.Add ( new Vector2 ( 10, 3 ) );
					vectorList.Add ( new Vector2 ( -11, 3 ) );
					vectorListList.Add ( vectorList );

					vectorList = new List<Vector2> ();
					vectorList.Add ( new Vector2 ( -3, -11 ) );
					vectorList.Add ( new Vector2 ( 3, -11 ) );
					vectorList.Add ( new Vector2 ( 3, 10 ) );
					vectorList.Add ( new Vector2 ( -3, 10 ) );
					vectorListList.Add ( vectorList );
					break;
				// Five untransformed pieces: four diagonal arm quads, each touching the central
				// square from (-3,-3) to (2,2).
				case FruitType.ScoreMultiplier:
					vectorList = new List<Vector2> ();
					vectorList.Add ( new Vector2 ( -11, -11 ) );
					vectorList.Add ( new Vector2 ( -6, -11 ) );
					vectorList.Add ( new Vector2 ( -3, -3) );
					vectorList.Add ( new Vector2 ( -11, -6 ) );
					vectorListList.Add ( vectorList );

					vectorList = new List<Vector2> ();
					vectorList.Add ( new Vector2 ( 5, -11 ) );
					vectorList.Add ( new Vector2 ( 10, -11 ) );
					vectorList.Add ( new Vector2 ( 10, -6 ) );
					vectorList.Add ( new Vector2 ( 2, -3 ) );
					vectorListList.Add ( vectorList );

					vectorList = new List<Vector2> ();
					vectorList.Add ( new Vector2 ( -3, -3 ) );
					vectorList.Add ( new Vector2 ( 2, -3 ) );
					vectorList.Add ( new Vector2 ( 2, 2 ) );
					vectorList.Add ( new Vector2 ( -3, 2 ) );
					vectorListList.Add ( vectorList );

					vectorList = new List<Vector2> ();
					vectorList.Add ( new Vector2 ( 2, 2 ) );
					vectorList.Add ( new Vector2 ( 10, 5 ) );
					vectorList.Add ( new Vector2 ( 10, 10 ) );
					vectorList.Add ( new Vector2 ( 5, 10 ) );
					vectorListList.Add ( vectorList );

					vectorList = new List<Vector2> ();
					vectorList.Add ( new Vector2 ( -11, 5 ) );
					vectorList.Add ( new Vector2 ( -3, 2 ) );
					vectorList.Add ( new Vector2 ( -6, 10 ) );
					vectorList.Add ( new Vector2 ( -11, 10 ) );
					vectorListList.Add ( vectorList );

					break;
				// Left bar, top bar and right bar of a U shape, with every corner transformed.
				case FruitType.FruitMagnet:
					vectorList = new List<Vector2> ();
					vectorList.Add ( Vector2.Transform( new Vector2 ( -11, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( -6, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( -6, 10 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( -11, 10 ), transformMatrix ) );
					vectorListList.Add ( vectorList );

					vectorList = new List<Vector2> ();
					vectorList.Add ( Vector2.Transform( new Vector2 ( -6, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 4, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 4, -6 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( -6, -6 ), transformMatrix ) );
					vectorListList.Add ( vectorList );

					vectorList = new List<Vector2> ();
					vectorList.Add ( Vector2.Transform( new Vector2 ( 4, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 10, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 10, 10 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 4, 10 ), transformMatrix ) );
					vectorListList.Add ( vectorList );
					break;
				// Three transformed pieces: a top-right block, a tall middle bar and a bottom-left
				// block.
				case FruitType.SuperSize:
					vectorList = new List<Vector2> ();
					vectorList.Add ( Vector2.Transform( new Vector2 ( 2, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 10, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 10, -5 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 2, -5 ), transformMatrix ) );
					vectorListList.Add ( vectorList );

					vectorList = new List<Vector2> ();
					vectorList.Add ( Vector2.Transform( new Vector2 ( -3, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 2, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 2, 10 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( -3, 10 ), transformMatrix ) );
					vectorListList.Add ( vectorList );

					vectorList = new List<Vector2> ();
					vectorList.Add ( Vector2.Transform( new Vector2 ( -11, 5 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( -3, 5 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( -3, 10 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( -11, 10 ), transformMatrix ) );
					vectorListList.Add ( vectorList );

					break;
				// A large left block and a lower-right block, both transformed.
				case FruitType.SnailSnake:
					vectorList = new List<Vector2> ();
					vectorList.Add ( Vector2.Transform( new Vector2 ( -11, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 2, -11 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 2, 10 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( -11, 10 ), transformMatrix ) );
					vectorListList.Add ( vectorList );

					vectorList = new List<Vector2> ();
					vectorList.Add ( Vector2.Transform( new Vector2 ( 2, 5 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 10, 5 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 10, 10 ), transformMatrix ) );
					vectorList.Add ( Vector2.Transform( new Vector2 ( 2, 10 ), transformMatrix ) );
					vectorListList.Add ( vectorList );
					break;
			// One untransformed square covering the whole 21 by 21 fruit area.
			case FruitType.HeadStartBox:
			case FruitType.MysteryBox:
				vectorList = new List<Vector2> ();
				vectorList.Add ( new Vector2 ( -11, -11 ) );
				vectorList.Add ( new Vector2 ( 10, -11 ) );
				vectorList.Add ( new Vector2 ( 10, 10 ) );
				vectorList.Add ( new Vector2 ( -11, 10 ) );
				vectorListList.Add ( vectorList );
				break;

			// A narrow top stem above a wider lower body. The body's left corners are at x -10
			// above and x -11 below, so it is not an exact rectangle.
			case FruitType.FruitBomb:
				vectorList = new List<Vector2> ();
				vectorList.Add ( Vector2.Transform( new Vector2 ( -3, -11 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 3, -11 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 3, -2 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -3, -2 ), transformMatrix ) );
				vectorListList.Add ( vectorList );

				vectorList = new List<Vector2> ();
				vectorList.Add ( Vector2.Transform( new Vector2 ( -10, -3 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 10, -3 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 10, 10 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -11, 10 ), transformMatrix ) );
				vectorListList.Add ( vectorList );

				break;
			// Four transformed pieces: two top blocks, a centre stem and a full-width horizontal
			// bar.
			case FruitType.ParadiseBonus:
				vectorList = new List<Vector2> ();
				vectorList.Add ( Vector2.Transform( new Vector2 ( -11, -11 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -3, -11 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -3, 3 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -11, 3 ), transformMatrix ) );
				vectorListList.Add ( vectorList );

				vectorList = new List<Vector2> ();
				vectorList.Add ( Vector2.Transform( new Vector2 ( 3, -11 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 10, -11 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 10, 3 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 3, 3 ), transformMatrix ) );
				vectorListList.Add ( vectorList );

				vectorList = new List<Vector2> ();
				vectorList.Add ( Vector2.Transform( new Vector2 ( -2, -3 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 3, -3 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 3, 10 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -2, 10 ), transformMatrix ) );
				vectorListList.Add ( vectorList );

				vectorList = new List<Vector2> ();
				vectorList.Add ( Vector2.Transform( new Vector2 ( -11, -3 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 10, -3 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 10, 3 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -11, 3 ), transformMatrix ) );
				vectorListList.Add ( vectorList );
				break;

			// A transformed top bar 3 high and a vertical stem 3 wide beneath it.
			case FruitType.TrailBlazer:
				vectorList = new List<Vector2> ();
				vectorList.Add ( Vector2.Transform( new Vector2 ( -10, -10 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 9, -10 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 9, -7 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -10, -7 ), transformMatrix ) );
				vectorListList.Add ( vectorList );

				vectorList = new List<Vector2> ();
				vectorList.Add ( Vector2.Transform( new Vector2 ( -2, -8 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 1, -8 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 1, 9 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -2, 9 ), transformMatrix ) );
				vectorListList.Add ( vectorList );

				break;

			// Three transformed pieces: two upper diagonal quads and a centre stem.
			case FruitType.Pollenator:
				vectorList = new List<Vector2> ();
				vectorList.Add ( Vector2.Transform( new Vector2 ( -10, -11 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -6, -11 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -3, -3 ), transformMatrix ) );				
				vectorList.Add ( Vector2.Transform( new Vector2 ( -10, -6 ), transformMatrix ) );
				vectorListList.Add ( vectorList );

				vectorList = new List<Vector2> ();
				vectorList.Add ( Vector2.Transform( new Vector2 ( 5, -11 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 10, -11 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 10, -6 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 2, -3 ), transformMatrix ) );
				vectorListList.Add ( vectorList );

				vectorList = new List<Vector2> ();
				vectorList.Add ( Vector2.Transform( new Vector2 ( -2, -3 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 2, -3 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( 2, 9 ), transformMatrix ) );
				vectorList.Add ( Vector2.Transform( new Vector2 ( -3, 9 ), transformMatrix ) );
				vectorListList.Add ( vectorList );

				break;
			}

			return vectorListList;
		}

		/// <summary>
		/// Reads back the link set by CreateFruitObject. A null matoObject throws
		/// NullReferenceException.
		/// </summary>
		public FruitObject FindFruitObject( MatoObject matoObject )
		{
			return matoObject.AttachedFruitObject;
		}

		/// <summary>
		/// Runs in a fixed order each frame: update every fruit, send at most one eat event, send
		/// at most one timeout event, then animate.
		/// </summary>
		public void Update( GameTime gameTime )
		{
			FruitObject expiredFruitObject = null;

			foreach ( var fruitObject in _fruitList ) 
			{
				fruitObject.Update ( gameTime );
				// If several fruits reach zero in the same frame, only the last one in list order
				// is recorded for this frame. The event is sent after the loop, so _fruitList is
				// not being enumerated when it goes out.
				if ( fruitObject.GetRemainingTime () == 0 )
				{
					expiredFruitObject = fruitObject;
				}
			}

			// Takes only the oldest queued fruit and removes it from the queue before the event is
			// sent.
			if (_fruitEatList.Count > 0) 
			{
				var fruitObject = _fruitEatList[0];
				_fruitEatList.RemoveAt ( 0 );

				var matoObject = fruitObject.AttachedMatoObject;

				_grid.SendGridEvent ( this, GridEventType.SmartBombEatingFruit, matoObject );

			}

			if ( expiredFruitObject != null ) 
			{
				_grid.SendGridEvent ( this, GridEventType.FruitTimeout, expiredFruitObject.AttachedMatoObject ); 
			}

			Wobble ( gameTime );
		}

		/// <summary>
		/// Does nothing when _wobbleTime is zero or less, because the phasers were never created.
		/// Every Point fruit gets the same phaser values, so they all move in step.
		/// </summary>
		public void Wobble( GameTime gameTime )
		{
			if (_wobbleTime > 0) 
			{

				_wobblyPhaser.Update ( gameTime );
				_jumpPhaser.Update ( gameTime );

				for (int i = 0; i < _fruitList.Count; i++) 
				{
					if (_fruitList [i].FruitObjectType == FruitType.Point) 
					{
						var matoObject = _fruitList [i].AttachedMatoObject;
						// Only Point fruits are animated; all other types keep their texture scale
						// and shadow height.
						matoObject.TextureScale = _wobblyPhaser.CurrentVector2;
						matoObject.ShadowHeight = _jumpPhaser.CurrentFloat;
					}
				}

				if (_wobblyPhaser.CurrentVector2 == _endWobble) 
				{
					// Swings back and forth: from (1.0,0.8) to (1.1,1.2) and back, each leg taking
					// _wobbleTime with the Power curve. This depends on the phaser ending exactly
					// on the target value.
					_wobblyPhaser.StartVector2Phaser ( _wobbleTime, _endWobble, _startWobble, Phaser.PhaseFunction.Power );
				}
				else if (_wobblyPhaser.CurrentVector2 == _startWobble) 
				{
					_wobblyPhaser.StartVector2Phaser ( _wobbleTime, _startWobble, _endWobble, Phaser.PhaseFunction.Power );
				}

				if (_jumpPhaser.CurrentFloat == _endJump) 
				{
					// Shadow height rises from 1.0 to 4.0 with the Power curve and falls back with
					// InversePower, so the rise and the fall follow different curves.
					_jumpPhaser.StartFloatPhaser ( _wobbleTime, _endJump, _startJump, Phaser.PhaseFunction.Power );
				}
				else if (_jumpPhaser.CurrentFloat == _startJump) 
				{
					_jumpPhaser.StartFloatPhaser ( _wobbleTime, _startJump, _endJump, Phaser.PhaseFunction.InversePower );
				}
			}
		}		
	}
}
