/*
 * Names the knob in motion: First, Second or Nothing.
 */
namespace ClimaGauge.Enums
{
    public enum MovingKnob
    {
        First, Second, Nothing,
    }
}
