/*
 * Accent modes held in AccentPolicy.AccentState; the int base type keeps that field four bytes
 * wide.
 */
namespace GALVETIX.Controls.Controls.Native
{
    internal enum AccentState : int
    {
        ACCENT_DISABLED = 0,
        ACCENT_ENABLE_GRADIENT = 1,
        ACCENT_ENABLE_TRANSPARENTGRADIENT = 2,
        ACCENT_ENABLE_BLURBEHIND = 3,
        ACCENT_INVALID_STATE = 4,
    }
}
