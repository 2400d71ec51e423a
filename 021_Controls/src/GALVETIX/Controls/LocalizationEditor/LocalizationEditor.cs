/*
 * Displays a source culture file beside a target culture file as editable EditorItem rows and
 * saves the translations back into the target. Assigning a path property loads that file and then
 * rebuilds the rows, but only once both paths are set and both files have loaded. The rebuild
 * creates one EditorItem per source key and copies the existing target text into it. The visible
 * EditorItems are then derived from the full item list: they are filtered by the OnlyErrors
 * toggle, sorted by source text, and the first one is selected. Saving writes every item's target
 * text, including the hidden ones, into the target culture file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GALVETIX.Common.WPF.Framework.Commands;
using GALVETIX.Controls.Properties;
namespace GALVETIX.Controls.LocalizationEditor
{
    public class LocalizationEditor : Control, INotifyPropertyChanged
    {
        #region Fields

        #region WindowResources

        /// <summary>
        /// Fixed pixel size of the dialog opened by createCulture, which uses manual sizing and
        /// cannot be resized.
        /// </summary>
        private const int CREATE_CULTURE_WIDTH = 426;
        private const int CREATE_CULTURE_HEIGHT = 208;
        #endregion

        private DataGrid dataGrid;
        private CultureFile sourceCulture;
        private CultureFile targetCulture;
        private Visibility showKeysButtonVisibility = Visibility.Collapsed;
        private bool canSave;
        /// <summary>
        /// Holds the same items as allEditorItems, looked up by RowKey; the two are cleared and
        /// filled together.
        /// </summary>
        private Dictionary<string, EditorItem> editorItemMap;
        private List<EditorItem> allEditorItems;
        private ObservableCollection<EditorItem> coll;
        private bool keysShown;
        private bool onlyErrors;
        private int totalRowsCount;


        #endregion Fields


        #region Properties

        public Visibility ShowKeysButtonVisibility
        {
            get { return showKeysButtonVisibility; }
            set
            {
                showKeysButtonVisibility = value;
                onPropertyChanged("ShowKeysButtonVisibility");
            }
        }

        public bool KeysShown
        {
            get { return keysShown; }
            set
            {
                // While the keys button is collapsed, the value is forced to false and no change
                // notification is raised.
                if (ShowKeysButtonVisibility == Visibility.Collapsed)
                    keysShown = false;
                else if (keysShown != value)
                {
                    keysShown = value;
                    onPropertyChanged("KeysShown");
                }
            }
        }

        public bool OnlyErrors
        {
            get { return onlyErrors; }
            set
            {
                if (onlyErrors != value)
                {
                    onlyErrors = value;
                    // The visible list depends on this flag, so it is rebuilt right away.
                    updateCollection();
                    onPropertyChanged("OnlyErrors");
                }
            }
        }

        public int TotalRowsCount
        {
            get { return totalRowsCount; }
            set
            {
                totalRowsCount = value;
                onPropertyChanged("TotalRowsCount");
            }
        }

        #endregion Properties


        private string sourceCulturePath;
        public string SourceCulturePath
        {
            get { return sourceCulturePath; }
            // The file loads before listeners hear of the change, and the rows are rebuilt
            // afterwards. An empty path loads nothing and leaves the previously loaded source
            // culture in place.
            set
            {
                sourceCulturePath = value;
                browseSource();
                onPropertyChanged("SourceCulturePath");
                onCulturePathChanged();
            }
        }

        private string targetCulturePath;
        public string TargetCulturePath
        {
            get { return targetCulturePath; }
            set
            {
                targetCulturePath = value;
                browseTarget();
                onPropertyChanged("TargetCulturePath");
                onCulturePathChanged();
            }
        }

        public LocalizationEditor()
        {
            editorItemMap = new Dictionary<string, EditorItem>();
            allEditorItems = new List<EditorItem>();
            sourceCulturePath = string.Empty;
            targetCulturePath = string.Empty;
            editorItems = new ObservableCollection<EditorItem>();
            // SaveCommand can execute only while both culture files are loaded, which setCanSave
            // tracks.
            CreateCultureCommand = new DelegateCommand(obj => createCulture());
            SaveCommand = new DelegateCommand(obj => save(), obj => canSave);
            CopyCommand = new DelegateCommand(obj => copyItem(obj));
            ShowHideKeysCommand = new DelegateCommand(obj => showHideKeys());
            ShowKeysButtonVisibility = Visibility.Visible;
        }

        #region Event Handlers

        #region Commands
        /// <summary>
        /// Both the path strings and the loaded files are needed. A path may be set while its file
        /// failed to load, and then nothing is rebuilt.
        /// </summary>
        private void onCulturePathChanged()
        {
            if (SourceCulturePath == string.Empty || TargetCulturePath == string.Empty)
                return;

            if (sourceCulture == null || targetCulture == null)
                return;

            updateEditorItems(sourceCulture, targetCulture);
            updateCollection();
        }

        /// <summary>
        /// A new collection is built and assigned, so bound views receive a fresh list rather than
        /// incremental changes.
        /// </summary>
        private void updateCollection()
        {
            coll = new ObservableCollection<EditorItem>();

            foreach (EditorItem item in allEditorItems)
            {
                // Only exact empty strings are skipped; a null source or target text does not
                // match "" and stays visible.
                if ((item.SourceText == "") && (item.TargetText == ""))
                    continue;

                // HaveWarning was computed when the item's TargetText was last assigned.
                if (OnlyErrors && !item.HaveWarning)
                    continue;

                coll.Add(item);
            }

            EditorItems = sort(coll);
            if (EditorItems.Count > 0)
                SelectedEditorItem = EditorItems[0];
        }

        private void updateEditorItems(CultureFile source, CultureFile target)
        {
            allEditorItems.Clear();
            editorItemMap.Clear();
            // Finds source texts shared by two or more keys and gives each such text one
            // collection that all of its items share. Example: if keys A and B both have the
            // source text "Cancel", their items get the same list, so a translation entered for A
            // is suggested for B.
            var sameSourceTextItems = source.CultureProperties.GroupBy(kvp => kvp.Value).Where(group => group.Count() > 1)
                .ToDictionary(group => group.Key, group => new ObservableCollection<string>());
            foreach (KeyValuePair<string, string> item in source.CultureProperties)
            {
                var editorItem = new EditorItem
                {
                    RowKey = item.Key,
                    RowKeyString = Decrypter.Decrypt(item.Key),
                    SourceText = item.Value,
                };
                if (sameSourceTextItems.ContainsKey(item.Value))
                {
                    editorItem.PossibleValues = sameSourceTextItems[item.Value];
                    // When the target changes from empty to some text, that text is added to the
                    // group's shared suggestions. When it changes away from a non-empty text, the
                    // old text is removed from them.
                    editorItem.TargetTextChanging = (obj, oldValue, newValue) =>
                    {
                        if (!string.IsNullOrEmpty(oldValue))
                        {
                            sameSourceTextItems[obj.SourceText].Remove(oldValue);
                        }
                        else if (!string.IsNullOrEmpty(newValue))
                        {
                            sameSourceTextItems[obj.SourceText].Add(newValue);
                        }
                    };
                }
                // Assigning the target text here runs the callback above, so an existing
                // translation goes into the shared suggestions as the rows are built. Keys absent
                // from the target get an empty string.
                if (target.CultureProperties.ContainsKey(item.Key))
                    editorItem.TargetText = target.CultureProperties[item.Key];
                else
                    editorItem.TargetText = string.Empty;
                if (sameSourceTextItems.ContainsKey(item.Value))
                {
                    // Sets the handler that stays in place for later edits; it behaves the same as
                    // the one set before the initial assignment.
                    editorItem.TargetTextChanging = (obj, oldValue, newValue) =>
                    {
                        if (!string.IsNullOrEmpty(oldValue))
                        {
                            sameSourceTextItems[obj.SourceText].Remove(oldValue);
                        }
                        else if (!string.IsNullOrEmpty(newValue))
                        {
                            sameSourceTextItems[obj.SourceText].Add(newValue);
                        }
                    };
                }
                            
                // Dictionary.Add throws if two items have the same RowKey.
                editorItemMap.Add(editorItem.RowKey, editorItem);
                allEditorItems.Add(editorItem);
            }

            TotalRowsCount = allEditorItems.Count;
        }

        private ObservableCollection<EditorItem> sort(ObservableCollection<EditorItem> collection)
        {
            return new ObservableCollection<EditorItem>(collection.OrderBy(item => item.SourceText));
        }

        private void saveCulture(string path = null)
        {
            // The target content is rebuilt from every item, not only the filtered ones. Grouping
            // by RowKey keeps the first item's text for each key.
            targetCulture.CultureProperties =
                allEditorItems.GroupBy(item => item.RowKey).ToDictionary(group => group.Key,
                    group => group.First().TargetText);
            targetCulture.Save(sourceCulture, path);
        }

        /// <summary>
        /// When loading fails, the error is shown to the user and null is returned, which callers
        /// store as "no culture loaded".
        /// </summary>
        private CultureFile loadCultureFile(string fileName)
        {
            var cultureFile = new CultureFile(fileName);
            if (cultureFile.Error)
            {
                showError(cultureFile.ErrorMessage);
                return null;
            }
            return cultureFile;
        }

        private void setCanSave()
        {
            canSave = (sourceCulture != null) && (targetCulture != null);
            // Tells WPF to re-query CanExecute on command sources, so controls bound to
            // SaveCommand pick up the new canSave value.
            CommandManager.InvalidateRequerySuggested();
        }

        private void onCultureFileChanged()
        {
            // Warns when the target's base culture does not match the loaded source culture.
            // Targets flagged as new are exempt.
            if ((targetCulture != null) && (sourceCulture != null))
                if ((targetCulture.BaseCultureExtension != sourceCulture.CultureExtension) &&
                    !targetCulture.IsNew)
                    showWarning(
                        GALVETIX.Controls.Properties.Resources.txt_LocalizationEditor_Warning_BaseCultureOfTheTargetCultureDoesntEqualSourceCulture);

            setCanSave();
        }

        private void showInfo(string info)
        {
            showMessage(info, MessageBoxImage.Information);
        }

        private void showWarning(string warning)
        {
            showMessage(warning, MessageBoxImage.Warning);
        }

        private void showError(string error)
        {
            showMessage(error, MessageBoxImage.Error);
        }

        private void showMessage(string message, MessageBoxImage image)
        {
            string title = GALVETIX.Controls.Properties.Resources.txt_LocalizationEditor_LocalizationEditorTitle;
            // With no host window found, the message is not shown.
            Window main = Window.GetWindow(this);
            if (main != null)
                MessageBox.Show(main, message, title, MessageBoxButton.OK, image);
        }


        #endregion Commands
        #endregion Event Handlers

        #region CreateCulture Command Binding

        public ICommand CreateCultureCommand { get; }

        private void createCulture()
        {
            var customWindowDialog = new CustomWindow();
            var content = new CreateCulture(() => { customWindowDialog.Close(); });
            customWindowDialog.Owner = Window.GetWindow(this);
            customWindowDialog.Width = CREATE_CULTURE_WIDTH;
            customWindowDialog.Height = CREATE_CULTURE_HEIGHT;
            customWindowDialog.ResizeMode = ResizeMode.NoResize;
            customWindowDialog.ShowInTaskbar = false;
            customWindowDialog.Title = GALVETIX.Controls.Properties.Resources.txt_LocalizationEditor_CreateCultureTitle;
            customWindowDialog.SizeToContent = SizeToContent.Manual;
            customWindowDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            customWindowDialog.Content = content;
            customWindowDialog.ShowDialog();
            // Cancelling the dialog or giving an empty path stops here without touching the loaded
            // target.
            if ((content.Result == false) || (content.ResultPath == string.Empty))
                return;
            string targetFile = content.ResultPath;
            var fileInfo = new FileInfo(targetFile);
            // An existing file is deleted only after the user answers Yes; any other answer leaves
            // the file and the loaded target as they were.
            if (fileInfo.Exists)
            {
                string message = string.Format(GALVETIX.Controls.Properties.Resources.txt_LocalizationEditor_CultureExistsQuestion, targetFile);
                if (MessageBoxResult.Yes ==
                    MessageBox.Show(message, GALVETIX.Controls.Properties.Resources.txt_LocalizationEditor_CreateCultureTitle,
                        MessageBoxButton.YesNo, MessageBoxImage.Warning))
                    fileInfo.Delete();
                else
                    return;
            }

            targetCulture = new CultureFile();
           targetCulture.SetFilePath(targetFile);
            targetCulture.CultureExtension = content.ResultPrefix;
            // The backing field is set directly because the TargetCulturePath setter would call
            // browseTarget and load this path from disk. Change notification and the rebuild are
            // then raised by hand.
            targetCulturePath = targetFile;
            onPropertyChanged("TargetCulturePath");
            onCultureFileChanged();
            onCulturePathChanged();
        }
        #endregion

        #region Browse command Bindings

        /// <summary>
        /// A failed load clears the loaded source. In both cases onCultureFileChanged rechecks the
        /// cultures and the save state.
        /// </summary>
        private void browseSource()
        {
            if (!string.IsNullOrEmpty(SourceCulturePath))
            {
                var sourceCulture = loadCultureFile(SourceCulturePath);
                if (sourceCulture != null)
                {
                    this.sourceCulture = sourceCulture;
                }
                else
                {
                    this.sourceCulture = null;
                }
            }
            onCultureFileChanged();
        }

        private void browseTarget()
        {
            if (!string.IsNullOrEmpty(TargetCulturePath))
            {
                var targetCulture = loadCultureFile(TargetCulturePath);
                if (targetCulture != null)
                {
                    this.targetCulture = targetCulture;
                }
                else
                {
                    this.targetCulture = null;
                }
            }
            onCultureFileChanged();
        }

        #endregion Browse command Bindings

        #region Save command bindings

        public ICommand SaveCommand { get; }

        private void save()
        {
            // SaveCommand already requires both cultures to be loaded; this guard also covers
            // direct calls.
            if (targetCulture == null)
                return;

            saveCulture();
            showInfo(GALVETIX.Controls.Properties.Resources.txt_LocalizationEditor_CultureSaved);
        }

        #endregion Save command bindings


        private ObservableCollection<EditorItem> editorItems;
        public ObservableCollection<EditorItem> EditorItems
        {
            get { return editorItems; }
            set
            {
                editorItems = value;
                onPropertyChanged("EditorItems");
            }
        }

        private EditorItem selectedEditorItem;
        public EditorItem SelectedEditorItem
        {
            get { return selectedEditorItem; }
            set
            {
                selectedEditorItem = value;
                onPropertyChanged("SelectedEditorItem");
            }
        }
 

        /// <summary>
        /// Turns a hex string into bytes and decodes them in 8-byte blocks. The result is read as
        /// UTF-8 text with trailing zero bytes removed.
        /// </summary>
        static class Decrypter
        {
            public static string Decrypt(string value)
            {
                byte[] data = HexToArray(value);
                byte[] res = Decrypt(data);
                return Encoding.UTF8.GetString(res).TrimEnd('\0');
            }

            public static byte[] Decrypt(byte[] data)
            {
                // Rounds the length up to a whole number of blocks. Example: 13 bytes become 16,
                // and readInt reads the three missing bytes as zero.
                int length = (data.Length / 8) * 8;
                if (length < data.Length)
                    length += 8;
                byte[] result = new byte[length];
                for (int i = 0; i < length; i += 8)
                {
                    // Each block is read as two big-endian 32-bit words and run through 32 rounds.
                    // UInt32 arithmetic wraps around, since C# defaults to unchecked.
                    UInt32 x = readInt(data, i);
                    UInt32 y = readInt(data, i + 4);

                    const UInt32 delta = 2654435769;
                    // sum starts at the value noted in the comment and goes down by delta in each
                    // round.
                    UInt32 sum = 3337565984; //delta*32;

                    UInt32 k3 = 2944992612;
                    UInt32 k1 = 3978655916;
                    UInt32 k0 = 1984166849;
                    UInt32 k2 = 1033927138;

                    for (int j = 0; j < 32; j++)
                    {
                        y -= ((x << 4) + k0) ^ (x + sum) ^ ((x >> 5) + k2);
                        x -= ((y << 4) + k3) ^ (y + sum) ^ ((y >> 5) + k1);
                        sum -= delta;
                    }
                    writeInt(result, i, x);
                    writeInt(result, i + 4, y);
                }
                return result;
            }

            static byte[] HexToArray(string value)
            {
                // A trailing odd character is ignored; for example, "ABC" gives one byte, 0xAB. A
                // pair that is not hex makes Byte.Parse throw.
                int length = value.Length / 2;
                byte[] buf = new byte[length];
                for (int i = 0, j = 0; i < length; i++, j += 2)
                {
                    buf[i] = Byte.Parse(value.Substring(j, 2), NumberStyles.HexNumber);
                }
                return buf;
            }

            /// <summary>
            /// Big-endian read in which bytes past the end count as zero. Example: {0x01, 0x02} at
            /// offset 0 gives 0x01020000.
            /// </summary>
            static UInt32 readInt(byte[] data, int offset)
            {
                UInt32 result = 0;
                for (int i = 0; i < 4; i++)
                {
                    result <<= 8;
                    if (offset + i < data.Length)
                        result |= (uint)data[offset + i];
                }
                return result;
            }
            
            /// <summary>
            /// Big-endian write: the least significant byte goes to offset + 3. Positions past the
            /// end of the array are skipped.
            /// </summary>
            static void writeInt(byte[] data, int offset, UInt32 value)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (offset + 3 - i < data.Length)
                        data[offset + 3 - i] = (byte)(value & 0xff);
                    value >>= 8;
                }
            }
        }


        #region CopyItem command Binding

        public ICommand CopyCommand { get; }

        private void copyItem(object parameter)
        {
            // A parameter that is null or not an EditorItem is ignored.
            if (parameter as EditorItem == null)
                return;

            var item = parameter as EditorItem;
            // Goes through the TargetText setter, so the copied text is validated and updates the
            // shared suggestions.
            item.TargetText = item.SourceText;
        }

        #endregion

        #region ShowHideKeys command Binding

        public ICommand ShowHideKeysCommand { get; }

        private void showHideKeys()
        {
            // Has no effect while the keys button is collapsed, because the KeysShown setter then
            // forces false.
            KeysShown = !KeysShown;
        }

        #endregion


        #region INotifyPropertyChanged Member

        public event PropertyChangedEventHandler PropertyChanged;

        private void onPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}
