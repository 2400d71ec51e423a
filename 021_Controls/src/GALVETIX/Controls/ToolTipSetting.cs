/*
 * Builds the Japanese tooltip text that describes what an input control accepts, and applies fixed
 * display timings to a WinForms ToolTip. GetToolTipMessage picks a description branch from the
 * ControlType. TEXTBOX turns a format string of marker characters into labels, NUMBER describes
 * sign, digit counts and limits, DATE describes the display format, and POSTNUMBER uses fixed
 * text. Each branch fills up to three pieces (main description, character-count suffix, extra
 * line), which a shared tail joins with the caller's input message and a required-field note. The
 * private Is* helpers only test which marker characters a format string contains.
 */
using GrapeCity.Framework.InputMan;
using GrapeCity.Win.Editors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static Galvetix.Common.NsConvert;
using static Galvetix.Controls.ToolTipSetting;

namespace Galvetix.Controls
{
    /// <summary>
    /// ツールチップ表示設定クラス
    /// </summary>
    public class ToolTipSetting
    {
        /// <summary>
        /// ツールチップの表示を設定
        /// </summary>
        /// <param name="toolTip">ToolTipオブジェクト</param>
        /// <remarks>画面初期化時に呼出 各操作前に表示する必要がある</remarks>
        public static void SetToolTipSetting(ToolTip toolTip)
        {
            // Zero delays make the tip appear at once on hover and again at once when moving
            // between controls.
            toolTip.InitialDelay = 0;
            toolTip.ReshowDelay = 0;
            // Value is in milliseconds, so the tip stays visible for 10 seconds.
            toolTip.AutoPopDelay = 10000;
            // Lets tips show even when the owning form is not the active window.
            toolTip.ShowAlways = true;
        }

