/*
 * Holds the user's notification view settings: a grouping choice, one checkable wrapper per shown
 * type, and optional extra predicates per type. Running UpdateFilterByTypeCommand folds the
 * checked wrappers into the CheckedBoxes flag mask and republishes Filter, a predicate that
 * NotificationsControl can apply to its view. The predicate reads the current state each time it
 * runs. The grouping choice and the check states round-trip through SerializeXml and
 * DeserializeXml, and loading reruns the command so the filter matches the restored checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Xml;
using GALVETIX.Common.WPF.Framework.Commands;
using GALVETIX.Common.Interfaces;
using GALVETIX.Common.Helpers; using GALVETIX.Controls.Notifications;

namespace GALVETIX.Controls.CustomControls.Notifications
{
    public class NotificationsFilter : INotifyPropertyChanged, ISerializeXml
    {
        public const string GROUP_BY_TYPE = "type";
        public const string GROUP_BY_PROVIDER = "provider";
        private string m_selectedGroupingWay;
        private Dictionary<NotificationType, List<Predicate<Notification>>> m_additionalFiltersDic;
        private NotificationType m_checkedBoxes = NotificationType.All;

        /// <summary>
        /// The dictionary is created before the command runs. The command runs last, so
        /// CheckedBoxes and Filter reflect the three wrappers, which all start checked, instead of
        /// staying at All and null.
        /// </summary>
        public NotificationsFilter()
        {
            GroupingWays = new List<string>();
            GroupingWays.Add("ungrouped");
            GroupingWays.Add(GROUP_BY_TYPE);

            SelectedGroupingWay = GROUP_BY_TYPE;
            
            NotificationTypes = new List<NotificationTypeWrapper>();
            NotificationTypes.Add(new NotificationTypeWrapper(NotificationType.Alarm));
            NotificationTypes.Add(new NotificationTypeWrapper(NotificationType.Warning));
            NotificationTypes.Add(new NotificationTypeWrapper(NotificationType.Rtt));

            UpdateFilterByTypeCommand = new DelegateCommand(OnUpdateFilterByType);
            m_additionalFiltersDic = new Dictionary<NotificationType, List<Predicate<Notification>>>();
            UpdateFilterByTypeCommand.Execute(null);
        }

        public ICommand UpdateFilterByTypeCommand { get; }

        public List<string> GroupingWays { get; }

        public string SelectedGroupingWay
        {
            get { return m_selectedGroupingWay; }
            set
            {
                if (Equals(m_selectedGroupingWay, value))
                {
                    return;
                }

                m_selectedGroupingWay = value;
                OnPropertyChanged("SelectedGroupingWay");
            }
        }

        /// <summary>
        /// Always set to the same InternalFilter method. Reassigning it together with
        /// PropertyChanged tells listeners to reapply it after checks or extra filters change.
        /// </summary>
        public Predicate<object> Filter { get; private set; }

        public List<NotificationTypeWrapper> NotificationTypes { get; }

        /// <summary>
        /// Raised separately in OnUpdateFilterByType, because the CheckedBoxes setter announces
        /// only CheckedBoxes.
        /// </summary>
        public string CheckedBoxesString => CheckedBoxes.ToString();

        public NotificationType CheckedBoxes
        {
            get { return m_checkedBoxes; }
            set
            {
                if (m_checkedBoxes == value) 
                    return;
                
                m_checkedBoxes = value;
                OnPropertyChanged("CheckedBoxes");
            }
        }

        /// <summary>
        /// Replaces any earlier list for that type rather than merging with it. The list must not
        /// be null while notifications of that type are being filtered, because InternalFilter
        /// passes it to AddRange.
        /// </summary>
        public void SetAdditionalFilters(NotificationType notificationType, List<Predicate<Notification>> additionalFilters)
        {
            if (m_additionalFiltersDic.ContainsKey(notificationType))
            {
                m_additionalFiltersDic[notificationType] = additionalFilters;
            }
            else
            {
                m_additionalFiltersDic.Add(notificationType, additionalFilters);
            }

            UpdateFilter();
        }

        /// <summary>
        /// Builds a flag mask from the checked wrappers. With Alarm and Rtt checked and Warning
        /// not, CheckedBoxes becomes Alarm | Rtt; with none checked it stays Empty.
        /// </summary>
        private void OnUpdateFilterByType(object o)
        {
            NotificationType checkedBoxes = NotificationType.Empty;

            if(NotificationTypes.Count > 0)
            {
                foreach (NotificationTypeWrapper item in NotificationTypes)
                {
                    if (item.IsChecked)
                    {
                        checkedBoxes |= item.NotificationType;
                    }
                }
            }

            CheckedBoxes = checkedBoxes;
            OnPropertyChanged("CheckedBoxesString");
            UpdateFilter();
        }

        /// <summary>
        /// Rejects objects that are not notifications and any type without a checked wrapper,
        /// including types such as Info that have no wrapper at all. A type with no extra-filter
        /// entry passes. Otherwise every predicate must hold, and an empty list passes. Example: a
        /// Warning notification with predicates p1 and p2 passes only if both return true.
        /// </summary>
        private bool InternalFilter(object o)
        {
            var notification = o as Notification;
            if (notification == null)
                return false;

            var notificationType = NotificationTypes.FirstOrDefault(x => x.NotificationType == notification.Type);
            if (notificationType == null || !notificationType.IsChecked)
            {
                return false;
            }

            var predicates = new List<Predicate<Notification>>();
            
            if (!m_additionalFiltersDic.ContainsKey(notification.Type))
                return true;
            
            predicates.AddRange(m_additionalFiltersDic[notification.Type]);

                
            return predicates.All(predicate => predicate(notification));
        }

        private void UpdateFilter()
        {
            Filter = InternalFilter;
            OnPropertyChanged("Filter");
        }

        #region --INotifyPropertyChanged--

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion --INotifyPropertyChanged--

        #region --ISerializeXml--

        /// <summary>
        /// Builds a new document whose root is named by title. It holds the grouping choice and a
        /// NotificationTypes node with one child per wrapper, named after the wrapper's enum value
        /// and holding IsChecked. Extra predicates are not written.
        /// </summary>
        public string SerializeXml(string title)
        {
            var xmlDocument = new XmlDocument();
            var xmlFilter = xmlDocument.CreateElement(title);
            xmlDocument.AppendChild(xmlFilter);

            Xml_Helper.AddValue(xmlFilter, "SelectedGroupingWay", SelectedGroupingWay);

            var notificationTypes = Xml_Helper.FindOrAddNode(xmlFilter, "NotificationTypes");
            if (notificationTypes.HasChildNodes)
            {
                notificationTypes.RemoveAll();
            }

            foreach (var notificationType in NotificationTypes)
            {
                Xml_Helper.AddValue(notificationTypes, notificationType.NotificationType.ToString(), notificationType.IsChecked);
            }

            return Xml_Helper.SerializeXml(xmlDocument);
        }

        /// <summary>
        /// Treats the first child of the loaded document as the root, and passes GROUP_BY_TYPE as
        /// the fallback for the grouping choice.
        /// </summary>
        public void DeserializeXml(string source)
        {
            var node = Xml_Helper.LoadXmlDocum(source).FirstChild;

            SelectedGroupingWay = Xml_Helper.GetValueStr(node, "SelectedGroupingWay", GROUP_BY_TYPE);
            var notificationTypesNode = Xml_Helper.FindOrAddNode(node, "NotificationTypes");
            for (var i = 0; i < notificationTypesNode.ChildNodes.Count; i++)
            {

                var childNode = notificationTypesNode.ChildNodes[i];
                var nodeName = childNode.Name;
                // A null result skips the node, so a wrapper without a readable value keeps its
                // current check state. Names that match no wrapper change nothing.
                var notificationTypesValue = Xml_Helper.GetValueBool(childNode, nodeName);
                if (notificationTypesValue != null)
                {
                    var wrappedNotificationTypes = NotificationTypes.Where(notificationType => notificationType.NotificationType.ToString() == nodeName);
                    foreach (var notificationType in wrappedNotificationTypes)
                    {
                        notificationType.IsChecked = notificationTypesValue.Value;
                    }
                }
            }

            // Recomputes CheckedBoxes and republishes Filter from the restored checks, because
            // setting IsChecked alone does neither.
            UpdateFilterByTypeCommand.Execute(null);
        }

        #endregion --ISerializeXml--
    }
}
