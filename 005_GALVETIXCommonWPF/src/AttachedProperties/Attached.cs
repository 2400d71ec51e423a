/*
 * Registers WPF attached properties on a static class. Most of them only store a value (geometry,
 * flag, content, action list, font family, icon templates) for code that reads it through the
 * getters and setters. IsFocused, DoNotCloseContextMenu and IsVisibleOnlyInDebug act through
 * change callbacks. IsFocused queues a focus request and then resets itself. DoNotCloseContextMenu
 * hooks a menu's Closed event to reopen it, and IsVisibleOnlyInDebug collapses the element. The
 * only shared mutable state is a static counter of menu closes.
 */
using GALVETIX.Common.WPF.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Threading.Tasks;

namespace GALVETIX.Common.WPF.AttachedProperties
{
    public static class Attached
    {
        #region Геометрия

        /// <summary>
        /// Registered with null metadata, so the default is null and nothing runs when it changes;
        /// the value is only stored for readers of GetGeometry.
        /// </summary>
        public static readonly DependencyProperty GeometryProperty =
            DependencyProperty.RegisterAttached(
                "Geometry",
                typeof(Geometry),
                typeof(Attached),
                null);

        public static Geometry GetGeometry(DependencyObject obj)
        {
            return (Geometry)obj.GetValue(GeometryProperty);
        }

        public static void SetGeometry(DependencyObject obj, Geometry value)
        {
            obj.SetValue(GeometryProperty, value);
        }

        #endregion

        #region Bool данное

        /// <summary>
        /// Defaults to false and has no callback, so it only holds the flag.
        /// </summary>
        public static readonly DependencyProperty BooleanValueProperty =
            DependencyProperty.RegisterAttached("BooleanValue", typeof(Boolean), typeof(Attached), new PropertyMetadata(false));

        public static Boolean GetBooleanValue(DependencyObject obj)
        {
            return (Boolean)obj.GetValue(BooleanValueProperty);
        }

        public static void SetBooleanValue(DependencyObject obj, Boolean value)
        {
            obj.SetValue(BooleanValueProperty, value);
        }

        #endregion

        #region Произвольный контент

        /// <summary>
        /// Typed as object, so any value can be attached; the default is null.
        /// </summary>
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.RegisterAttached("Content", typeof(object), typeof(Attached), null);

        public static object GetContent(DependencyObject obj)
        {
            return obj.GetValue(ContentProperty);
        }

        public static void SetContent(DependencyObject obj, object value)
        {
            obj.SetValue(ContentProperty, value);
        }

        #endregion

        #region Элементы меню
        
        /// <summary>
        /// The empty metadata gives a null default: no collection is created per element, so
        /// GetActionList returns null until a collection is set.
        /// </summary>
        public static readonly DependencyProperty ActionListProperty =
            DependencyProperty.RegisterAttached("ActionList", typeof(ObservableCollection<ActionInfo>), typeof(Attached), new PropertyMetadata());

        public static ObservableCollection<ActionInfo> GetActionList(DependencyObject obj)
        {
            return (ObservableCollection<ActionInfo>)obj.GetValue(ActionListProperty);
        }

        public static void SetActionList(DependencyObject obj, ObservableCollection<ActionInfo> value)
        {
            obj.SetValue(ActionListProperty, value);
        }

        #endregion

        #region Шрифт

        public static readonly DependencyProperty TextFontFamilyProperty =
            DependencyProperty.RegisterAttached(
                "TextFontFamily",
                typeof(FontFamily),
                typeof(Attached),
                null);

        public static FontFamily GetTextFontFamily(DependencyObject obj)
        {
            return (FontFamily)obj.GetValue(TextFontFamilyProperty);
        }

        public static void SetTextFontFamily(DependencyObject obj, FontFamily value)
        {
            obj.SetValue(TextFontFamilyProperty, value);
        }

        #endregion

        #region Новый способ установки фокуса

        // Using a DependencyProperty as the backing store for IsFocused.
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached(
                "IsFocused",
                typeof(bool),
                typeof(Attached),
                new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));

        public static bool GetIsFocused(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }

