using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan {
	/// <summary>
	/// Resize Mode for the element
	/// </summary>
	public enum SizeRule : int
	{
		/// <summary>
		/// Keep the given size depending on "Display Resolution" 
		/// </summary>
		AbsoluteSize,
		/// <summary>
		/// Fill Width of parent
		/// </summary>
		FillWidth,
		/// <summary>
		/// Fill Height of parent
		/// </summary>
		FillHeight,
		/// <summary>
		/// Same as FillWidth && FillHeight
		/// </summary>
		FillArea,
	}
	/// <summary>
	/// The first three rules place against the container. The rest place relative to a sibling.
	/// </summary>
	public enum VAlignRule
	{
		TopInContainer,
		CenterInContainer,
		BottomInContainer,
		AboveSibling,
		TopOfSibling,
		CenterOfSibling,
		BottomOfSibling,
		BelowSibling,
	}
	public enum ScaleRule
	{
		NoScale,
		Strech,
		ScaleToAspectMin,
		ScaleToAspectMax,
		ScaleHorizontal
	}
}
