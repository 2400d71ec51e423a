/*
 * Holds one translatable row: a key, the source text and the editable target text, and checks the
 * target after every assignment. Setting TargetText first calls the TargetTextChanging callback
 * with the old and new text. It then stores the value, rechecks it against the source, calls
 * TargetTextChanged and raises change notifications. PossibleValues is a list of suggested
 * translations that the owner may share between several items. ShowPossibleValues is true only
 * while that list has entries and the target is still empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using GALVETIX.Common.WPF.Framework.Commands;
using GALVETIX.Controls.Properties;

namespace GALVETIX.Controls.LocalizationEditor
{
    public class EditorItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Both commands write through the TargetText setter, so validation and the callbacks run
        /// just as they do for typed input.
        /// </summary>
        public EditorItem()
        {
            CopyFromSourceCommand = new DelegateCommand(obj => TargetText = SourceText);
            SetPossibleValueCommand = new DelegateCommand(param => TargetText = (string)param);
            // This handler watches only the collection created with the item; a collection
            // assigned later through PossibleValues gets no such subscription.
            m_possibleValues.CollectionChanged += (sender, e) =>
            {
                OnPropertyChanged(nameof(ShowPossibleValues));
                OnPropertyChanged(nameof(PossibleValues));
            };
        }

        #region Binding
        public ICommand CopyFromSourceCommand { get; set; }
        public ICommand SetPossibleValueCommand { get; set; }
        /// <summary>
        /// Called with the item, the old text and the new text before the new text is stored, so
        /// the owner can still see the previous value.
        /// </summary>
        public Action<EditorItem, string, string> TargetTextChanging { get; set; }
        public Action TargetTextChanged { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        private string m_rowKey;
        public string RowKey
        {
            get { return m_rowKey; }
            set
            {
                if (m_rowKey != value)
                    m_rowKey = value;

                OnPropertyChanged("RowKey");
            }
        }

        private string m_rowKeyString;
        public string RowKeyString
        {
            get { return m_rowKeyString; }
            set
            {
                if (m_rowKeyString != value)
                    m_rowKeyString = value;

                OnPropertyChanged("RowKeyString");
            }
        }

        private string m_sourceText;
        public string SourceText
        {
            get { return m_sourceText; }
            set
            {
                if (m_sourceText != value)
                    m_sourceText = value;

                OnPropertyChanged("SourceText");
            }
        }

        private string m_targetText;
        public string TargetText
        {
            get { return m_targetText; }
            set
            {
                // This runs even when the value is unchanged, so every assignment reaches the
                // callback, the validation and the notifications.
                TargetTextChanging?.Invoke(this, m_targetText,value);
                if (m_targetText != value)
                    m_targetText = value;
                // The result is discarded here; the call only refreshes HaveWarning and
                // ItemException.
                IsLocalizationValid();
                TargetTextChanged?.Invoke();

                OnPropertyChanged("TargetText");
                // ShowPossibleValues depends on whether the target is empty, so it is re-announced
                // on every change to the target.
                OnPropertyChanged(nameof(ShowPossibleValues));
            }
        }

        private bool m_haveWarning;
        public bool HaveWarning
        {
            get { return m_haveWarning; }
            set
            {
                if (m_haveWarning != value)
                    m_haveWarning = value;

                OnPropertyChanged("HaveWarning");
            }
        }

        /// <summary>
        /// A missing translation takes precedence over a format mismatch. Example: source "Hello"
        /// with an empty target gives a warning with the missing-translation message. Source and
        /// target both empty, or both null, pass the format check.
        /// </summary>
        public bool IsLocalizationValid()
        {
            HaveWarning = false;

            // source text is not empty and target text is empty
            if (!string.IsNullOrEmpty(SourceText) && string.IsNullOrEmpty(TargetText))
            {
                ItemException = Properties.Resources.txt_LocalizationEditor_DoesntHaveTranslate;
                HaveWarning = true;
            }
            else
            {
                // The format-mismatch message is assigned before the comparison, whatever its
                // result, so only HaveWarning tells whether the message applies.
                ItemException = Properties.Resources.txt_LocalizationEditor_FormatsNotEquals;
                // format items of target text differ from those of source text
                HaveWarning = !HasEqualFormat(SourceText, TargetText);
            }

            return !HaveWarning;
        }

        private string m_itemException;
        public string ItemException
        {
            get { return m_itemException; }
            set
            {
                if (m_itemException != value)
                    m_itemException = value;

                OnPropertyChanged("ItemException");
            }
        }

        /// <summary>
        /// Adjacent placeholders form a single match. Example: "{0}{1} of {2}" yields "{0}{1}" and
        /// "{2}". Null is treated as an empty string and yields nothing.
        /// </summary>
        private IEnumerable<string> GetFormatItems(string s)
        {
            var regex1 = @"({\d+})+";
            return Regex.Matches(s ?? string.Empty, regex1).Cast<Match>().Select(m => m.Value);
        }

        /// <summary>
        /// Sorting makes placeholder order irrelevant, but the count and grouping must match. "{1}
        /// {0}" equals "{0} {1}", while "{0}" differs from "{0} {0}" and "{0}{1}" differs from "{0}
        /// {1}".
        /// </summary>
        private bool HasEqualFormat(string source, string target)
        {
            var f1 = GetFormatItems(source);
            var f2 = GetFormatItems(target);

            return f1.OrderBy(t => t).SequenceEqual(f2.OrderBy(t => t));
        }

        private ObservableCollection<string> m_possibleValues = new ObservableCollection<string>();
        public ObservableCollection<string> PossibleValues
        {
            get { return m_possibleValues; }
            set
            {
                m_possibleValues = value;

                OnPropertyChanged(nameof(PossibleValues));
                OnPropertyChanged(nameof(ShowPossibleValues));
            }
        }

        public bool ShowPossibleValues
        {
            // Example: a shared list holding "Ok" shows for an item with an empty target but hides
            // as soon as that item gets any text.
            get { return m_possibleValues != null && m_possibleValues.Count > 0 && string.IsNullOrEmpty(TargetText); }
        }

        #endregion
    }
}
