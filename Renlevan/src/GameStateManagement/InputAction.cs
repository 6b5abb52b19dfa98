using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// <summary>
    /// An action bound to game pad buttons and keys; newPressOnly means it fires only in the frame
    /// a button or key goes down.
    /// </summary>
    public class InputAction
    {
        readonly Buttons[] _buttons;
        readonly Keys[] _keys;
        readonly bool _newPressOnly;

        public InputAction(Buttons[] buttons, Keys[] keys, bool newPressOnly)
        {
            _buttons = buttons;
            _keys = keys;
            _newPressOnly = newPressOnly;
        }
    }
}
