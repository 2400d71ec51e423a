/*
 * Declares an interface whose implementers provide a parameterless ApplyLayout operation.
 */
namespace Galvetix.Controls.Interface
{
    public interface IDetailContent
    {
        void ApplyLayout();
    }
}
