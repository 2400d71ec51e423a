/*
 * Lets the user pick a neutral culture and a folder, and builds the path of a new lang file from
 * them. The constructor loads the cultures and selects the first one. Setting SelectedCulture, or
 * picking a folder in Browse, runs UpdateResultPath. That method sets ResultPath and ResultPrefix
 * and turns Save on only when both the folder and the language are non-empty. Save sets Result to
 * true before calling the close callback, while Close calls it without doing so. Callers read
 * Result, ResultPath and ResultPrefix once the callback has run.
 */
using GALVETIX.Common.WPF.Framework.Commands;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Controls;

namespace GALVETIX.Controls.LocalizationEditor
{
    class CreateCulture : System.Windows.Controls.Control, INotifyPropertyChanged
    {
        private ObservableCollection<CultureInfo> m_cultureCollection;
        public ObservableCollection<CultureInfo> CultureCollection
        {
            get { return m_cultureCollection; }
            set { m_cultureCollection = value; OnPropertyChanged("CultureCollection"); }
        }

        private CultureInfo m_selectedCulture;
        public CultureInfo SelectedCulture
        {
            get { return m_selectedCulture; }
            // OnSelectedCultureChanged runs before the notification, so the path is already
            // rebuilt when listeners see the new culture.
            set { m_selectedCulture = value; OnSelectedCultureChanged(); OnPropertyChanged("SelectedCulture"); }
        }

        private string m_folder = string.Empty;
        public string Folder
        {
            get { return m_folder; }
            set { m_folder = value; OnPropertyChanged("Folder"); }
        }

        private string m_resultPath = string.Empty;
        public string ResultPath
        {
            get { return m_resultPath; }
            set { m_resultPath = value; OnPropertyChanged("ResultPath"); }
        }

        /// <summary>
        /// A plain field with no change notification, so bindings to it won't update.
        /// </summary>
        public string ResultPrefix = string.Empty;

        public DelegateCommand SaveCommand { get; set; }

        public DelegateCommand CloseCommand { get; set; }

        public DelegateCommand BrowseCommand { get; set; }

        /// <summary>
        /// Stays false unless closing went through Save.
        /// </summary>
        public bool Result { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Kept so that Browse can rebuild the path with the current language.
        /// </summary>
        private string m_langPrefix = string.Empty;

        private bool m_canSave = false;

        private Action m_close;

        public CreateCulture(Action close)
        {
            if (close == null)
                throw new ArgumentNullException("close");

            // Commands are created before RefreshCultures, because selecting the first culture
            // calls SetCanSave.
            SaveCommand = new DelegateCommand(Save, CanSave);
            CloseCommand = new DelegateCommand(Close);
            BrowseCommand = new DelegateCommand(Browse);
            m_close = close;
            RefreshCultures();
            Result = false;
        }

        private void RefreshCultures()
        {
            // Selecting the first culture triggers a path rebuild, but Folder is still empty, so
            // Save starts out disabled.
            CultureCollection = new ObservableCollection<CultureInfo>(CultureInfo.GetCultures(CultureTypes.NeutralCultures));
            if (CultureCollection.Count > 0)
            {
                SelectedCulture = CultureCollection[0];
            }
        }

        private void OnSelectedCultureChanged()
        {
            if (SelectedCulture == null)
                return;

            m_langPrefix = SelectedCulture.Name;
            UpdateResultPath(m_folder, m_langPrefix);
        }

        private void UpdateResultPath(string folder, string lang)
        {
            // A culture whose Name is empty also clears the path and disables Save.
            if (folder == string.Empty || lang == string.Empty)
            {
                ResultPath = string.Empty;
                ResultPrefix = string.Empty;
                SetCanSave(false);
            }
            else
            {
                // For example, folder C:\Res and lang de give C:\Res\lang.de.lxml.
                ResultPath = string.Format("{0}\\{1}.{2}.{3}", folder, "lang", lang, "lxml");
                ResultPrefix = lang;
                SetCanSave(true);
            }
        }

        private void Browse(object arg)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // The dialog opens at the process's current working directory.
            dlg.SelectedPath = Environment.CurrentDirectory;
            DialogResult dr = dlg.ShowDialog();
            // If the dialog is cancelled, the folder and path stay unchanged.
            if (dr != DialogResult.OK)
                return;

            Folder = dlg.SelectedPath;
            UpdateResultPath(Folder, m_langPrefix);
        }

        private void Save(object arg)
        {
            Result = true;
            m_close();
        }

        private bool CanSave(object arg)
        {
            return m_canSave;
        }

        private void SetCanSave(bool b)
        {
            m_canSave = b;
            // Asks WPF to query CanExecute again, so buttons bound to SaveCommand update their
            // enabled state.
            CommandManager.InvalidateRequerySuggested();
        }

        private void Close(object arg)
        {
            m_close();
        }
    }
}
