using CylaVan.Objects.Commands.Voice;
using BelneLin.Objects;
using System;

namespace CylaVan.Objects.Event_args
{
    /// <summary>
    /// Event data for an incoming call alert; Action, ActionClientId, Description and Auto are
    /// filled in as the alert is handled.
    /// </summary>
    public class CallAlertEventArgs : EventArgs
    {
        public enum AlertTypes
        {
            Unknown,
            /// <summary>
            /// по этому типу, поступление и отказ устанавливаются/сбрасываются выводом видео на ТК Контакта или его терминалов в обоих направлениях
            /// </summary>
            CallAlert,
            /// <summary>
            /// по этому типу, поступление и отказ устанавливаются/сбрасываются выводом видео на ТК Контакта или его терминалов только 
            /// на ЦВ, других ТК Контакта и его терминалов только в одном направлении
            /// </summary>
            CallRequest,
            /// <summary>
            /// Это уже по факту
            /// </summary>
            MissedCall
        }

        private ContactInfo m_target;
        private AlertTypes m_alertType;
        /// <summary>
        /// Starts as Canceled, so an alert that nobody acts on reports Canceled.
        /// </summary>
        private CallAlertProcessAction m_action = CallAlertProcessAction.Canceled;
        private int m_actionClientId;
        private string m_description = string.Empty;
        private Boolean m_auto;

        public CallAlertEventArgs(ContactInfo target, AlertTypes alertType)
        {
            m_target = target;
            m_alertType = alertType;
        }

        public ContactInfo Target => m_target;

        public AlertTypes AlertType => m_alertType;

        public CallAlertProcessAction Action
        {
            get { return m_action; }
            set { m_action = value; }
        }

        public int ActionClientId
        {
            get { return m_actionClientId; }
            set { m_actionClientId = value; }
        }

        public String Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public bool Auto
        {
            get { return m_auto; }
            set { m_auto = value; }
        }
    }
}
