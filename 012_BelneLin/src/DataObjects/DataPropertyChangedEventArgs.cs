using System;

namespace BelneLin.DataObjects
{
    /// <summary>
    /// Raised by IDataObjectProperty.ValueChanged: the property and its value before and after.
    /// </summary>
    public class DataPropertyChangedEventArgs : EventArgs
    {
        public DataPropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string PropertyName { get; }
        public object OldValue { get; }
        public object NewValue { get; }
    }
}
