/*
 * Builds a button from an icon animation, an optional small label centred under the icon, and a
 * title to the icon's right, and adds all of them as children of this button. The colours go into
 * inherited fields. SetLabel and SetTitle replace the text and colour of one child and then
 * recompute that child's position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
	public class UIGraphicLabelTextButton : UIButton
	{
		/// <summary>
		/// graphicOffset.X shifts the icon from the left edge, widens the label area and moves the
		/// title; graphicOffset.Y shifts the icon from the vertical centre.
		/// </summary>
		public UIGraphicLabelTextButton(ContentManager contentManager,
										string label,
										string text,
										SpriteFont font,
										string spriteMapKey,
										Vector2 size,
										Color buttonColor,
										Color textColor,
										Color titleColor,
										bool active,
										Vector2 graphicOffset)
		: base(contentManager)
		{
			_buttonColor = buttonColor;
			
			_graphicLabelColor = textColor;
			_text1Color = titleColor;
			
			SetLayout(size, FlowRule.NoFlow);
			
			SetDefaultSpacing(new Vector2(4f, 4f), new Vector2(16f, 0f));
			
			_buttonGraphic = new UIAnimation(_contentManager);
			_buttonGraphic.SetHAlign(graphicOffset.X, HAlignRule.LeftInContainer, this);
			_buttonGraphic.SetVAlign(graphicOffset.Y, VAlignRule.CenterInContainer, this);
			_buttonGraphic.SetAnimName("ui", spriteMapKey);
			_buttonGraphic.Scale = new Vector2(1.5f);
			_buttonGraphic.AddTo(this);
			
			if(label != null)
			{
				// The label may be as wide as the icon plus the offset on both sides: a 60-pixel
				// icon with an offset of 10 allows 80.
				float textAvailableWidth = _buttonGraphic.DrawSize.X + 2f * graphicOffset.X;
				
				_buttonGraphicLabel = new UIText(_contentManager, label, font, _graphicLabelColor);
				_buttonGraphicLabel.SetHAlign(HAlignRule.CenterOfSibling, _buttonGraphic);
				_buttonGraphicLabel.SetVAlign(VAlignRule.BottomInContainer, this);
				_buttonGraphicLabel.SetAvailableWidth(textAvailableWidth);
				_buttonGraphicLabel.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_buttonGraphicLabel.AddTo(this);
			}
			
			_buttonText1 = new UIText(_contentManager, text, font, _text1Color);
			// The title sits right of the icon, shifted by graphicOffset.X minus 8, and its width
			// is what GetAvailableWidth gives beside the icon, minus 8.
			_buttonText1.SetHAlign(-8f + graphicOffset.X, HAlignRule.RightOfSibling, _buttonGraphic);
			_buttonText1.SetVAlign(VAlignRule.CenterInContainer, this);
			_buttonText1.SetAvailableWidth(-8f + GetAvailableWidth(_buttonGraphic));
			_buttonText1.Scale = new Vector2(1.5f);
			_buttonText1.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
			_buttonText1.AddTo(this);
			
			Enable(active);
		}
		
		/// <summary>
		/// Needs a button built with a non-null label, since _buttonGraphicLabel is created only
		/// then.
		/// </summary>
		public void SetLabel(string text, Color color)
		{
			_graphicLabelColor = color;
			_buttonGraphicLabel.SetText(text, _graphicLabelColor);
			_buttonGraphicLabel.CalculateDrawPosition(this);
		}
		
		public void SetTitle(string text, Color color)
		{
			_text1Color = color;
			_buttonText1.SetText(text, color);
			_buttonText1.CalculateDrawPosition(this);
		}
	}
}
