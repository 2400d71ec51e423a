/*
 * Presents a boolean choice as a list of two strings, TrueValue and FalseValue, held in
 * CheckVariable, alongside a separate bool SelectedVariable. The constructor fills the list once,
 * and whenever either string changes its callback clears the list and rebuilds it, so the list
 * keeps exactly two entries.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using GALVETIX.Common.WPF.Framework.Commands;

namespace GALVETIX.Controls.CustomControls
{
    public class DropDownCheckBox : Control
    {
        public static DependencyProperty SelectedVariableProperty = DependencyProperty.Register("SelectedVariable", typeof(bool), typeof(DropDownCheckBox));
        public static DependencyProperty TrueValueProperty = DependencyProperty.Register("TrueValue", typeof(string), typeof(DropDownCheckBox),
               new PropertyMetadata("yes", new PropertyChangedCallback(TrueValueChanged)));
        public static DependencyProperty FalseValueProperty = DependencyProperty.Register("FalseValue", typeof(string), typeof(DropDownCheckBox),
             new PropertyMetadata("no", new PropertyChangedCallback(FalseValueChanged)));
        public static DependencyProperty CheckVariableProperty = DependencyProperty.Register("CheckVariable", typeof(ObservableCollection<string>), typeof(DropDownCheckBox), new PropertyMetadata(null));

        public DropDownCheckBox()
        {
            // Each instance gets its own collection here rather than a shared metadata default. No
            // local values are set yet, so this reads the defaults and the list is ["no", "yes"].
            CheckVariable = new ObservableCollection<string>(new List<string>() { FalseValue, TrueValue });
        }

        public bool SelectedVariable
        {
            get { return (bool)GetValue(SelectedVariableProperty); }
            set { SetValue(SelectedVariableProperty, value); }
        }

        /// <summary>
        /// Refills the existing collection in place rather than replacing it, so anything holding
        /// that same collection object sees the change. The rebuild puts TrueValue first: setting
        /// TrueValue to "on" gives ["on", "no"], unlike the constructor's false-then-true order.
        /// </summary>
        private static void TrueValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DropDownCheckBox obj = d as DropDownCheckBox;
            if (obj == null) return;
            obj.CheckVariable.Clear();
            obj.CheckVariable.Add(obj.TrueValue);
            obj.CheckVariable.Add(obj.FalseValue);
        }
        public string TrueValue
        {
            get { return (string)GetValue(TrueValueProperty); }
            set { SetValue(TrueValueProperty, value); }
        }

        /// <summary>
        /// Same in-place rebuild as TrueValueChanged, TrueValue first then FalseValue, run after
        /// the new FalseValue is stored.
        /// </summary>
        private static void FalseValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DropDownCheckBox obj = d as DropDownCheckBox;
            obj.CheckVariable.Clear();
            obj.CheckVariable.Add(obj.TrueValue);
            obj.CheckVariable.Add(obj.FalseValue);
        }

        public string FalseValue
        {
            get { return (string)GetValue(FalseValueProperty); }
            set
            {
                SetValue(FalseValueProperty, value);
            }
        }
        public ObservableCollection<string> CheckVariable
        {
            get { return (ObservableCollection<string>)GetValue(CheckVariableProperty); }
            set { SetValue(CheckVariableProperty, value); }
        }
    }

}
