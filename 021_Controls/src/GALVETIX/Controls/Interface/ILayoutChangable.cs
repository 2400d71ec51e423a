/*
 * Declares an interface whose implementers provide a parameterless ChangeLayout operation.
 */
namespace Galvetix.Controls.Interface
{
    public interface ILayoutChangable
    {
        void ChangeLayout();
    }
}
