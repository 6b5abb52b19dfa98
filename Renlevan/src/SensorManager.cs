/*
 * Tracks which of four screen orientations the game is drawn in and animates the switch between
 * them. The orientation comes from a saved user setting or, when none is saved, from accelerometer
 * readings. AccelerometerEvent scales each reading, AccelerometerReadingChanged smooths it, and
 * one of two DetectOrientationChange methods turns it into a quarter-turn change. Every change,
 * whether from the sensor, Initialize or SetOrientation, goes through StartOrientationChange,
 * which sets the orientation matrices and starts phasers for rotation, a scale dip and four
 * per-orientation alphas. Update must advance those phasers each frame, and the GetDraw methods
 * read their current values for drawing.
 */
using System;
using Android.App;
using Android.Hardware;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Runtime;
using Android.Content;
using Android.Content.Res;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformSupport;

namespace Renlevan
{
	public partial interface ISensorManager
	{
		void StartOrientationChange();
		/// <summary>
		/// Takes one sample already in this game's axis convention, as produced by
		/// AccelerometerEvent.
		/// </summary>
		void AccelerometerReadingChanged( float x, float y, float z );
	}

	public class SensorManager : GameComponent, ISensorManager
	{
		/// <summary>
		/// Duration handed to every orientation phaser; the scale dip uses half of it, 300.
		/// </summary>
		private static int _transitionTime = 600;
		/// <summary>
		/// Angles used as rotation targets and as the modulus that folds phaser values back into 0
		/// to 2π.
		/// </summary>
		private static float _radians90 = (float)Math.PI / 2;
		private static float _radians180 = (float)Math.PI;
		private static float _radians270 = 3 * (float)Math.PI / 2;
		private static float _radians360 = (float)Math.PI * 2;

		/// <summary>
		/// The rotation phaser may end outside 0 to 2π, for example at -π/2 or 2π, so that a turn
		/// takes the short way; GetDrawRotation and GetOrientationRotation fold it back.
		/// </summary>
		private Phaser _rotationPhaser = new Phaser();
		private Phaser _rotationScalePhaser = new Phaser();
		private Phaser _portraitUpAlphaPhaser = new Phaser();
		private Phaser _portraitDownAlphaPhaser = new Phaser();
		private Phaser _landscapeLeftAlphaPhaser = new Phaser();
		private Phaser _landscapeRightAlphaPhaser = new Phaser();

		/// <summary>
		/// The persisted user choice, where Unknown means automatic: only then does
		/// StartAccelerometer register the sensor.
		/// </summary>
		private DeviceOrientation _savedOrientation = DeviceOrientation.PortraitUp;
		/// <summary>
		/// The orientation currently drawn and animated towards.
		/// </summary>
		private DeviceOrientation _orientation = DeviceOrientation.PortraitUp;

		/// <summary>
		/// Screen rotation for the current orientation and its opposite rotation;
		/// StartOrientationChange always replaces both together.
		/// </summary>
		private Matrix _orientationMatrix = Matrix.Identity;
		private Matrix _inverseOrientationMatrix = Matrix.Identity;

		/// <summary>
		/// Device's natural orientation, which decides which axis rules the detection uses.
		/// </summary>
		private DeviceOrientation _defaultOrientation = DeviceOrientation.PortraitUp;

		private Android.Hardware.SensorManager _androidSensorManager;
		private int _accelReadingCount = 0;
		/// <summary>
		/// Filtered reading; _accelFilter is the weight each new sample gets.
		/// </summary>
		private Vector3 _accelReading = new Vector3();
		private float _accelFilter = 0.5f;
		/// <summary>
		/// Keeps the listener from being registered or unregistered twice.
		/// </summary>
		private bool _accelerometerStarted = false;

		public SensorManager( Microsoft.Xna.Framework.Game game ) : base( game )
		{
			_accelerometerStarted = false;
			_defaultOrientation = GetDefaultOrientation();
			// Stored as an int, with 0 used when nothing was saved.
			_savedOrientation = (DeviceOrientation)Settings.ReadSetting<int>( "orientation", 0 );
			AndroidGameActivity a = (AndroidGameActivity)GlobalData.Context;
			_androidSensorManager = (Android.Hardware.SensorManager)a.GetSystemService( global::Android.Content.Context.SensorService );

		}

