/*
 * A control that holds a data object and a tooltip template selector, both typed as object. Each
 * setter raises PropertyChanged with the property's name, so bindings pick up new values.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace GALVETIX.Controls.ToolTipProvider
{
    public class PopupContentControl : Control, INotifyPropertyChanged
    {
        private object m_DataObject;
        public object DataObject
        {
            get { return m_DataObject; }
            set { m_DataObject = value; OnPropertyChanged("DataObject"); }
        }

        private object m_TooltipTemplateSelector;
        public object TooltipTemplateSelector
        {
            get { return m_TooltipTemplateSelector; }
            set { m_TooltipTemplateSelector = value; OnPropertyChanged("TooltipTemplateSelector"); }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Internal, so other code in the assembly can raise notifications. It does nothing when
        /// there are no subscribers.
        /// </summary>
        internal void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
