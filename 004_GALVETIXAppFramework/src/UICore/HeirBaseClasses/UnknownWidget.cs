namespace GALVETIX.AppFramework.UICore.HeirBaseClasses
{
    /// <summary>
    /// Stands on a desktop for a saved widget whose key this application does not know; it keeps
    /// the saved UID and place. Its look comes from UnknownWidgetView.xaml.
    /// </summary>
    public class UnknownWidget : Widget
    {
    }
}