		/// <summary>
		/// Reports LandscapeLeft when the display rotation and the configured orientation disagree,
		/// for example rotation 0 with a landscape configuration, which means the device's natural
		/// orientation is landscape; otherwise PortraitUp.
		/// </summary>
		private DeviceOrientation GetDefaultOrientation()
		{
			DeviceOrientation defaultOrientation = DeviceOrientation.PortraitUp;

			Activity a = (Activity)GlobalData.Context;
			IWindowManager windowManager = a.GetSystemService( Context.WindowService ).JavaCast<IWindowManager>();
			Android.Content.Res.Configuration config = a.Resources.Configuration;
			SurfaceOrientation rotation = windowManager.DefaultDisplay.Rotation;

			if(
				( rotation == SurfaceOrientation.Rotation0 || rotation == SurfaceOrientation.Rotation180 ) &&
				config.Orientation == Orientation.Landscape ||
				( rotation == SurfaceOrientation.Rotation90 || rotation == SurfaceOrientation.Rotation270 ) &&
				config.Orientation == Orientation.Portrait )
			{
				defaultOrientation = DeviceOrientation.LandscapeLeft;
			}

			return defaultOrientation;
		}

		public override void Initialize()
		{
			base.Initialize();

			// Zero-duration phasers hold fixed starting values: rotation 0, scale 1, and only the
			// PortraitUp alpha at 1. They must be set before StartOrientationChange below reads
			// their CurrentFloat.
			_rotationPhaser.StartFloatPhaser( 0, 0f, 0f, Phaser.PhaseFunction.Linear );
			_rotationScalePhaser.StartFloatPhaser( 0, 1f, 1f, Phaser.PhaseFunction.Linear );
			_portraitUpAlphaPhaser.StartFloatPhaser( 0, 1f, 1f, Phaser.PhaseFunction.Linear );
			_portraitDownAlphaPhaser.StartFloatPhaser( 0, 0f, 0f, Phaser.PhaseFunction.Linear );
			_landscapeLeftAlphaPhaser.StartFloatPhaser( 0, 0f, 0f, Phaser.PhaseFunction.Linear );
			_landscapeRightAlphaPhaser.StartFloatPhaser( 0, 0f, 0f, Phaser.PhaseFunction.Linear );

			//Update the member orientation with the saved user choice, or set it the the default start orientation
			if( _savedOrientation != DeviceOrientation.Unknown )
			{
				_orientation = _savedOrientation;
			}
			else
			{
				_orientation = GetDefaultOrientation();
			}
			StartOrientationChange();
		}

		/// <summary>
		/// Must run every frame, or the GetDraw values stay frozen mid-transition.
		/// </summary>
		public override void Update( GameTime gameTime )
		{
			_rotationPhaser.Update( gameTime );
			_rotationScalePhaser.Update( gameTime );
			_portraitUpAlphaPhaser.Update( gameTime );
			_portraitDownAlphaPhaser.Update( gameTime );
			_landscapeLeftAlphaPhaser.Update( gameTime );
			_landscapeRightAlphaPhaser.Update( gameTime );
		}

		/// <summary>
		/// Multiplies each Android axis by -0.1, so an upright gravity reading of about 9.8 becomes
		/// about -0.98. The result then goes through the same filter as any other sample.
		/// </summary>
		public void AccelerometerEvent( SensorEvent e )
		{
			//The Android sensor manager and the XNA accelerometer had a different heading, this was tested and normalized at least for this game and project.
			//I'm not sure which order of precendence I would use between a the Android SensorManager and the XNA/Windows Phone Accelerometer, so I
			//went with the one that this game developed on initially, which was also the easiest to code for
			float x = (float)( e.Values[ 0 ] * -0.1f );
			float y = (float)( e.Values[ 1 ] * -0.1f );
			float z = (float)( e.Values[ 2 ] * -0.1f );
			AccelerometerReadingChanged( x, y, z );
		}

