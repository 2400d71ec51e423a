/*
 * Holds a caption and a description for binding, and raises PropertyChanged with the property's
 * name whenever either setter gets a different value; IsCaptionEmpty is worked out from the
 * caption on each read.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GALVETIX.Controls.CustomControls
{
    public class SimpleTextContent : INotifyPropertyChanged
    {
        private string m_messageDesctiption;
        private string m_messageCaption = string.Empty;

        public SimpleTextContent(string messageCaption, string messageDesctiption)
        {
            m_messageCaption = messageCaption;
            m_messageDesctiption = messageDesctiption;
            OnPropertyChanged(nameof(IsCaptionEmpty));
        }

        public string MessageCaption
        {
            get { return m_messageCaption; }
            set
            {
                // Equal values, compared ordinally, are ignored, so assigning the same text again
                // raises no event.
                if (value != m_messageCaption)
                {
                    m_messageCaption = value;
                    OnPropertyChanged(nameof(MessageCaption));
                }
            }
        }

        public string MessageDescription
        {
            get { return m_messageDesctiption; }
            set
            {
                if (value != m_messageDesctiption)
                {
                    m_messageDesctiption = value;
                    OnPropertyChanged(nameof(MessageDescription));
                }
            }
        }

        public bool IsCaptionEmpty
        {
            // Only "" and a single space count as empty; null or "  " (two spaces) give false.
            get { return m_messageCaption == string.Empty || m_messageCaption == " "; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name when no argument is passed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
