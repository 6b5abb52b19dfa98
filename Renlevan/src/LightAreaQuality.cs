/*
 * Five light area quality steps, ordered lowest to highest from zero.
 */
namespace Renlevan
{
    public enum LightAreaQuality
    {
        VeryLow,
        Low,
        Middle,
        High,
        VeryHigh
    }
}