		/// <summary>
		/// Smooths the sample first, then tests for a change only while the filtered Z magnitude is
		/// under 0.6. Readings dominated by Z, as when the device lies near flat, therefore change
		/// nothing.
		/// </summary>
		public void AccelerometerReadingChanged( float x, float y, float z )
		{
			//Here we take manual control of this event handler, then call DetectOrientation
        		//manually.  This is so the OrientationChangeEvent can be filtered.
        		++_accelReadingCount;

        		//apply low-pass filter
        		_accelReading.X = (float)((x * _accelFilter) + (_accelReading.X * (1f - _accelFilter)));
        		// With a weight of 0.5, a previous X of 0.2 and a new x of 0.6 give 0.5*0.6 +
        		// 0.5*0.2 = 0.4.
        		_accelReading.Y = (float)((y * _accelFilter) + (_accelReading.Y * (1f - _accelFilter)));
        		_accelReading.Z = (float)((z * _accelFilter) + (_accelReading.Z * (1f - _accelFilter)));

        		//swap x and y based on device orientation
        		if( Math.Abs(_accelReading.Z) < 0.6f )
        		{
				// A landscape-natural device reports its axes turned a quarter relative to
				// portrait, so it needs the swapped rules.
				DeviceOrientation d = _defaultOrientation;
				if( d == DeviceOrientation.LandscapeLeft )
				{
					DetectOrientationChange_LandscapeLeft();
				}
				else
				{
					DetectOrientationChange_PortraitUp();
				}
			}
		}

		/// <summary>
		/// Each case leaves the current orientation only after its own axis crosses ±0.25, then
		/// picks the side from the sign of the other axis. Every change is therefore a quarter
		/// turn, and small wobbles near a boundary do not flip back and forth.
		/// </summary>
		private void DetectOrientationChange_PortraitUp()
		{
			switch( _orientation )
			{
				case( DeviceOrientation.PortraitUp ):
					// Upright PortraitUp reads Y near -1 here; tilting until Y rises above -0.25
					// moves to a landscape side.
					if( _accelReading.Y > -0.25 )
					{
						//Creates the cute facing effect when the facing orientations overlap by c.90 degrees each
						_orientation = ( _accelReading.X > 0 ) ? DeviceOrientation.LandscapeLeft : DeviceOrientation.LandscapeRight;
						StartOrientationChange();
					}
					break;
				case( DeviceOrientation.PortraitDown ):
					if( _accelReading.Y < 0.25 )
					{
						//Creates the cute facing effect when the facing orientations overlap by c.90 degrees each
						_orientation = ( _accelReading.X > 0 ) ? DeviceOrientation.LandscapeLeft : DeviceOrientation.LandscapeRight;
						StartOrientationChange();
					}
					break;
				case( DeviceOrientation.LandscapeLeft ):
					if( _accelReading.X < 0.25 )
					{
						_orientation = ( _accelReading.Y < 0 ) ? DeviceOrientation.PortraitUp : DeviceOrientation.PortraitDown;
						StartOrientationChange();
					}
					break;
				case( DeviceOrientation.LandscapeRight ):
					if( _accelReading.X > -0.25 )
					{
						_orientation = ( _accelReading.Y < 0 ) ? DeviceOrientation.PortraitUp : DeviceOrientation.PortraitDown;
						StartOrientationChange();
					}
					break;
				default:
					//no impact ( Orientation.Auto, Orientation.FaceUp, Orientation.FaceDown )
					break;
			}
		}

		/// <summary>
		/// Same thresholds as the portrait version, with the X and Y roles exchanged to match a
		/// landscape-natural sensor frame.
		/// </summary>
		private void DetectOrientationChange_LandscapeLeft()
		{
			switch( _orientation )
			{
				case( DeviceOrientation.LandscapeRight ):
					if( _accelReading.Y > -0.25 )
					{
						_orientation = ( _accelReading.X > 0 ) ? DeviceOrientation.PortraitUp : DeviceOrientation.PortraitDown;
						StartOrientationChange();
					}
					break;
				case( DeviceOrientation.LandscapeLeft ):
					if( _accelReading.Y < 0.25 )
					{
						_orientation = ( _accelReading.X > 0 ) ? DeviceOrientation.PortraitUp : DeviceOrientation.PortraitDown;
						StartOrientationChange();
					}
					break;
				case( DeviceOrientation.PortraitUp ):
					if( _accelReading.X < 0.25 )
					{
						_orientation = ( _accelReading.Y < 0 ) ? DeviceOrientation.LandscapeRight : DeviceOrientation.LandscapeLeft;
						StartOrientationChange();
					}
					break;
				case( DeviceOrientation.PortraitDown ):
					if( _accelReading.X > -0.25 )
					{
						_orientation = ( _accelReading.Y < 0 ) ? DeviceOrientation.LandscapeRight : DeviceOrientation.LandscapeLeft;
						StartOrientationChange();
					}
					break;
				default:
					//no impact ( Orientation.Auto, Orientation.FaceUp, Orientation.FaceDown )
					break;
			}
		}

