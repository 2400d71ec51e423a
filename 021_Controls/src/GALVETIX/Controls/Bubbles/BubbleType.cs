/*
 * Distinguishes an ordinary bubble from one that carries a request to talk.
 */
namespace GALVETIX.Controls.Bubbles
{
    public enum BubbleType
    {
        Default,
        RequestToTalk
    }
}
