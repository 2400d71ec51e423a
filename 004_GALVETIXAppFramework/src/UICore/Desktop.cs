namespace GALVETIX.AppFramework.UICore
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// The top container of one user desktop. DesktopFactory saves it as a Desktop node keyed by
    /// DesktopUID; IsAvailable is false when all of its primary widgets are unlicensed.
    /// </summary>
    public class Desktop : WidgetContainer
    {
        public Guid DesktopUID { get; set; } = Guid.NewGuid();
        /// <summary>The format version written with the desktop and handed to CheckForDeserialization on load.</summary>
        public virtual int CurrentVersion => 1;
        /// <summary>The panel that shows this desktop among the others.</summary>
        public DesktopPanel DesktopPanel { get; set; }
    }

    /// <summary>The desktops shown side by side (tabs) and the one selected.</summary>
    public class DesktopPanel
    {
        public ObservableCollection<Desktop> Desktops { get; } = new ObservableCollection<Desktop>();
        public Desktop SelectedDesktop { get; set; }
    }
}