		public void StartOrientationChange()
		{
			// Read before anything changes, so the new rotation animates from where the screen is
			// now, even mid-transition.
			float currentRotation = GetDrawRotation();
			// Published at the start of the animation, not at its end.
			GlobalData.CurrentOrientation = (int)_orientation;
			
			float targetRotation = 0f;
			switch( _orientation )
			{
				case( DeviceOrientation.PortraitUp ):
					_orientationMatrix = Matrix.CreateRotationZ( 0f );
					_inverseOrientationMatrix = Matrix.CreateRotationZ( 0f );
					// The current angle lies in 0 to 2π; past π, aiming for 2π instead of 0 keeps
					// this a quarter turn, e.g. from 3π/2 to 2π rather than back to 0.
					targetRotation = ( currentRotation > Math.PI ) ? _radians360 : 0f;
					break;
				case( DeviceOrientation.PortraitDown ):
					_orientationMatrix = Matrix.CreateRotationZ( MathHelper.ToRadians( 180f ) );
					_inverseOrientationMatrix = Matrix.CreateRotationZ( MathHelper.ToRadians( 180f ) );
					targetRotation = MathHelper.ToRadians( 180f );
					break;
				case( DeviceOrientation.LandscapeLeft ):
					// The two matrices are opposite rotations (270 + 90 = 360 degrees), so one
					// undoes the other.
					_orientationMatrix = Matrix.CreateRotationZ( MathHelper.ToRadians( 270f ) );
					_inverseOrientationMatrix = Matrix.CreateRotationZ( MathHelper.ToRadians( 90f ) );
					// From 0 (PortraitUp), the target -π/2 is a quarter turn backwards instead of
					// three quarters forward to 3π/2.
					targetRotation = ( currentRotation < Math.PI / 2 ) ? -_radians90 : _radians270;
					break;
				case( DeviceOrientation.LandscapeRight ):
					_orientationMatrix = Matrix.CreateRotationZ( MathHelper.ToRadians( 90f ) );
					_inverseOrientationMatrix = Matrix.CreateRotationZ( MathHelper.ToRadians( 270f ) );
					targetRotation = MathHelper.ToRadians( 90f );
					break;
				default:
					//unknown orientation, nothing to change
					return;
			}

			_rotationPhaser.StartFloatPhaser( _transitionTime, currentRotation, targetRotation, Phaser.PhaseFunction.SmoothStep );
			// Scale runs between 1 and 0.8 over half the transition, using the Return routine,
			// while the rotation runs.
			_rotationScalePhaser.StartFloatPhaser( 0, _transitionTime / 2, 1f, 0.8f, Phaser.PhaseFunction.SmoothStep, Phaser.PhaseRoutine.Return, null );
			// Each alpha fades from its present value, so an interrupted fade continues without a
			// jump; only the new orientation's alpha heads to 1.
			_portraitUpAlphaPhaser.StartFloatPhaser( _transitionTime, _portraitUpAlphaPhaser.CurrentFloat, ( ( _orientation == DeviceOrientation.PortraitUp ) ? 1f : 0f ), Phaser.PhaseFunction.Linear );
			_portraitDownAlphaPhaser.StartFloatPhaser( _transitionTime, _portraitDownAlphaPhaser.CurrentFloat, ( ( _orientation == DeviceOrientation.PortraitDown ) ? 1f : 0f ), Phaser.PhaseFunction.Linear );
			_landscapeLeftAlphaPhaser.StartFloatPhaser( _transitionTime, _landscapeLeftAlphaPhaser.CurrentFloat, ( ( _orientation == DeviceOrientation.LandscapeLeft ) ? 1f : 0f ), Phaser.PhaseFunction.Linear );
			_landscapeRightAlphaPhaser.StartFloatPhaser( _transitionTime, _landscapeRightAlphaPhaser.CurrentFloat, ( ( _orientation == DeviceOrientation.LandscapeRight ) ? 1f : 0f ), Phaser.PhaseFunction.Linear );
		}

