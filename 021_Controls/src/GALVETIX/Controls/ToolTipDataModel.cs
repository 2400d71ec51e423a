using GrapeCity.Win.Editors;

namespace Galvetix.Controls
{
    /// <summary>The input rules of a field that ToolTipSetting turns into its tooltip text.</summary>
    public class ToolTipDataModel
    {
        public bool 必須 { get; set; }
        public bool 特殊文字制限 { get; set; }
        public bool 複数行 { get; set; }
        public int 最大文字数 { get; set; }
        public LengthUnit 文字数単位 { get; set; }
        public string テキスト書式 { get; set; }
        public string 数字表示書式 { get; set; }
        public int 整数桁数 { get; set; }
        public int 小数桁数 { get; set; }
        public decimal 最大値 { get; set; }
        public decimal 最小値 { get; set; }
        public ValueSignControl 符号状態 { get; set; }
        public DateDisplayType 日付表示書式 { get; set; }
        public string 日付表示書式_年 { get; set; }
        public string 日付表示書式_月 { get; set; }
        public string 日付表示書式_日 { get; set; }
        public YearDisplayType 年表示書式 { get; set; }
        public string カスタム書式 { get; set; }
        public bool 検索ボタン表示 { get; set; }
    }
}