        /// <summary>
        /// ツールチップに表示するメッセージを取得
        /// </summary>
        /// <param name="type"></param>
        /// <param name="model"></param>
        /// <param name="inputmsg"></param>
        /// <returns></returns>
        public static string GetToolTipMessage(ControlType type, ToolTipDataModel model, string inputmsg)
        {
            // result is the final text, and bscmsg is the main description line. width is an extra
            // trailing line (multi-line note or postcode search hint), and msg is the
            // character-count suffix.
            string result = "";
            string bscmsg = "";
            string width = "";
            string msg = "";

            // numline holds the comma-separated parts of the numeric display format.
            List<string> numline = [];
            // symbol records that '^' was seen, which makes the closing text "を除く）" instead of
            // "のみ".
            bool symbol = false;
            // isend is true only while the first character of the format is being processed.
            bool isend = true;
            // lastexp is true right after '^' was appended, so the next label is written without a
            // leading comma.
            bool lastexp = false;

            switch (type)
            {
                case ControlType.TEXTBOX:
                    //テキストボックス
                    if (model.複数行)
                    {
                        // Stored in width so it ends up on its own line after the description.
                        width = "複数行";
                    }
                    // 最大文字数
                    if (toInt(model.最大文字数) != 0)
                    {
                        msg = $"{model.最大文字数}文字";
                    }
                    // 文字入力
                    if (toString(model.テキスト書式) != "")
                    {
                        // The combined groups are tested from widest to narrowest, and each one
                        // strips its markers from the format. Without this order "Aa9@" would be
                        // described again as 英数字 and 英字. For example, "Aa9" skips this block,
                        // matches the next one to give "英数字", and leaves an empty format, so the
                        // final text is "英数字のみ".
                        if (IsAlpha(model.テキスト書式) && IsNum(model.テキスト書式) && IsSymbol(model.テキスト書式))
                        {
                            if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                            bscmsg += "英数字記号";
                            // The stripped format is written back to model.テキスト書式, so the
                            // character loop below only sees markers that no group has claimed.
                            model.テキスト書式 = model.テキスト書式.Replace("Ａ", "");
                            model.テキスト書式 = model.テキスト書式.Replace("A", "");
                            model.テキスト書式 = model.テキスト書式.Replace("ａ", "");
                            model.テキスト書式 = model.テキスト書式.Replace("a", "");
                            model.テキスト書式 = model.テキスト書式.Replace("９", "");
                            model.テキスト書式 = model.テキスト書式.Replace("9", "");
                            model.テキスト書式 = model.テキスト書式.Replace("＠", "");
                            model.テキスト書式 = model.テキスト書式.Replace("@", "");
                        }
                        if (IsAlpha(model.テキスト書式) && IsNum(model.テキスト書式))
                        {

                            if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                            bscmsg += "英数字";
                            model.テキスト書式 = model.テキスト書式.Replace("Ａ", "");
                            model.テキスト書式 = model.テキスト書式.Replace("A", "");
                            model.テキスト書式 = model.テキスト書式.Replace("ａ", "");
                            model.テキスト書式 = model.テキスト書式.Replace("a", "");
                            model.テキスト書式 = model.テキスト書式.Replace("９", "");
                            model.テキスト書式 = model.テキスト書式.Replace("9", "");
                        }
                        if (IsAlpha(model.テキスト書式))
                        {
                            if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                            bscmsg += "英字";
                            model.テキスト書式 = model.テキスト書式.Replace("Ａ", "");
                            model.テキスト書式 = model.テキスト書式.Replace("A", "");
                            model.テキスト書式 = model.テキスト書式.Replace("ａ", "");
                            model.テキスト書式 = model.テキスト書式.Replace("a", "");
                        }
                        // IsKana needs both a K/N marker and a J/G marker. All six of those
                        // markers are then removed, so none of them is also labelled singly below.
                        if (IsKana(model.テキスト書式))
                        {
                            if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                            bscmsg += "かな文字";
                            model.テキスト書式 = model.テキスト書式.Replace("Ｋ", "");
                            model.テキスト書式 = model.テキスト書式.Replace("K", "");
                            model.テキスト書式 = model.テキスト書式.Replace("Ｎ", "");
                            model.テキスト書式 = model.テキスト書式.Replace("N", "");
                            model.テキスト書式 = model.テキスト書式.Replace("Ｊ", "");
                            model.テキスト書式 = model.テキスト書式.Replace("Ｇ", "");
                        }
                        // Each remaining marker adds its own label, joined with commas. Characters
                        // not listed in the switch add nothing, but they still clear isend.
                        foreach (char c in model.テキスト書式)
                        {

                            switch (c)
                            {
                                case 'A':
                                case 'Ａ':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "英字(大文字)";
                                    lastexp = false;
                                    break;
                                case 'a':
                                case 'ａ':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "英字(小文字)";
                                    lastexp = false;
                                    break;
                                case 'K':
                                case 'N':
                                case 'Ｋ':
                                case 'Ｎ':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "カタカナ";
                                    lastexp = false;
                                    break;
                                case '9':
                                case '９':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "数字";
                                    lastexp = false;
                                    break;
                                case '#':
                                case '＃':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "数字及び関連記号";
                                    lastexp = false;
                                    break;
                                case '@':
                                case '＠':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "記号";
                                    lastexp = false;
                                    break;
                                case 'B':
                                case 'Ｂ':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "2進数（0または1）";
                                    lastexp = false;
                                    break;
                                case 'x':
                                case 'Ｘ':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "16進数（0～9、A～F）";
                                    lastexp = false;
                                    break;
                                case 'Ｇ':
                                case 'Ｊ':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "ひらがな";
                                    lastexp = false;
                                    break;
                                case 'Ｚ':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "全角文字";
                                    lastexp = false;
                                    break;
                                case 'Ｄ':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "全角文字(特殊文字を除く)";
                                    lastexp = false;
                                    break;
                                case 'H':
                                    if (bscmsg != "" && !lastexp) { bscmsg += ","; }
                                    bscmsg += "半角文字";
                                    lastexp = false;
                                    break;
                                // '^' does not reset symbol later, so every label after it falls
                                // inside the "を除く）" part.
                                case '^':
                                    symbol = true;
                                    bscmsg += "のみ（";
                                    lastexp = true;
                                    break;
                            }
                            // When '^' is the first character of the format, everything gathered
                            // so far is cleared, including any group label and the "のみ（" just
                            // appended.
                            if (isend && symbol) { bscmsg = ""; }
                            isend = false;
                        }

                        // If the format ends with '^', lastexp is still true and no closing text
                        // is added.
                        if (!lastexp)
                        {
                            // For example, the format "９" alone gives "数字" and then "数字のみ".
                            bscmsg += symbol ? "を除く）" : "のみ";
                        }
                    }
                    break;
                case ControlType.NUMBER:
                    //数値入力
                    switch (model.符号状態)
                    {
                        case ValueSignControl.Positive:
                            bscmsg = "正数";
                            break;
                        case ValueSignControl.Negative:
                            bscmsg = "負数";
                            break;
                        default:
                            bscmsg = "数字";
                            break;
                    }
                    if (toString(model.数字表示書式) != "")
                    {

                        // The decimal-point check runs only when the format has more than four
                        // comma-separated parts. The last three parts are dropped, and the rest
                        // are searched for '.'. For example, "a,b.c,d,e,f" keeps "a" and "b.c" and
                        // appends （小数点あり） once.
                        numline = model.数字表示書式.Split(',').ToList();
                        if (numline.Count > 4)
                        {
                            numline = numline.Take(numline.Count - 3).ToList();
                            for (int i = 0; i <= numline.Count - 1; i += 1)
                            {
                                if (numline[i].IndexOf(".") != -1)
                                {
                                    bscmsg += "（小数点あり）";
                                    break;
                                }
                            }
                        }
                    }
                    // Each limit below is added only when toInt gives a non-zero (or positive, for
                    // digit counts) value. The texts are separated by full-width spaces.
                    if (toInt(model.整数桁数) > 0)
                    {
                        bscmsg += $"　整数部{model.整数桁数}桁";
                    }
                    if (toInt(model.小数桁数) > 0)
                    {
                        bscmsg += $"　小数部{model.小数桁数}桁";
                    }
                    if (toInt(model.最大値) != 0)
                    {
                        bscmsg += $"　最大値{model.最大値}";
                    }
                    if (toInt(model.最小値) != 0)
                    {
                        bscmsg += $"　最小値{model.最小値}";
                    }
                    break;
                case ControlType.DATE:
                    bscmsg = "日付";
                    // A custom year format replaces the whole date description with the custom
                    // string, without parentheses.
                    if (model.年表示書式 == YearDisplayType.Custom)
                    {
                        bscmsg += model.カスタム書式;
                    }
                    else
                    {
                        // Display types not listed here leave just "日付".
                        switch (model.日付表示書式)
                        {
                            case DateDisplayType.YearMonthDay:
                                bscmsg += $"（{model.日付表示書式_年}{model.日付表示書式_月}{model.日付表示書式_日}）";
                                break;
                            case DateDisplayType.YearMonth:
                                bscmsg += "（" + model.日付表示書式_年 + model.日付表示書式_月 + "）";
                                break;
                            case DateDisplayType.MonthDay:
                                bscmsg += "（" + model.日付表示書式_月 + model.日付表示書式_日 + "）";
                                break;
                            case DateDisplayType.Year:
                                bscmsg += "（" + model.日付表示書式_年 + "）";
                                break;
                            case DateDisplayType.month:
                                bscmsg += "（" + model.日付表示書式_月 + "）";
                                break;
                            case DateDisplayType.day:
                                bscmsg += "（" + model.日付表示書式_日 + "）";
                                break;
                        }
                    }
                    break;
                case ControlType.POSTNUMBER:
                    //郵便番号 mask
                    bscmsg = "数字 7文字（3桁-4桁） 例：123-4567";
                    if (model.検索ボタン表示)
                    {
                        // The search-button hint reuses width, so it is shown on a separate line
                        // after the description.
                        width = "※住所を自動セットするには検索ボタンをクリックしてください。";
                    }
                    break;
                // NONE, like COMBO (which has no case), only gets the shared tail: restriction
                // note, input message and required note.
                case ControlType.NONE:
                    //その他
                    break;

            }
            // Applies to every control type and is appended directly to the main description.
            if (model.特殊文字制限)
            {
                bscmsg += "（特殊文字に制限あり）";
            }
            // Final layout is: inputmsg, then a new line with description plus " " and character
            // count, then a new line with the extra note, then a new line with "※必須入力". For
            // example, inputmsg "氏名", description "全角文字のみ", msg "20文字" and 必須 set give "氏名",
            // "全角文字のみ 20文字", "※必須入力" on three lines.
            result = bscmsg;
            if (msg != "")
            {
                result += result != "" ? " " + msg : msg;
            }
            if (inputmsg != "")
            {
                // The input message is prepended, so it stays first even though it is added after
                // the description.
                result = result != "" ? inputmsg + Environment.NewLine + result : inputmsg;
            }
            if (width != "")
            {
                result += result != "" ? Environment.NewLine + width : width;
            }
            if (model.必須)
            {
                result += result != "" ? Environment.NewLine + "※必須入力" : "※必須入力";
            }

            return result;
        }

