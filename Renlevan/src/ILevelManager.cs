using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Renlevan
{
	#region INTERFACE ILevelManager
	
	/// <summary>
	/// Gives access to the game's level set by id.
	/// </summary>
	public interface ILevelManager
	{
		/// <summary>
		/// Initializes all instance levels
		/// </summary>
		void InitLevels();
		
		/// <summary>
		/// Returns a list of levels
		/// </summary>
		List<Level> GetLevels();
		
		/// <summary>
		/// Gets a level with the specified id
		/// </summary>
		/// <param name="id">Id of the level</param>
		Level GetLevel(int id);
		
		/// <summary>
		/// Gets the highest id available
		/// </summary>
		int GetLastLevelId();
	}
	
	#endregion INTERFACE ILevelManager
}
