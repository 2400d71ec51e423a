/*
 * The default behavior kind, which has no settings beyond its type tag.
 */
namespace BelneLin.Status.Behavior
{
    public sealed class SystemBehaviorDefault : SystemBehavior
    {
        public override SystemBehaviorTypes BehaviorType => SystemBehaviorTypes.Default;
    }
}
