/*
 * Labels what kind of value changed, such as a thumb position, a slider value, a color, a brush or
 * image properties.
 */
namespace GALVETIX.Controls
{
    public enum ChangeType
    {
        None,
        ThumbLocation,
        SliderValue,
        RGBA,
        Color,
        Brush,
        ActiveThumb,
        DeleteGradientThumb,
        ImageProperties
    }
}
