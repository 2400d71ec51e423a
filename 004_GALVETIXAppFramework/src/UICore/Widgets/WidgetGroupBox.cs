/*
 * Defines a widget container whose default style comes from an embedded theme resource, applied
 * once per type in the static constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GALVETIX.AppFramework.UICore.Helpers;
using GALVETIX.Common.WPF.Helpers;
using GALVETIX.AppFramework.UICore.Data;

namespace GALVETIX.AppFramework.UICore.Widgets
{
    [UseDefaultWidgetRule]
    public class WidgetGroupBox : WidgetContainer
    {
        static WidgetGroupBox()
        {
            Type type = typeof(WidgetGroupBox);
            // If the resource fails to load, the style metadata is left as it was.
            if (VisualHelper.TryLoadFromResource(type.Assembly, @"Themes/DefaultWidgetGroupBoxStyle.xaml", type, out object style))
                StyleProperty.OverrideMetadata(type, new FrameworkPropertyMetadata(style));
        }

        public WidgetGroupBox()
        {
        }
    }
}
