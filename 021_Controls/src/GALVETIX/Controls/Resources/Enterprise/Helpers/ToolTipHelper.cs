/*
 * Shows a TextBlock's own text as its tooltip while that text does not fit, for blocks that opt in
 * through ShowToolTip. Text changes (via WatchedText) and the class-wide size and text-input
 * handlers all lead to UpdateToolTip. When the text overflows, UpdateToolTip saves the block's
 * existing tooltip or tooltip binding in toolTips and binds ToolTip to Text; otherwise it puts any
 * saved tooltip back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace GALVETIX.Controls.Resources.Enterprise.Helpers
{
    public static class ToolTipHelper
    {
        public static readonly DependencyProperty ShowToolTipProperty = DependencyProperty.RegisterAttached(
            "ShowToolTip", typeof(bool), typeof(ToolTipHelper), new PropertyMetadata(false, OnShowToolTipChanged));

        // Bound to the block's own Text, so a text change reaches UpdateToolTip without a
        // static subscription that would keep the block alive.
        private static readonly DependencyProperty WatchedTextProperty = DependencyProperty.RegisterAttached(
            "WatchedText", typeof(string), typeof(ToolTipHelper), new PropertyMetadata(null, (d, e) => UpdateToolTip(d as TextBlock)));

        /// <summary>
        /// Turning ShowToolTip on installs the binding, which moves WatchedText off its null
        /// default and so runs UpdateToolTip at once. Turning it off clears the binding,
        /// WatchedText drops back to null, and the same callback then finds ShowToolTip off and
        /// restores the saved tooltip.
        /// </summary>
        private static void OnShowToolTipChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBlock t = d as TextBlock;
            if (t == null)
                return;
            if ((bool)e.NewValue)
                BindingOperations.SetBinding(t, WatchedTextProperty, new Binding("Text") { Source = t, Mode = BindingMode.OneWay });
            else
                BindingOperations.ClearBinding(t, WatchedTextProperty);
        }

        /// <summary>
        /// Keyed by the block's hash code. An entry is added on the first trimmed update and
        /// removed again on the next untrimmed one.
        /// </summary>
        private static Dictionary<int, object> toolTips = new Dictionary<int, object>();

        [System.Windows.AttachedPropertyBrowsableForType(typeof(System.Windows.Controls.TextBlock))]
        public static bool GetShowToolTip(DependencyObject d)
        {
            return (bool)d.GetValue(ShowToolTipProperty);
        }

        public static void SetShowToolTip(DependencyObject d, bool value)
        {
            d.SetValue(ShowToolTipProperty, value);
        }

        /// <summary>
        /// With handledEventsToo set to true, these handlers run even after another handler marks
        /// the event handled. They fire for all TextBlocks, not just those that opted in.
        /// </summary>
        static ToolTipHelper()
        {
            EventManager.RegisterClassHandler(typeof(TextBlock), TextBlock.SizeChangedEvent, new System.Windows.SizeChangedEventHandler(t_SizeChanged), true);

            EventManager.RegisterClassHandler(
                typeof(TextBlock),
                TextBlock.TextInputEvent,
                new RoutedEventHandler(OnTextChanged),
                true);
        }

        private static void OnTextChanged(object d, EventArgs e)
        {
            UpdateToolTip(d as TextBlock);
        }

        private static void t_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            TextBlock t = sender as TextBlock;

            UpdateToolTip(t);
        }


        private static void UpdateToolTip(TextBlock t)
        {
            if (t == null)
                return;

            // Measuring happens first for any block that reaches here. A block without ShowToolTip
            // falls through to RestoreToolTip, which does nothing unless that block has a saved
            // entry.
            if (CalculateIsTextTrimmed(t) && GetShowToolTip(t))
            {
                SaveToolTip(t);
                Binding tooltipBinding = new Binding("Text")
                {
                    Source = t,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    Mode = BindingMode.OneWay
                };
                BindingOperations.SetBinding(t, TextBlock.ToolTipProperty, tooltipBinding);
            }
            else
            {
                RestoreToolTip(t);
            }
        }

        private static bool CalculateIsTextTrimmed(TextBlock textBlock)
        {
            Typeface typeface = new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch);
            FormattedText formattedText = new FormattedText(textBlock.Text, textBlock.Dispatcher.Thread.CurrentCulture, textBlock.FlowDirection, typeface, textBlock.FontSize, textBlock.Foreground);

            // With NoWrap, the text overflows when its one-line width exceeds the block's width.
            // Rounding to 5 decimals ignores tiny layout differences: 120.000004 against 120
            // rounds equal, so it is not trimmed.
            if (textBlock.TextWrapping == TextWrapping.NoWrap)
                return (Math.Round(formattedText.Width, 5) > Math.Round(textBlock.ActualWidth, 5));
            else
            {
                // Capping the width makes lines break as they do in layout, so overflow shows up
                // as extra height. For example, three 16-unit lines give 48 against an
                // ActualHeight of 32, so the text is trimmed.
                formattedText.MaxTextWidth = textBlock.ActualWidth;
                return (Math.Round(formattedText.Height, 5) > Math.Round(textBlock.ActualHeight, 5));
            }
        }

        private static void SaveToolTip(TextBlock t)
        {
            // Only the first save is kept, so repeated trimmed updates don't overwrite the
            // original with the Text binding UpdateToolTip set.
            if (!toolTips.ContainsKey(t.GetHashCode()))
                toolTips[t.GetHashCode()] = GetToolTipValue(t);
        }
        private static object GetToolTipValue(TextBlock t)
        {
            // A binding is preferred over the current value so that restoring re-creates the
            // binding instead of freezing its last result.
            object tooltip = BindingOperations.GetBindingBase(t, TextBlock.ToolTipProperty);
            if (tooltip != null)
                return tooltip;
            return t.ToolTip;
        }

        private static void RestoreToolTip(TextBlock t)
        {
            object tooltip;
            if (toolTips.TryGetValue(t.GetHashCode(), out tooltip))
            {
                SetToolTip(t, tooltip);
                toolTips.Remove(t.GetHashCode());
            }
        }

        private static bool IsToolTipCorrect(TextBlock t, object toolTip)
        {
            if (toolTip is BindingBase)
            {
                BindingBase newTooltip = BindingOperations.GetBindingBase(t, TextBlock.ToolTipProperty);
                return object.Equals(newTooltip, toolTip);
            }
            else
            {
                return object.Equals(t.ToolTip, toolTip);
            }
        }

        private static void SetToolTip(TextBlock t, object toolTip)
        {
            if (toolTip is BindingBase)
                t.SetBinding(TextBlock.ToolTipProperty, toolTip as BindingBase);
            else
            {
                // Clears the Text binding set by UpdateToolTip before assigning the saved plain
                // value, which may be null.
                BindingOperations.ClearBinding(t, TextBlock.ToolTipProperty);
                t.ToolTip = toolTip;
            }
        }
    }
}
