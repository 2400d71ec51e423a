/*
 * Attribute selector for WindowCompositionAttributeData, with only the accent-policy id defined.
 */
namespace GALVETIX.Controls.Controls.Native
{
    internal enum WindowCompositionAttribute
    {
        WCA_ACCENT_POLICY = 19,
    }
}
