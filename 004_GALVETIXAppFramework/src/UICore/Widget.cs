namespace GALVETIX.AppFramework.UICore
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml;
    using GALVETIX.AppFramework.UICore.Communication;
    using GALVETIX.Common.Helpers;
    using GALVETIX.Common.WPF.Framework.Commands;

    /// <summary>
    /// Base of every element of a desktop: its place in the container (Location, size, Angle), the
    /// edit permissions the container grants, its identity (WidgetID, saved as Properties/UID) and
    /// the hooks the containers and the desktop factory call.
    /// </summary>
    public class Widget : ContentControl, INotifyPropertyChanged
    {
        public static readonly DependencyProperty LocationProperty =
            DependencyProperty.Register("Location", typeof(Point), typeof(Widget), new PropertyMetadata(new Point()));
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register("Angle", typeof(double), typeof(Widget), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ZoomProperty =
            DependencyProperty.Register("Zoom", typeof(double), typeof(Widget),
                new PropertyMetadata(1.0, (d, e) => ((Widget)d).OnZoomChanged((double)e.OldValue, (double)e.NewValue)));

        /// <summary>The widgets selected in edit mode (moved together by the arrow keys).</summary>
        public static ObservableCollection<Widget> CurrentEditingWidgets { get; } = new ObservableCollection<Widget>();

        /// <summary>Set by PrepareReference, cleared by DestroyReference.</summary>
        protected internal bool refPrepared;
        private bool m_isMovable = true, m_isRemovable = true, m_isResizable = true, m_isRotatable = true, m_isGrouped, m_isShown;

        public Widget()
        {
            WidgetID = Guid.NewGuid();
            DeleteCommand = new DelegateCommand(OnExecuteDeleteCommand);
            GlobalAction.Track(this);
        }

        public Guid WidgetID { get; set; }
        /// <summary>The container that holds this widget (set by its WidgetsCollection); null for a desktop.</summary>
        public WidgetContainer Container { get; internal set; }
        public ICommand DeleteCommand { get; }
        public Window RootWindow => Window.GetWindow(this);

        public Point Location { get => (Point)GetValue(LocationProperty); set => SetValue(LocationProperty, value); }
        public double Angle { get => (double)GetValue(AngleProperty); set => SetValue(AngleProperty, value); }
        public double Zoom { get => (double)GetValue(ZoomProperty); set => SetValue(ZoomProperty, value); }

        public bool IsMovable { get => m_isMovable; set => Set(ref m_isMovable, value); }
        public bool IsRemovable { get => m_isRemovable; set => Set(ref m_isRemovable, value); }
        public bool IsResizable { get => m_isResizable; set => Set(ref m_isResizable, value); }
        public bool IsRotatable { get => m_isRotatable; set => Set(ref m_isRotatable, value); }
        public bool IsGrouped { get => m_isGrouped; set => Set(ref m_isGrouped, value); }
        public bool IsShown { get => m_isShown; set => Set(ref m_isShown, value); }
        public virtual bool IsDetachable => true;
        public virtual bool MustBeSaved => true;
        /// <summary>A widget that is content of its desktop (not a container of others).</summary>
        public virtual bool IsPrimary => !(this is WidgetContainer);
        /// <summary>
        /// The framework's own widgets need no licence; a widget type that does overrides this
        /// with its licence state. When false, loading keeps it as a WidgetNoLicensed placeholder.
        /// </summary>
        public virtual bool IsLicensed => true;

        /// <summary>The DesktopUID of the desktop this widget stands on; Guid.Empty when on none.</summary>
        public Guid DesktopID
        {
            get
            {
                for (Widget w = this; w != null; w = w.Container)
                    if (w is Desktop desktop)
                        return desktop.DesktopUID;
                return Guid.Empty;
            }
        }

        internal virtual void PrepareReference() { refPrepared = true; }
        public virtual void DestroyReference() { refPrepared = false; }
        /// <summary>Called when the widget's desktop is shown or hidden.</summary>
        public virtual void OnShow() { }
        public virtual void OnHide() { }
        protected virtual void OnZoomChanged(double oldZoom, double newZoom) { }

        /// <summary>Takes the widget off its container and releases its references.</summary>
        protected internal virtual void OnExecuteDeleteCommand(object parameter)
        {
            CurrentEditingWidgets.Remove(this);
            Container?.RemoveWidget(this);
            DestroyReference();
        }

        /// <summary>Writes what the widget's constructor needs; the base widget needs nothing.</summary>
        public virtual void SerializeConstructorParameters(XmlNode constructorParametersNode) { }

        public virtual void SerializeProperties(XmlNode propertiesNode)
        {
            Xml_Helper.AddUpdateValue(propertiesNode, "UID", WidgetID);
            Xml_Helper.AddUpdateValue(propertiesNode, "X", Location.X);
            Xml_Helper.AddUpdateValue(propertiesNode, "Y", Location.Y);
            Xml_Helper.AddUpdateValue(propertiesNode, "Width", Width);
            Xml_Helper.AddUpdateValue(propertiesNode, "Height", Height);
            Xml_Helper.AddUpdateValue(propertiesNode, "Angle", Angle);
        }

        public virtual void DeserializeProperties(XmlNode propertiesNode)
        {
            WidgetID = Xml_Helper.GetValueGuid(propertiesNode, "UID") ?? WidgetID;
            Location = new Point(Xml_Helper.GetValueDouble(propertiesNode, "X") ?? Location.X,
                                 Xml_Helper.GetValueDouble(propertiesNode, "Y") ?? Location.Y);
            Width = Xml_Helper.GetValueDouble(propertiesNode, "Width") ?? Width;
            Height = Xml_Helper.GetValueDouble(propertiesNode, "Height") ?? Height;
            Angle = Xml_Helper.GetValueDouble(propertiesNode, "Angle") ?? Angle;
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this)
                GlobalAction.Raise(new FocusedWidgetChangedGlobalEvent(this));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void Set(ref bool field, bool value, [CallerMemberName] string propertyName = null)
        {
            if (field == value)
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }
    }
}
