using System; using System.Collections.Generic; using System.Drawing; using System.IO; using System.Linq; using System.Net.Http; using System.Threading; using System.Threading.Tasks; using System.Windows.Forms; // implicit usings of the .NET 6 Windows Forms SDK
namespace Galvetix.Controls
{
    //色の総合窓口
    public static class ColorCommon
    {
        //プライマリーカラー
        /// <summary>
        /// プライマリーカラー
        /// </summary>
        public static Color primaryColor = ColorTranslator.FromHtml("#416DBF");

        //    サブ1
        //200#F0F3FA
        //250#E1E6F2
        //300#C8D4EB(基本使わない)
        //400#739FEE
        //600#2A4982
        //700#232541
        /// <summary>
        /// サブ200
        /// </summary>
        public static Color secondaryColor200 = ColorTranslator.FromHtml("#F0F3FA");
        /// <summary>
        /// サブ250
        /// </summary>
        public static Color secondaryColor250 = ColorTranslator.FromHtml("#E1E6F2");
        /// <summary>
        /// サブ300
        /// </summary>
        public static Color secondaryColor300 = ColorTranslator.FromHtml("#C8D4EB");
        /// <summary>
        /// サブ400
        /// </summary>
        public static Color secondaryColor400 = ColorTranslator.FromHtml("#739FEE");
        /// <summary>
        /// サブ600
        /// </summary>
        public static Color secondaryColor600 = ColorTranslator.FromHtml("#2A4982");
        /// <summary>
        /// サブ700
        /// </summary>
        public static Color secondaryColor700 = ColorTranslator.FromHtml("#232541");

        //    サブ2
        /// <summary>
        /// サブ2-1
        /// </summary>
        public static Color tertiaryColor1 = ColorTranslator.FromHtml("#F09A95");
        /// <summary>
        /// サブ2-2
        /// </summary>
        public static Color tertiaryColor2 = ColorTranslator.FromHtml("#B5D35C");
        /// <summary>
        /// サブ2-3
        /// </summary>
        public static Color tertiaryColor3 = ColorTranslator.FromHtml("#DC4646");

        //    シグナル
        //成功	5EAC72
        //警告	DA696B
        //注意	E07727
        /// <summary>
        /// 成功
        /// </summary>
        public static Color Success = ColorTranslator.FromHtml("#5EAC72");
        /// <summary>
        /// 失敗
        /// </summary>
        public static Color Error = ColorTranslator.FromHtml("#DA696B");
        /// <summary>
        /// 注意
        /// </summary>
        public static Color Caution = ColorTranslator.FromHtml("#E07727");

        //    スプレッドの操作に使う色
        //アクティブセルハイライト	F0F3FA
        //アクティブセル	E3E3E3
        /// <summary>
        /// アクティブセルハイライト
        /// </summary>
        public static Color SpreadHighlightColor = ColorTranslator.FromHtml("#F0F3FA");
        /// <summary>
        /// アクティブセル
        /// </summary>
        public static Color SpreadSelectColor = ColorTranslator.FromHtml("#E3E3E3");
    }
}
