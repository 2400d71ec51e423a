/*
 * A TextBox for filter input that carries watermark text and a watermark brush as dependency
 * properties, with no logic acting on them in this class. It also exposes a ClearFilter command
 * that empties the box.
 */
using GALVETIX.Common.WPF.Framework.Commands;
using GALVETIX.AppFramework.UICore.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;

namespace GALVETIX.Controls.CustomControls
{
    public sealed class FilterTextBox : TextBox
    {
        public static DependencyProperty WatermarkTextProperty = DependencyProperty.Register("WatermarkText", typeof(string), typeof(FilterTextBox));

        public string WatermarkText
        {
            get { return (string)GetValue(WatermarkTextProperty); }
            set { SetValue(WatermarkTextProperty, value); }
        }

        public static DependencyProperty WatermarkForegroundProperty = DependencyProperty.Register("WatermarkForeground", typeof(Brush), typeof(FilterTextBox));

        public Brush WatermarkForeground
        {
            get { return (Brush)GetValue(WatermarkForegroundProperty); }
            set { SetValue(WatermarkForegroundProperty, value); }
        }


        public ICommand ClearFilter { get; set; }

        public FilterTextBox()
        {
            // The command ignores its parameter and only resets Text, so the usual text-change
            // notifications fire as if the user had deleted the text.
            ClearFilter = new DelegateCommand(obj =>
            {
                this.Text = String.Empty;
            });
        }
    }
}
