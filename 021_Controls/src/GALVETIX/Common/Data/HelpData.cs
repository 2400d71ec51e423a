using System;
using System.Linq;
using System.Threading.Tasks;
using Galvetix.Controls.UI;

namespace Galvetix.Common.Data
{
    /// <summary>One row of the help master (ヘルプマスタ).</summary>
    public class HelpDataModel
    {
        public string ヘルプID { get; set; }
        public int 連番 { get; set; }
        /// <summary>"1" text shown in a dialog, "2" URL, "3" file.</summary>
        public string ヘルプ表示区分 { get; set; }
        public string 件名 { get; set; }
        public string 内容 { get; set; }
        public DateTime 公開日時 { get; set; }
        public DateTime 終了日時 { get; set; }
        public string 備考 { get; set; }
        public int 並び順 { get; set; }
        public string 有効フラグ { get; set; }
        public string 削除フラグ { get; set; }
        public DateTime 削除日時 { get; set; }
        public string 削除者ID { get; set; }
        public DateTime 作成日時 { get; set; }
        public string 作成者ID { get; set; }
        public DateTime 更新日時 { get; set; }
        public string 更新者ID { get; set; }
    }

    /// <summary>Help content of the input fields' "i" icons.</summary>
    public static class HelpData
    {
        /// <summary>Develop mode: the help icon opens the help manager tool instead of the help.</summary>
        public static bool isDevelop;

        /// <summary>What NsConvert.toDateTime gives for an empty date: no end date.</summary>
        private static readonly DateTime NoDate = new DateTime(1800, 1, 1);

        /// <summary>
        /// The first valid, published row for the help ID (by display order), or null when there is
        /// none or no data provider is set.
        /// </summary>
        public static HelpDataModel GetTargetHelpData(string helpId)
        {
            if (HelpManager.dbProvider == null || string.IsNullOrEmpty(helpId)) return null;
            var table = Task.Run(() => clsHelpManager.GetHelpContent(helpId)).Result;
            if (table == null) return null;
            DateTime now = DateTime.Now;
            return clsHelpManager.SetHelpModelList(table).FirstOrDefault(m => m.有効フラグ == "1"
                && m.公開日時 <= now && (m.終了日時 <= NoDate || now <= m.終了日時));
        }
    }
}
