/*
 * Content that identifies itself by a ControlType value.
 */
namespace GALVETIX.Controls
{
    public interface ISavedParametersContent
    {
        ControlType ControlType { get; }
    }
}
