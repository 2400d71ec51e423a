/*
 * Describes a bubble's kind, whether a timer may run for it, and the adding and removing flags
 * that callers set on it.
 */
namespace GALVETIX.Controls.Bubbles
{
    public interface IBubble
    {
        BubbleType BubbleType { get; }

        bool IsAdding { get; set; }

        bool TimerAllowed { get; }

        bool IsRemoving { get; set; }
    }
}