		/// <summary>
		/// Registers the game activity as the listener at UI rate, only in automatic mode and only
		/// once.
		/// </summary>
		public void StartAccelerometer()
		{
			//we only want to start the accelerometer if it's running and only it the orientation is set to be Auto
			if( !_accelerometerStarted && _savedOrientation == DeviceOrientation.Unknown )
			{
				RenlevanGameActivity activity = (RenlevanGameActivity)GlobalData.Context;
				_androidSensorManager.RegisterListener( activity, _androidSensorManager.GetDefaultSensor( SensorType.Accelerometer ), SensorDelay.Ui );
				_accelerometerStarted = true;
			}
		}

		public void StopAccelerometer()
		{
			if( _accelerometerStarted )
			{
				RenlevanGameActivity activity = (RenlevanGameActivity)GlobalData.Context;
				_androidSensorManager.UnregisterListener( activity );
				_accelerometerStarted = false;
			}
		}

		private DeviceOrientation GetCurrentUIOrientation()
		{
			DeviceOrientation orientation = DeviceOrientation.PortraitUp;

			return orientation;
		}

		/// <summary>
		/// With savePermanent, Unknown switches to sensor-driven automatic mode and deletes the
		/// stored choice, leaving the drawn orientation as it is. Any other value stops the sensor,
		/// stores the value and rotates to it. Without savePermanent the orientation changes for
		/// now only, and the setting and the sensor are untouched.
		/// </summary>
		public void SetOrientation( DeviceOrientation orientation, bool savePermanent )
		{
			if( savePermanent )
			{
				// Must be set before StartAccelerometer, which registers only when this is
				// Unknown.
				_savedOrientation = orientation;

				if( orientation == DeviceOrientation.Unknown )
				{
					StartAccelerometer();
					Settings.RemoveSetting<int>( "orientation" );
				}
				else
				{
					StopAccelerometer();
					Settings.WriteSetting<int>( "orientation", (int)_savedOrientation );
					_orientation = _savedOrientation;
					StartOrientationChange();
				}
			}
			else
			{
				_orientation = orientation;
				StartOrientationChange();
			}
		}

		public DeviceOrientation GetOrientation()
		{
			return _orientation;
		}

		public Matrix GetOrientationMatrix()
		{
			return _orientationMatrix;
		}

		public Matrix GetInverseOrientationMatrix()
		{
			return _inverseOrientationMatrix;
		}

		/// <summary>
		/// Folds the phaser's target into 0 to 2π: an end of -π/2 gives 2π - π/2 = 3π/2.
		/// </summary>
		public float GetOrientationRotation()
		{
			float goalRotation;

			if( _rotationPhaser.EndFloat < 0f )
			{
				goalRotation = _radians360 - ( ( -_rotationPhaser.EndFloat ) % _radians360 );
			}
			else
			{
				goalRotation = _rotationPhaser.EndFloat % _radians360;
			}

			return goalRotation;
		}

		/// <summary>
		/// Same folding for the animated value, so a rotation at -π/4, midway from 0 to -π/2,
		/// reports 7π/4.
		/// </summary>
		public float GetDrawRotation()
		{
			float currentRotation;
			
			if( _rotationPhaser.CurrentFloat < 0f )
			{
				currentRotation = _radians360 - ( ( -_rotationPhaser.CurrentFloat ) % _radians360 );
			}
			else
			{
				currentRotation = _rotationPhaser.CurrentFloat % _radians360;
			}

			return currentRotation;
		}

		public float GetDrawRotationScale()
		{
			return _rotationScalePhaser.CurrentFloat;
		}

		public float GetDrawPortraitUpAlpha()
		{
			return _portraitUpAlphaPhaser.CurrentFloat;
		}

		public float GetDrawPortraitDownAlpha()
		{
			return _portraitDownAlphaPhaser.CurrentFloat;
		}

		public float GetDrawLandscapeLeftAlpha()
		{
			return _landscapeLeftAlphaPhaser.CurrentFloat;
		}

		public float GetDrawLandscapeRightAlpha()
		{
			return _landscapeRightAlphaPhaser.CurrentFloat;
		}
	}
}
