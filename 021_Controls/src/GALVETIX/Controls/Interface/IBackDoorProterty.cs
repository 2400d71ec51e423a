/*
 * Declares a generic interface that exposes a single read-only value of type T.
 */
namespace Galvetix.Controls.Interface
{
    public interface IBackDoorProterty<T>
    {
        T Value { get; }
    }
}
