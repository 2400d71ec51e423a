/*
 * Chooses between inside and outside placement for an adorner.
 */
namespace GALVETIX.Controls.Controls.AdornedControl
{
    public enum AdornerPlacement { Inside, Outside }
}
