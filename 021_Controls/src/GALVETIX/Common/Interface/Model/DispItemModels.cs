using System.Collections.Generic;

namespace Galvetix.Common.Interface.Model
{
    /// <summary>A saved display-item setting (表示項目設定) of a list.</summary>
    public class DispItemSetModel
    {
        public int 表示項目設定SEQ { get; set; }
        public string 表示項目設定名称 { get; set; }
        public string プログラムID { get; set; }
        public string リストID { get; set; }
        /// <summary>"1" for the setting applied to the list.</summary>
        public string 適用フラグ { get; set; }
        public string デフォルト有無 { get; set; }
        public string 削除フラグ { get; set; }
        public List<DispItemSetDtlModel> dispItemSetDtlModelList { get; set; }
    }

    /// <summary>One column of a saved setting: its position and whether it is shown.</summary>
    public class DispItemSetDtlModel
    {
        public int 表示項目設定SEQ { get; set; }
        public string プログラムID { get; set; }
        public string リストID { get; set; }
        public string 表示項目ID { get; set; }
        public int 表示順 { get; set; }
        /// <summary>"1" shown, "0" hidden.</summary>
        public string 表示フラグ { get; set; }
        public DispItemBasicModel dispItemBasicModel { get; set; }
    }

    /// <summary>A column of a list as registered for the settings (表示項目基本).</summary>
    public class DispItemBasicModel
    {
        public string プログラムID { get; set; }
        public string リストID { get; set; }
        public string 表示項目ID { get; set; }
        public string 項目名称 { get; set; }
        public string カテゴリーID { get; set; }
        public string カテゴリー名称 { get; set; }
        public string フィールド名称 { get; set; }
        public int 表示順 { get; set; }
        public string 表示フラグ { get; set; }
        public string 削除フラグ { get; set; }
    }
}