        /// <summary>
        /// Runs on each change of IsFocused, but only a change to true acts. The handler turns the
        /// value back to false itself, which raises a second change that falls through the check
        /// below.
        /// </summary>
        static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement uie = (UIElement)d;
            if (uie == null)
                return;
            if ((bool)e.NewValue)
            {
                // Focus is queued on the element's dispatcher at Normal priority rather than
                // called directly, so it runs after the current change notification has finished.
                uie.Dispatcher?.BeginInvoke(
                    DispatcherPriority.Normal,
                    new Action(() => { uie.Focus(); }));
                
                // Resetting to false lets the next assignment of true count as a change and focus
                // again; SetCurrentValue changes the value without replacing a binding set on the
                // property.
                uie.SetCurrentValue(IsFocusedProperty, false);
            }
        }

        #endregion

        #region Не закрывать контекстное меню после клика по его пункту

        public static readonly DependencyProperty DoNotCloseContextMenuProperty =
            DependencyProperty.RegisterAttached(
                "DoNotCloseContextMenu",
                typeof(bool),
                typeof(Attached),
                new UIPropertyMetadata(false, OnDoNotCloseContextMenuChanged));

        /// <summary>
        /// Static, so it counts Closed events across every ContextMenu that has the property set;
        /// its parity decides whether a close is undone.
        /// </summary>
        private static int m_cOnClosedCounter = 0;

        public static bool GetDoNotCloseContextMenu(ContextMenu obj)
        {
            return (bool)obj.GetValue(DoNotCloseContextMenuProperty);
        }

        public static void SetDoNotCloseContextMenu(ContextMenu obj, bool value)
        {
            obj.SetValue(DoNotCloseContextMenuProperty, value);
        }

        /// <summary>
        /// The cast throws if the property is set on anything other than a ContextMenu.
        /// </summary>
        static void OnDoNotCloseContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var menu = (ContextMenu)d;
            if ((bool)e.NewValue)
            {
                // Removing before adding means the handler is never attached twice to the same
                // menu.
                menu.Closed -= MenuOnClosed;
                menu.Closed += MenuOnClosed;
            }
            else
            {
                menu.Closed -= MenuOnClosed;
            }
        }

        private static void MenuOnClosed(object sender, RoutedEventArgs e)
        {
            // Reopens only on even counts: at 0 the first close is undone, the next close (count
            // 1) is let through, the third (count 2) is undone again, and so on.
            if (m_cOnClosedCounter % 2 == 0)
            {
                var menu = (ContextMenu)sender;
                // The reopen goes through a pool thread that blocks on Dispatcher.Invoke, so
                // IsOpen is set on the UI thread only after this Closed handler has returned.
                Task.Run(() =>
                {
                    menu.Dispatcher.Invoke(() => { menu.IsOpen = true; });
                });
            }
            m_cOnClosedCounter++;
        }

        #endregion

        #region EnabledIcon

        public static readonly DependencyProperty EnabledIconProperty =
            DependencyProperty.RegisterAttached(
                "EnabledIcon",
                typeof(DataTemplate),
                typeof(Attached), new PropertyMetadata()
            );

        /// <summary>
        /// The getter and setter take Control, so through them the icon can only be set on
        /// controls; the default template is null.
        /// </summary>
        public static DataTemplate GetEnabledIcon(Control obj)
        {
            return (DataTemplate)obj.GetValue(EnabledIconProperty);
        }

        public static void SetEnabledIcon(Control obj, DataTemplate value)
        {
            obj.SetValue(EnabledIconProperty, value);
        }

        #endregion

        #region DisabledIcon

        public static readonly DependencyProperty DisabledIconProperty =
            DependencyProperty.RegisterAttached(
                "DisabledIcon",
                typeof(DataTemplate),
                typeof(Attached), new PropertyMetadata()
            );

        public static DataTemplate GetDisabledIcon(Control obj)
        {
            return (DataTemplate)obj.GetValue(DisabledIconProperty);
        }

        public static void SetDisabledIcon(Control obj, DataTemplate value)
        {
            obj.SetValue(DisabledIconProperty, value);
        }

        #endregion

        #region Видимость

        public static readonly DependencyProperty IsVisibleOnlyInDebugProperty = DependencyProperty.RegisterAttached(
            "IsVisibleOnlyInDebug", typeof(bool?), typeof(Attached), new PropertyMetadata(null, IsVisibleOnlyInDebugChangedCallback));

        /// <summary>
        /// Any change of the value, whether to true, false or back to null, collapses a
        /// FrameworkElement, and other objects are ignored. The default null never fires the
        /// callback, so elements without the property keep their visibility.
        /// </summary>
        static void IsVisibleOnlyInDebugChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement element))
                return;
            element.Visibility = Visibility.Collapsed;
        }

        public static void SetIsVisibleOnlyInDebug(DependencyObject element, bool? value)
        {
            element.SetValue(IsVisibleOnlyInDebugProperty, value);
        }

        public static bool? GetIsVisibleOnlyInDebug(DependencyObject element)
        {
            return (bool?)element.GetValue(IsVisibleOnlyInDebugProperty);
        }

        #endregion
    }
}
