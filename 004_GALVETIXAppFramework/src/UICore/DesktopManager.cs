namespace GALVETIX.AppFramework.UICore
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// The one manager of the application's desktops: the loaded desktops, the factory that saves
    /// and loads them, the app-wide edit mode, and the UIDs of saved widgets this build could not
    /// restore (their nodes are kept on the next save).
    /// </summary>
    public class DesktopManager
    {
        public static DesktopManager Manager { get; } = new DesktopManager();

        public ObservableCollection<Desktop> Desktops { get; } = new ObservableCollection<Desktop>();
        public HashSet<Guid> UnserialisableObjects { get; } = new HashSet<Guid>();
        public DesktopFactory DesktopFactory { get; set; } = new DesktopFactory();
        public bool IsAppEditMode { get; set; }
        /// <summary>True while the saved desktops are being restored.</summary>
        public bool InitializingInProgress { get; set; }
        public FrameworkApplication Application => System.Windows.Application.Current as FrameworkApplication;

        /// <summary>Every widget inside the container, nested ones included.</summary>
        public static List<Widget> GetAllWidgetsFromWidgetContainer(WidgetContainer container)
        {
            return container.AllIncludedWidgets.ToList();
        }

        /// <summary>
        /// The constructor arguments saved for a widget of <paramref name="widgetType"/>. Widgets
        /// are made with their parameterless constructor (the base widget saves no parameters).
        /// </summary>
        public static object[] GetConstructorParametersDeserializer(Type widgetType, XmlNode constructorParametersNode)
        {
            return new object[0];
        }
    }
}
