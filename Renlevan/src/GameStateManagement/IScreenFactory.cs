using System;

namespace GameStateManagement
{
    /// <summary>
    /// Makes a screen from its type; the ScreenManager uses it to bring back saved screens.
    /// </summary>
    public interface IScreenFactory
    {
        GameScreen CreateScreen(Type screenType);
    }
}
