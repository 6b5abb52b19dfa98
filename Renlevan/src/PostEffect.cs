/*
 * Post effects are none, blur alone, or linear or curve attenuation, each optionally with one of
 * three blur levels.
 */
namespace Renlevan {
	public enum PostEffect
	{
		None,
		Only_BlurLow,
		Only_BlurMid,
		Only_BlurHigh,
		LinearAttenuation,
		LinearAttenuation_BlurLow,
		LinearAttenuation_BlurMid,
		LinearAttenuation_BlurHigh,
		CurveAttenuation,
		CurveAttenuation_BlurLow,
		CurveAttenuation_BlurMid,
		CurveAttenuation_BlurHigh
	}
}