        /// <summary>
        /// 特定文字チェック
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private static bool IsAlpha(string val)
        {
            // True only when the format has both an upper-case marker and a lower-case marker, in
            // half-width or full-width form.
            return (val.Contains('Ａ') || val.Contains('A'))
                   && (val.Contains('ａ') || val.Contains('a'));
        }
        /// <summary>
        /// 特定文字チェック
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private static bool IsNum(string val)
        {
            // True when the format contains a digit marker in either width.
            return val.Contains('９') || val.Contains('9');
        }
        /// <summary>
        /// 特定文字チェック
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private static bool IsSymbol(string val)
        {
            // True when the format contains a symbol marker in either width.
            return val.Contains('＠') || val.Contains('@');
        }
        /// <summary>
        ///  特定文字チェック
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private static bool IsKana(string val)
        {
            // True only when the format has a K/N marker together with a full-width J or G marker.
            return (val.Contains('K') || val.Contains('Ｋ') || val.Contains('N') || val.Contains('Ｎ'))
                   && (val.Contains('Ｊ') || val.Contains('Ｇ'));
        }
        /// <summary>
        /// コントロールタイプ
        /// </summary>
        public enum ControlType
        {
            /// <summary>
            /// 日付
            /// </summary>
            DATE,
            /// <summary>
            /// コンボ
            /// </summary>
            COMBO,
            /// <summary>
            /// 数値
            /// </summary>
            NUMBER,
            /// <summary>
            /// テキスト
            /// </summary>
            TEXTBOX,
            /// <summary>
            /// 郵便コード
            /// </summary>
            POSTNUMBER,
            /// <summary>
            /// その他
            /// </summary>
            NONE
        }
    }
}
