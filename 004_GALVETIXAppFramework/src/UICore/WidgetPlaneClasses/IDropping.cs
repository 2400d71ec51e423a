namespace GALVETIX.AppFramework.UICore.WidgetPlaneClasses
{
    /// <summary>A widget that takes widgets dropped on it.</summary>
    public interface IDropping
    {
    }
}
