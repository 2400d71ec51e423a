/*
 * Static helpers for a WinForms application: they read values from the LocalMachine or CurrentUser
 * registry, from INI files through kernel32 calls, and from XML files, and they write INI and XML
 * values. They also switch the date display format of GrapeCity date editors and of FarPoint
 * Spread date cells. They map combo-box item tags to selections, both for GcComboBox controls and
 * for combo cells in a Spread sheet. The helpers share no state and need no call order. Each
 * method rethrows any exception unchanged to its caller.
 */
using FarPoint.Win.Spread;
using GrapeCity.Win.Editors;
using GrapeCity.Win.Spread.InputMan.CellType;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Galvetix.Common
{
    /// <summary>
    /// Holds only static helpers, plus the nested Spread class that carries the sheet-level
    /// versions of the date-format and combo-box helpers.
    /// </summary>
    public class NsProc
    {
        #region 【外部宣言】

        /// <summary>iniファイル書き込み用</summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string section, string key, string value, string filePath);

        /// <summary>iniファイル読み込み用</summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder retVal, int size, string filePath);

        #endregion

        #region 【公開メソッド】

        /// <summary>
        /// LocalMachineレジストリ読込み
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="valueName">バリュー名</param>
        /// <returns>取得結果</returns>
        public static string GetRegistoryValueFromLocalMashine(string path, string valueName)
        {
            try
            {
                // OpenSubKey opens the key read-only and returns null when the path does not
                // exist; the using block disposes the handle on every return path.
                using (Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path))
                {
                    // A missing key and a missing value both fall through to the empty string at
                    // the end, so callers cannot tell the two cases apart.
                    if (regKey != null)
                    {
                        object value = regKey.GetValue(valueName);
                        if (value != null)
                        {
                            // Anything from the first NUL character onward is cut off; for
                            // example, a stored "abc\0xyz" comes back as "abc". When there is no
                            // NUL, IndexOf gives -1 and the full text is returned.
                            var noNullFlag = NsConvert.toString(value).IndexOf('\0');
                            return noNullFlag >= 0 ? NsConvert.toString(value).Substring(0, noNullFlag) : NsConvert.toString(value);
                        }
                    }
                }

                // The result is never null: an empty string means the key or the value was not
                // found.
                return "";
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// CurrentUserレジストリ読込み
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="valueName">バリュー名</param>
        /// <returns>取得結果</returns>
        public static string GetRegistoryValueFromCurrentUser(string path, string valueName)
        {
            try
            {
                // Same lookup as the LocalMachine version, but against HKEY_CURRENT_USER, so each
                // Windows user sees their own value.
                using (Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path))
                {
                    if (regKey != null)
                    {
                        object value = regKey.GetValue(valueName);
                        if (value != null)
                        {
                            // Truncates at the first NUL in the same way as the LocalMachine
                            // reader.
                            var noNullFlag = NsConvert.toString(value).IndexOf('\0');
                            return noNullFlag >= 0 ? NsConvert.toString(value).Substring(0, noNullFlag) : NsConvert.toString(value);
                        }
                    }
                }

                return "";
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// iniファイルから値を取得する
        /// </summary>
        /// <param name="path">iniファイル</param>
        /// <param name="section">セクション名</param>
        /// <param name="key">項目名</param>
        /// <returns>取得結果</returns>
        public static string GetIniValue(string path, string section, string key)
        {
            try
            {
                // The buffer holds 255 characters and its capacity is passed as the size, so the
                // API cuts off longer values to fit the buffer.
                StringBuilder temp = new StringBuilder(255);
                // The empty default means a missing file, section or key all return an empty
                // string rather than throwing. The API's return count is ignored.
                GetPrivateProfileString(section, key, "", temp, temp.Capacity, path);

                return temp.ToString();
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// iniファイルに値を設定する
        /// </summary>
        /// <param name="path">iniファイル</param>
        /// <param name="section">セクション名</param>
        /// <param name="key">項目名</param>
        /// <param name="value">値</param>
        public static void SetIniValue(string path, string section, string key, string value)
        {
            try
            {
                // The API's result is discarded, so a failed write is not reported to the caller.
                WritePrivateProfileString(section, key, value, path);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// xmlファイルから値を取得する
        /// </summary>
        /// <param name="path">xmlファイル</param>
        /// <param name="xPath">XPath</param>
        /// <returns></returns>
        public static string GetXmlValue(string path, string xPath)
        {
            try
            {
                // A missing file returns an empty string, the same as a missing node, rather than
                // letting Load throw.
                if (!File.Exists(path))
                {
                    return "";
                }

                XmlDocument xmlDoc = new XmlDocument();
                // Loads the whole document on every call; a malformed file makes Load throw, and
                // the catch rethrows that exception.
                xmlDoc.Load(path);
                // Only the first node that matches the XPath is read. InnerText joins the text of
                // all its descendants.
                XmlNode node = xmlDoc.SelectSingleNode(xPath);
                if (node != null)
                {
                    return node.InnerText;
                }

                return "";
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// xmlファイルに値を設定する
        /// </summary>
        /// <param name="path">xmlファイル</param>
        /// <param name="xPath">XPath</param>
        ///  <param name="value">値</param>
        public static void SetXmlValue(string path, string xPath, string value)
        {
            try
            {
                XmlDocument xmlDoc;

                //ファイルがない場合生成する
                if (!File.Exists(path))
                {
                    // A new document starts with just the UTF-8 declaration and no root element,
                    // so CreateXmlNode will have to add the root.
                    xmlDoc = new XmlDocument();

                    //XML宣言を作成
                    XmlDeclaration newChildr = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

                    //1行目に書き加える
                    xmlDoc.AppendChild(newChildr);
                }
                else
                {
                    xmlDoc = new XmlDocument();
                    // An existing file is loaded in full so that the rest of its content is kept
                    // when Save rewrites it.
                    xmlDoc.Load(path);
                }

                // XPathに一致するノードを取得
                XmlNode node = xmlDoc.SelectSingleNode(xPath);

                //ない場合生成する
                if (node == null)
                {
                    // Builds any missing elements along the path; see CreateXmlNode for how the
                    // XPath is split into names.
                    node = CreateXmlNode(xmlDoc, xPath);
                }


                // 属性値や要素の値を変更
                node.InnerText = value;

                // XML文書を保存
                xmlDoc.Save(path);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        ///  XML文書の要素ノードを作成
        /// </summary>
        /// <param name="xmlDoc">XML文書</param>
        /// <param name="xPath">XPath</param>
        /// <returns></returns>
        private static XmlNode CreateXmlNode(XmlDocument xmlDoc, string xPath)
        {
            try
            {
                // Treats the XPath as a plain chain of element names; for example,
                // "/Settings/Db/Server" becomes ["Settings", "Db", "Server"]. Predicates or
                // attribute steps are not interpreted separately.
                string[] nodeNames = xPath.Trim('/').Split('/');
                // The first name is treated as the root element, which is why the loop below
                // starts at index 1.
                XmlNode currentNode = xmlDoc.DocumentElement;

                // ルートノードが存在しない場合にルートノードを作成
                if (currentNode == null)
                {
                    // Only reached for a document without a root, such as the new one made by
                    // SetXmlValue; nodeNames[0] becomes its root element.
                    XmlElement rootElement = xmlDoc.CreateElement(nodeNames[0]);
                    xmlDoc.AppendChild(rootElement);
                    currentNode = rootElement;
                }

                // 要素ノードを作成して追加
                for (int i = 1; i < nodeNames.Length; i++)
                {
                    // Searches only the direct children of the current node by name, and reuses
                    // the first match if it exists, so repeated calls do not create duplicates.
                    var node = currentNode.SelectSingleNode(nodeNames[i]);
                    if (node == null)
                    {
                        node = xmlDoc.CreateElement(nodeNames[i]);
                        currentNode.AppendChild(node);
                    }

                    // Moves one level down, so each pass adds at most one element; a path of n
                    // names adds at most n-1 elements below the root.
                    currentNode = node;
                }

                // Returns the deepest element in the path, which SetXmlValue then fills with the
                // value.
                return currentNode;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 年号変更処理
        /// </summary>
        /// <param name="parent">パネル</param>
        /// <param name="mode">モード</param>
        /// <param name="format">形式</param>
        public static void ChangeGengoType(Control parent, NsSystem.DateFormat mode, string format = "")
        {
            try
            {
                // An empty format means the mode's Description attribute is used. It is resolved
                // once here and passed down, so recursive calls do not look it up again.
                if (format == "")
                {
                    format = GetEnumDescription(mode);
                }

                // 親配下のコントロールを一つずつ処理
                foreach (Control c in parent.Controls)
                {
                    // Only GcDate, GcDateTime and FpSpread controls change; other controls are
                    // checked just for their children.
                    if (c is GcDate)
                    {
                        ((GcDate)c).Fields.Clear();
                        ((GcDate)c).Fields.AddRange(format);
                    }
                    else if (c is GcDateTime)
                    {
                        ((GcDateTime)c).Fields.Clear();
                        ((GcDateTime)c).Fields.AddRange(format);
                    }
                    else if (c is FpSpread)
                    {
                        // The nested helper runs with its default isSuspendLayout of false, so it
                        // suspends and resumes the spread's layout itself.
                        Spread.ChangeGengoType((FpSpread)c, mode, format);
                    }

                    //孫コントロールが存在する場合
                    //孫コントロールの処理を実行
                    if (c.Controls.Count > 0)
                    {
                        // Depth-first recursion into every container, so date controls nested at
                        // any depth inside panels or group boxes also get the new format.
                        ChangeGengoType(c, mode, format);
                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Enumで設定した説明を取得する
        /// </summary>
        /// <param name="value"></param>
        /// <returns>説明</returns>
        public static string GetEnumDescription(Enum value)
        {
            try
            {
                // Looks up the enum field by its name. For a value with no single named member,
                // such as an undefined number 99, ToString gives "99", no field matches, and an
                // empty string is returned.
                FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
                if (fieldInfo == null)
                {
                    return "";
                }

                // A member without a Description attribute also returns an empty string, so
                // ChangeGengoType would then pass an empty format on.
                Attribute customAttribute = Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
                if (customAttribute == null)
                {
                    return "";
                }

                return ((DescriptionAttribute)customAttribute).Description;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// GcComboBoxで指定コードの項目を選択する
        /// </summary>
        /// <param name="target">対象のボックス</param>
        /// <param name="code">指定コード</param>
        public static void SetSelectedItemByTagGcComboBox(GcComboBox target, string code)
        {
            try
            {
                // Clears the selection first, so when no item's tag matches, the box ends up with
                // nothing selected.
                target.SelectedIndex = -1;

                for (int rowCnt = 0; rowCnt <= target.Items.Count - 1; rowCnt++)
                {
                    // Tags are compared as converted strings. If several items share a tag, the
                    // first one wins because the method returns on the first match.
                    if (NsConvert.toString(target.Items[rowCnt].Tag) == code)
                    {
                            target.SelectedIndex = rowCnt;
                            return;
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Spread-sheet versions of the combo and date-format helpers. The combo cell type is
        /// looked for on the cell first and then on the column.
        /// </summary>
        public class Spread
        {
            #region 【メソッド(PUBLIC)】

            /// <summary>
            /// 選択されたタグを取得する(GcComboBoxCellType)
            /// </summary>
            /// <param name="sheet">対象のシート</param>
            /// <param name="row">行</param>
            /// <param name="col">列</param>
            /// <returns>取得結果</returns>
            public static string GetSelectedTagGcComboBoxCellType(SheetView sheet, int row, int col)
            {
                try
                {
                    // The cell's own cell type comes first; the column's cell type is used only
                    // when the cell's is not a GcComboBoxCellType. If neither is a combo, the
                    // result is an empty string.
                    GcComboBoxCellType comboBoxCell = null;


                    // セルのCellTypeがGcComboBoxCellTypeの場合
                    if (sheet.Cells[row, col].CellType is GcComboBoxCellType)
                    {
                        // GcComboBoxCellTypeインスタンスの取得
                        comboBoxCell = sheet.Cells[row, col].CellType as GcComboBoxCellType;
                    }
                    // CellTypeがGcComboBoxCellTypeでない場合
                    else
                    {
                        // 列のCellTypeがGcComboBoxCellTypeの場合
                        // GcComboBoxCellTypeインスタンスの取得
                        comboBoxCell = sheet.Columns[col].CellType as GcComboBoxCellType;
                    }

                    if (comboBoxCell != null)
                    {
                        // 表示値に一致する項目のタグを取得
                        for (int i = 0; i <= comboBoxCell.Items.Count - 1; i++)
                        {
                            // Finds the item by comparing its display text with the cell's value.
                            // If two items have the same text, the first item's tag is returned.
                            if (comboBoxCell.Items[i].Text == NsConvert.toString(sheet.Cells[row, col].Value))
                            {
                                return NsConvert.toString(comboBoxCell.Items[i].Tag);
                            }
                        }
                    }

                    return "";
                }
                catch
                {
                    throw;
                }

            }

            /// <summary>
            /// tagからセルに表示する値を取得(GcComboBoxCellType)
            /// </summary>
            /// <param name="sheet">対象のシート</param>
            /// <param name="row">行</param>
            /// <param name="col">列</param>
            /// <param name="code">指定コード</param>
            public static void SetSelectedItemByTagGcComboBoxCellType(SheetView sheet, int row, int col, string code)
            {
                try
                {
                    GcComboBoxCellType comboBoxCell = null;

                    // Blanks the cell first, so an unmatched code, or a cell that is not a combo,
                    // leaves the cell empty rather than keeping its old value.
                    sheet.Cells[row, col].Value = "";

                    // セルのCellTypeがGcComboBoxCellTypeの場合
                    if (sheet.Cells[row, col].CellType is GcComboBoxCellType)
                    {
                        // GcComboBoxCellTypeインスタンスの取得
                        comboBoxCell = sheet.Cells[row, col].CellType as GcComboBoxCellType;
                    }
                    // CellTypeがGcComboBoxCellTypeでない場合
                    else
                    {
                        // 列のCellTypeがGcComboBoxCellTypeの場合
                        // GcComboBoxCellTypeインスタンスの取得
                        comboBoxCell = sheet.Columns[col].CellType as GcComboBoxCellType;
                    }

                    // With no combo cell type on either the cell or the column, the method stops
                    // here and the cell stays blank.
                    if (comboBoxCell != null)
                    {
                        // タグに一致する項目の表示値を設定
                        for (int i = 0; i <= comboBoxCell.Items.Count - 1; i++)
                        {
                            if (NsConvert.toString(comboBoxCell.Items[i].Tag) == code)
                            {
                                // Stores the item's display text, not its tag, in the cell;
                                // GetSelectedTagGcComboBoxCellType later maps that text back to
                                // the tag.
                                sheet.Cells[row, col].Value = comboBoxCell.Items[i].Text;
                                return;
                            }
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }

            /// <summary>
            /// 年号変更処理
            /// </summary>
            /// <param name="spread">スプレッド</param>
            /// <param name="mode">モード</param>
            /// <param name="format">形式</param>
            /// <param name="isSuspendLayout">スプレッドの再描画中止フラグ</param>
            public static void ChangeGengoType(FpSpread spread, NsSystem.DateFormat mode, string format = "", bool isSuspendLayout = false)
            {
                try
                {
                    // A true flag means the caller already suspended layout, so this method
                    // neither suspends nor resumes it and leaves that pairing to the caller.
                    if (!isSuspendLayout)
                    {
                        spread.SuspendLayout();
                    }

                    // Resolves the default format from the mode, the same way ChangeGengoType for
                    // controls does.
                    if (format == "")
                    {
                        format = GetEnumDescription(mode);
                    }

                    // Walks every sheet and column, and inside each column every row, so the work
                    // grows with sheets × columns × rows.
                    for (int sheetCnt = 0; sheetCnt <= spread.Sheets.Count - 1; sheetCnt++)
                    {
                        for (int colCnt = 0; colCnt <= spread.Sheets[sheetCnt].Columns.Count - 1; colCnt++)
                        {
                            // celltypeがあれば処理開始
                            if (spread.Sheets[sheetCnt].Columns[colCnt].CellType != null)
                            {
                                // GcDateTimeCelltype
                                GcDateTimeCellType cellTypeCellTypeGcDateTime = spread.Sheets[sheetCnt].Columns[colCnt].CellType as GcDateTimeCellType;
                                // Updates a date-time cell type set on the column, which covers
                                // cells in that column that have no cell type of their own.
                                if (cellTypeCellTypeGcDateTime != null)
                                {
                                    cellTypeCellTypeGcDateTime.Fields.Clear();
                                    cellTypeCellTypeGcDateTime.Fields.AddRange(format);
                                }
                            }

                            // Also updates cell-level date-time cell types, which are separate
                            // from the column's and would otherwise keep the old format.
                            for (int rowCnt = 0; rowCnt <= spread.Sheets[sheetCnt].Rows.Count - 1; rowCnt++)
                            {
                                if (spread.Sheets[sheetCnt].Cells[rowCnt, colCnt].CellType != null)
                                {
                                    // GcDateTimeCelltype
                                    GcDateTimeCellType cellTypeCellTypeGcDateTime = spread.Sheets[sheetCnt].Cells[rowCnt, colCnt].CellType as GcDateTimeCellType;
                                    if (cellTypeCellTypeGcDateTime != null)
                                    {
                                        cellTypeCellTypeGcDateTime.Fields.Clear();
                                        cellTypeCellTypeGcDateTime.Fields.AddRange(format);
                                    }
                                }
                            }

                        }


                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Runs in finally so that a suspended layout is resumed even when changing a
                    // format throws; ResumeLayout(true) forces a pending layout.
                    if (!isSuspendLayout)
                    {
                        spread.ResumeLayout(true);
                    }
                }
            }

            #endregion
        }

    }

}
