/*
 * Declares layout and effect enums: how a container flows its children, horizontal alignment
 * against the container or a sibling, and the curve type of an electric effect.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework;

namespace Renlevan
{
	#region ENUM FlowRule
	
	/// <summary>
	/// NoFlow is the rule UIGraphicLabelTextButton passes to SetLayout.
	/// </summary>
	public enum FlowRule
	{
		NoFlow,
		HorizontalListFlow,
		VerticalListFlow,
		HorizontalGridFlow,
		VerticalGridFlow
	}
	
	#endregion ENUM FlowRule
	
	#region ENUM HAlignRule
	
	public enum HAlignRule
	{
		LeftInContainer,
		CenterInContainer,
		RightInContainer,
		LeftOfSibling,
		LeftInSibling,
		CenterOfSibling,
		RightInSibling,
		RightOfSibling
	}
	
	#endregion ENUM HAlignRule
	
	#region ENUM ElectricEffectType
	
	public enum ElectricEffectType
	{
		Line,
		Bezier,
		CatmullRom
	}
	
	#endregion ENUM ElectricEffectType
}
