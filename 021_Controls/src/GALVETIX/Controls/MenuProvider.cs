/*
 * Builds a menu table for a feature key from a list supplied by a registered callback. Register
 * stores a getter per key, and GetMenuList calls it on each request. The getter's (type code,
 * title) pairs become rows with sequential menu numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Galvetix.Controls
{
    public class MenuProvider
    {
        /// <summary>
        /// Single shared instance; the constructor is private, so callers go through Instance.
        /// </summary>
        private static readonly MenuProvider _instance = new();

        /// <summary>
        /// Type codes stored in the first column of each row.
        /// </summary>
        public static class ListType
        {
            public const string TYPE_TITLE = "0";
            public const string TYPE_PARENT = "1";
            public const string TYPE_CHILD = "2";
            public const string TYPE_LINEH = "3";
            public const string TYPE_SPACEH = "4";
            public const string TYPE_LINEV = "5";
            public const string TYPE_SPACEV = "6";
        }

        private MenuProvider()
        {

        }

        public static MenuProvider Instance => _instance;

        /// <summary>
        /// Registering a key again replaces its earlier getter.
        /// </summary>
        private readonly Dictionary<string, Func<List<(string, string)>>> _providers = [];


        public void Register(string feature, Func<List<(string, string)>> getter)
        {
            _providers[feature] = getter;
        }

        /// <summary>
        /// グループメニュー一覧情報をキーに応じて切り替え
        /// </summary>
        /// <returns></returns>
        public DataTable GetMenuList(string feature)
        {
            var dt = new DataTable();

            // 画面IDに応じてポリモーフィズムで情報を切り替え
            _providers.TryGetValue(feature, out var menuProvider);

            if (menuProvider != null)
            {
                dt = GetMenuDataTable(menuProvider());
            }
            return dt;
        }

        private DataTable GetMenuDataTable(List<(string, string)> list)
        {
            var dt = new DataTable();
            dt.Columns.Add("メニュー区分", typeof(string));
            dt.Columns.Add("メニュータイトル", typeof(string));
            dt.Columns.Add("メニュー番号", typeof(string));

            int menuNo = 1;
            for (int i = 0; i < list.Count; i++)
            {
                var row = dt.NewRow();
                row["メニュー区分"] = list[i].Item1;
                row["メニュータイトル"] = list[i].Item2;
                // Only parent and child rows are numbered, as two digits; e.g. types title,
                // parent, child, line, child give 00, 01, 02, 00, 03. Past 99 the number has three
                // digits.
                if (list[i].Item1 == ListType.TYPE_PARENT || list[i].Item1 == ListType.TYPE_CHILD)
                {
                    row["メニュー番号"] = $"{menuNo:D2}";
                    menuNo++;
                }
                else
                {
                    row["メニュー番号"] = "00";
                }

                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
