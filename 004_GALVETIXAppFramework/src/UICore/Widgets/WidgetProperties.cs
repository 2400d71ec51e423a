/*
 * Tracks which widget has focus and exposes it through the read-only FocusedWidget property. The
 * static constructor applies an embedded default style and subscribes the type to
 * focused-widget-changed global events. Each event reaches OnFocusedWidgetChanged, which filters
 * it by FocusedWidgetListenMode before storing the widget.
 */
using System;
using System.Windows;
using GALVETIX.AppFramework.UICore.Communication;
using GALVETIX.AppFramework.UICore.Data;
using GALVETIX.AppFramework.UICore.Helpers;
using GALVETIX.Common.WPF.Helpers;

namespace GALVETIX.AppFramework.UICore.Widgets
{
    [UseDefaultWidgetRule]
    public sealed class WidgetProperties : Widget
    {
        /// <summary>
        /// Defaults to DESKTOP, so a new instance follows focus changes only on its own desktop.
        /// </summary>
        public static readonly DependencyProperty FocusedWidgetListenModeProperty =
            DependencyProperty.Register("FocusedWidgetListenMode", typeof(GlobalActionListenMode), typeof(WidgetProperties), new PropertyMetadata(GlobalActionListenMode.DESKTOP));

        /// <summary>
        /// Kept private so only this class can write FocusedWidget, while outside code reads it
        /// through FocusedWidgetProperty.
        /// </summary>
        private static readonly DependencyPropertyKey FocusedWidgetPropertyKey =
            DependencyProperty.RegisterReadOnly("FocusedWidget", typeof(Widget), typeof(WidgetProperties), new PropertyMetadata(null));

        public static readonly DependencyProperty FocusedWidgetProperty = FocusedWidgetPropertyKey.DependencyProperty;

        public GlobalActionListenMode FocusedWidgetListenMode
        {
            get { return (GlobalActionListenMode)GetValue(FocusedWidgetListenModeProperty); }
            set { SetValue(FocusedWidgetListenModeProperty, value); }
        }

        public Widget FocusedWidget
        {
            get { return (Widget)GetValue(FocusedWidgetProperty); }
            private set { SetValue(FocusedWidgetPropertyKey, value); }
        }

        static WidgetProperties()
        {
            Type type = typeof(WidgetProperties);
            if (VisualHelper.TryLoadFromResource(type.Assembly, @"Themes/WidgetPropertiesStyle.xaml", type, out object style))
                StyleProperty.OverrideMetadata(type, new FrameworkPropertyMetadata(style));

            // Registered once for the type; the lambda passes each event to the given instance's
            // private handler.
            GlobalAction.RegisterGlobalActionListener<WidgetProperties, FocusedWidgetChangedGlobalEvent>((wgt, ga) => wgt.OnFocusedWidgetChanged(ga));
        }


        private void OnFocusedWidgetChanged(FocusedWidgetChangedGlobalEvent fw)
        {
            // Skips its own focus events, so it never shows itself as the focused widget.
            if (fw.Widget == this) return;

            switch (FocusedWidgetListenMode)
            {
                case GlobalActionListenMode.GLOBAL:
                    FocusedWidget = fw.Widget;
                    break;
                case GlobalActionListenMode.DESKTOP:
                    // An event from another desktop leaves FocusedWidget unchanged.
                    if (fw.DesktopID == DesktopID)
                        FocusedWidget = fw.Widget;
                    break;
                case GlobalActionListenMode.CONTAINER:
                    if (fw.Widget.Container == this.Container)
                        FocusedWidget = fw.Widget;
                    break;
                default:
                    // A listen mode other than the three handled values throws.
                    throw new NotImplementedException();
            }
        }

        public WidgetProperties()
        {
        }
    }
}
