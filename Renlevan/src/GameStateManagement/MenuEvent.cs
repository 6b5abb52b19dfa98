/*
 * Carries one MenuItem, fixed when the event is made and read back through GetItem, as the
 * EventArgs that menu screens raise.
 */
using System;

namespace Renlevan
{
    /// <summary>
    /// What a menu screen tells its client: the item chosen or the setting changed.
    /// </summary>
    public class MenuEvent : EventArgs
    {
        public enum MenuItem
        {
            /// <summary>
            /// Being first, Undefined is the value of a MenuItem left at its default.
            /// </summary>
            Undefined,
            Cancel,
            Exit,
            Resume,
            Restart,
            Rewind,
            FreeRewind,
            FruitUpdated,
            FruitMultiplierUpdated,
            MissionsChanged,
            PurchaseConfirmed,
            LanguageChanged,
            SoundsChanged,
            OrientationSettingChanged,
            SocialServicesChanged,
            ControlSchemeChanged,
            ControlDividerChanged,
            ControlVisibilityChanged,
            DPadButtonScaleChanged,
            SwipeSensitivityChanged,
        }

        /// <summary>
        /// Readonly, so every handler of one event sees the same item.
        /// </summary>
        readonly MenuItem _item;

        public MenuEvent(MenuItem item)
        {
            _item = item;
        }

        public MenuItem GetItem()
        {
            return _item;
        }
    }
}
