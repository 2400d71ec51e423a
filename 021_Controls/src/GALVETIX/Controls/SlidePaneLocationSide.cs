/*
 * Chooses which side, left or right, a slide pane sits on.
 */
namespace GALVETIX.Controls
{
    public enum SlidePaneLocationSide
    {
        Left,
        Right
    }
}
