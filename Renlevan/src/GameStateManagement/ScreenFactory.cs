using Microsoft.Xna.Framework;
using System;

namespace GameStateManagement
{
    /// <summary>
    /// Default implementation of IScreenFactory, creates screen instances by
    /// simply using the default constructor for the specified type.
    /// </summary>
    public class ScreenFactory : IScreenFactory
    {
        /// <summary>
        /// Creates a new screen instance using the specified screen type. Uses
        /// the default constructor.
        /// </summary>
        /// <remarks>
        /// Override this method to customize the way a screen is created.
        /// </remarks>
        /// <param name="screenType">Type of the screen.</param>
        /// <returns>New screen instance.</returns>
        public GameScreen CreateScreen(Type screenType)
        {
            // Activator throws when the type has no public parameterless constructor. "as" gives
            // null when the type is not a GameScreen.
            GameScreen screen = Activator.CreateInstance(screenType) as GameScreen;
			return screen;
        }
    }
}
