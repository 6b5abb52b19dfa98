/*
 * Names the screen effects; Gradient is first, so it is the default zero value.
 */
namespace Renlevan
{
    public enum ScreenEffectType
    {
        Gradient,
        LCDRaster,
        LEDRaster,
        LEDGridRaster,
        Light,
        RGBShift,
        Scanline,
        Shadow,
        Distortion,
        GameboyRaster,
        Border,
        Rollbar,
    }
}
