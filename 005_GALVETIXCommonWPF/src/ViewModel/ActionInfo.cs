/*
 * Describes one command entry for the UI: its caption, normal and disabled icons, enabled state
 * and nested child entries. Setters raise PropertyChanged so bound views refresh. The caption is
 * either fixed at construction or produced by a supplied function. In the second case, calling
 * Localize after a language change reruns the function and pushes the new text to bindings.
 */
using GALVETIX.Common.Interfaces;
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace GALVETIX.Common.WPF.ViewModel
{
    public class ActionInfo : INotifyPropertyChanged, ISupportLocalize
    {
        private readonly ICommand m_cmd;
        /// <summary>
        /// The collection is created once and the property has no setter, so bindings to it stay
        /// valid. Callers add sub-entries to build nested menus.
        /// </summary>
        public ObservableCollection<ActionInfo> Children { get; } = 
            new ObservableCollection<ActionInfo>();
        private string m_caption = string.Empty;
        private object m_icon;
        private object m_disabledIcon;
        private object m_target;
        private bool m_isEnabled = true;
        /// <summary>
        /// Set only by the function-based constructor; when it is null, Localize returns the stored
        /// caption unchanged.
        /// </summary>
        private Func<string> getCaptionFunction;
        private bool m_showOnlyIcon;

        /// <summary>
        /// When disabledIcon is null the normal icon is reused, so right after construction
        /// DisabledIcon is null only if icon is.
        /// </summary>
        public ActionInfo(ICommand cmd, string caption, int id, 
            object icon, object disabledIcon = null, 
            object target = null)
        {
            Id = id;
            m_cmd = cmd;
            Caption = caption;
            m_icon = icon;
            if (disabledIcon == null)
            {
                m_disabledIcon = m_icon;
            }
            else
            {
                m_disabledIcon = disabledIcon;
            }
            m_target = target;
        }
        
        /// <summary>
        /// Caption is computed once here through Localize; if captionF is null, Caption stays the
        /// empty string.
        /// </summary>
        public ActionInfo(ICommand cmd, Func<string> captionF, int id,
            object icon, object disabledIcon = null,
            object target = null)
        {
            Id = id;
            m_cmd = cmd;
            m_icon = icon;
            if (disabledIcon == null)
            {
                m_disabledIcon = m_icon;
            }
            else
            {
                m_disabledIcon = disabledIcon;
            }
            m_target = target;

            getCaptionFunction = captionF;
            Localize();
        }

        public int Id { get; set; }

        public string Caption
        {
            get { return m_caption; }
            set 
            {
                m_caption = value;
                OnPropertyChanged("Caption");
            }
        }

        public ICommand Cmd
        {
            get
            {
                return m_cmd;
            }
        }

        public object Icon
        {
            get
            {
                return m_icon;
            }
            set
            {
                m_icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public object DisabledIcon
        {
            get
            {
                return m_disabledIcon;
            }
            set
            {
                m_disabledIcon = value;
                OnPropertyChanged("DisabledIcon");
            }
        }

        /// <summary>
        /// This setter raises no PropertyChanged, so bindings on Target do not see later changes.
        /// </summary>
        public object Target
        {
            get
            {
                return m_target;
            }
            set
            {
                m_target = value;
            }
        }

        public bool IsEnabled
        {
            get { return m_isEnabled; }
            set
            {
                // The equality check means assigning the current value raises no event, whereas
                // Caption and Icon raise one on every assignment.
                if (value != m_isEnabled)
                {
                    m_isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        public DependencyObject AssociatedUIObject { get; set; }

        public bool ShowOnlyIcon
        {
            get
            {
                return m_showOnlyIcon;
            }
            set
            {
                if (value != m_showOnlyIcon)
                {
                    m_showOnlyIcon = value;
                    OnPropertyChanged("ShowOnlyIcon");
                }
            }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters pass explicit names, so CallerMemberName only supplies the name when a caller
        /// omits the argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// For an entry built with a fixed caption such as "Open", this returns "Open" and raises
        /// nothing. With a function, Caption is reassigned, raising PropertyChanged each time.
        /// </summary>
        public string Localize()
        {
            if (getCaptionFunction != null)
            {
                Caption = getCaptionFunction();
            }
            return Caption;
        }
    }
}
