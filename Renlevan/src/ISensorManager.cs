using System.Linq;

using Microsoft.Xna.Framework;

using Android.Hardware;

namespace Renlevan
{
	#region ENUM DeviceOrientation
		
	/// <summary>
	/// Represents the physical orientation of the device in two dimensions.
	/// </summary>
	public enum DeviceOrientation
	{
		/// <summary>
		/// Orientation unknown
		/// </summary>
		Unknown,

		/// <summary>
		/// Portrait orientation with the top of the device facing up.
		/// </summary>
		PortraitUp,

		/// <summary>
		/// Portrait orientation with the top of the device facing down.
		/// </summary>
		PortraitDown,

		/// <summary>
		/// Landscape orientation with the left side of the device facing up.
		/// </summary>
		LandscapeLeft,

		/// <summary>
		/// Landscape orientation with the right side of the device facing up.
		/// </summary>
		LandscapeRight,
	}
	
	#endregion ENUM DeviceOrientation
	
	#region INTERFACE ISensorManager
	
	/// <summary>
	/// Reads the accelerometer to track device orientation, and supplies the rotation, scale and
	/// alpha values the UI uses to draw each layout.
	/// </summary>
	public partial interface ISensorManager
	{
		/// <summary>
		/// Tell accelerometer system to start reading
		/// </summary>
		void StartAccelerometer();
		
		/// <summary>
		/// Tell accelerometer system to reset and shut down
		/// </summary>
		void StopAccelerometer();
		
		/// <summary>
		/// Sets the physical orientation of the device in two dimensions.
		/// </summary>
		/// <param name="orientation">Orientation, what else?</param>
		/// <param name="savePermanent">Should this orientation be saved and used next time we start the game</param>
		void SetOrientation(DeviceOrientation orientation, bool savePermanent);
		
		/// <summary>
		/// Returns the physical orientation of the device in two dimensions as a DeviceOrientation.
		/// </summary>
		DeviceOrientation GetOrientation();
		
		/// <summary>
		/// Gets the device orientation as a Matrix transform
		/// </summary>
		Matrix GetOrientationMatrix();
		
		/// <summary>
		/// Gets the device inverse orientation as a Matrix transform
		/// </summary>
		Matrix GetInverseOrientationMatrix();
		
		/// <summary>
		/// Gets the device orientation as a value between 0 and 2PI radians
		/// </summary>
		float GetOrientationRotation();

		/// <summary>
		/// Gets the UI drawing rotation as a value between 0 and 2PI radians
		/// </summary>
		float GetDrawRotation();
		
		/// <summary>
		/// Gets the UI drawing scale factor between 0 and 1
		/// </summary>
		float GetDrawRotationScale();
		
		/// <summary>
		/// Gets the clarity of the Portrait Up layout when rotation between the different layouts occur
		/// </summary>
		/// <remarks>Values range from 0.0 (invisible) to 1.0 (fully visible)</remarks>
		float GetDrawPortraitUpAlpha();
		
		/// <summary>
		/// Gets the clarity of the Portrait Down layout when rotation between the different layouts occur
		/// </summary>
		/// <remarks>Values range from 0.0 (invisible) to 1.0 (fully visible)</remarks>
		float GetDrawPortraitDownAlpha();
		
		/// <summary>
		/// Gets the clarity of the Landscape Left layout when rotation between the different layouts occur
		/// </summary>
		/// <remarks>Values range from 0.0 (invisible) to 1.0 (fully visible)</remarks>
		float GetDrawLandscapeLeftAlpha();
		
		/// <summary>
		/// Gets the clarity of the Landscape Right layout when rotation between the different layouts occur
		/// </summary>
		/// <remarks>Values range from 0.0 (invisible) to 1.0 (fully visible)</remarks>
		float GetDrawLandscapeRightAlpha();
		
		/// <summary>
		/// Android internal pass data call
		/// </summary>
		void AccelerometerEvent(SensorEvent e);
	}
	
	#endregion INTERFACE ISensorManager
}
