/*
 * Builds one leaderboard row inside a NoFlow container: the rank at the left, the score
 * right-aligned eight pixels in from the right edge, and the player name 64 pixels right of the
 * rank, cropped to the space left before the score. The rank and score are added before the name,
 * because the name's width is measured against the score's placement.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Renlevan.Common.Localization;

namespace Renlevan
{
    class UILeaderboardItem : UIContainer
    {
        public UILeaderboardItem(ContentManager contentManager, Vector2 size, SpriteFont font, string index, string score, string rewindCount, string playerName, Color color) : base(contentManager)
        {
            SetLayout(size, FlowRule.NoFlow);
            SetDefaultSpacing(new Vector2(8, 0), Vector2.Zero);

			float availableWidth			= 0;

			UIText leaderPointText			= new UIText(_contentManager, score, font, color); 
			leaderPointText.SetHAlign(-8, HAlignRule.RightInContainer, this);
			leaderPointText.SetVAlign(VAlignRule.CenterInContainer, this);
			AddChild(leaderPointText);

			UIText leaderIndexText          = new UIText(_contentManager, index, font, color);
            leaderIndexText.SetHAlign(HAlignRule.LeftInContainer, this);
			leaderIndexText.SetVAlign(VAlignRule.CenterInContainer, this);
			AddChild(leaderIndexText);

            // This is the width between the container's left side and the score, reduced by 72,
            // which covers the name's 64-pixel shift and leaves 8 more.
            availableWidth                  = GetAvailableWidth(null, leaderPointText) - 72;

			// A null name shows the localised default; any other name is upper-cased, so "abc"
			// displays as "ABC".
			string internalPlayerName		= playerName == null ? Localization.String_DefaultPlayerName : playerName.ToUpper();
            UIText leaderNameText			= new UIText(_contentManager, internalPlayerName, font, color); 
			leaderNameText.SetHAlign(64, HAlignRule.LeftInContainer, leaderIndexText);
			leaderNameText.SetVAlign(VAlignRule.CenterInContainer, this);
			leaderNameText.SetAvailableWidth(availableWidth);
            leaderNameText.SetTextLayout(UIText.UITextLayout.Crop);
			AddChild(leaderNameText);
        }
	}
}
