/*
 * Wraps GcLabel text by inserting line breaks, and sizes labels to the wrapped text. The three
 * wrapping methods split text character by character, with no regard for word boundaries.
 * InsertLineBreaks uses a fixed count, InsertLineBreaksByCharaCount estimates a count from font
 * size, and InsertLineBreaksByWidth measures each candidate line with GDI+. AdjustLabelSize and
 * AdjustLabelByCharaCount write the wrapped text back into the label and then size the label from
 * a fresh measurement.
 */
using GrapeCity.Win.Buttons;
using System;
using System.Drawing;
using System.Text;

namespace Galvetix.Controls
{
    public static class LabelUtil
    {
        /// <summary>
        /// 指定した文字数で改行を挿入した文字列を返します。
        /// </summary>
        /// <param name="text">元の文字列</param>
        /// <param name="charsPerLine">1行あたりの文字数</param>
        /// <returns>改行が挿入された文字列</returns>
        public static string InsertLineBreaks(string text, int charsPerLine)
        {
            // Null or empty text comes back unchanged.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                sb.Append(text[i]);
                // 指定の文字数ごとに改行を挿入
                if ((i + 1) % charsPerLine == 0)
                {
                    sb.Append(Environment.NewLine);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 指定したGcLabelに対して、最大幅を基準に折り返し改行を挿入した文字列を返します。
        /// 折り返し時に、1行あたりの文字数は (GcLabelの最大幅 / フォントサイズ) として概算します。
        /// </summary>
        /// <param name="label">GcLabel</param>
        /// <param name="maxWidth">GcLabelの最大幅（ピクセル単位）</param>
        /// <returns>折り返し改行が挿入された文字列</returns>
        public static string InsertLineBreaksByCharaCount(GcLabel label, int maxWidth)
        {
            if (string.IsNullOrEmpty(label.Text))
            {
                return label.Text;
            }

            // 1行あたりの文字数は、ラベルの最大幅をフォントサイズで割って概算
            int charLimit = (int)(maxWidth / label.Font.Size);
            StringBuilder result = new StringBuilder();
            string currentLine = "";

            // 1文字ずつ処理し、現在の行に文字を追加した際の文字数が charLimit を超えないかチェック
            foreach (char c in label.Text)
            {
                string testLine = string.Concat(currentLine, c.ToString());
                // Because the test is >=, a line breaks when the candidate reaches charLimit, so
                // emitted lines hold at most charLimit-1 characters, e.g. 15 for 16; with
                // charLimit 1 or less, the first character produces an empty leading line.
                if ((testLine).Length >= charLimit)
                {
                    result.AppendLine(currentLine);
                    currentLine = c.ToString();
                }
                else
                {
                    currentLine = testLine;
                }
            }

            if (!string.IsNullOrEmpty(currentLine))
            {
                result.AppendLine(currentLine);
            }

            // TrimEnd drops the newline left by the last AppendLine, along with any trailing
            // whitespace from the original text.
            return result.ToString().TrimEnd();
        }

        /// <summary>
        /// 指定したGcLabelに対して、最大幅を基準に折り返し改行を挿入した文字列を返します。
        /// 折り返し時に、Graphics.MeasureStringを用いて各行の実際の幅を測定して判断します。
        /// </summary>
        /// <param name="label">GcLabel</param>
        /// <param name="maxWidth">GcLabelの最大幅（ピクセル単位）</param>
        /// <returns>折り返し改行が挿入された文字列</returns>
        public static string InsertLineBreaksByWidth(GcLabel label, int maxWidth)
        {
            if (string.IsNullOrEmpty(label.Text))
            {
                return label.Text;
            }

            string displayText;
            using (Graphics g = label.CreateGraphics())
            {
                StringBuilder result = new StringBuilder();
                string currentLine = "";

                foreach (char c in label.Text)
                {
                    string testLine = string.Concat(currentLine, c.ToString());
                    // The whole candidate line is measured again for each character, so the cost
                    // grows with line length.
                    SizeF size = g.MeasureString(testLine, label.Font);

                    // 文字列の幅がラベルの最大幅を超える場合は、現在の行を改行（折り返し）して終了する
                    if (size.Width > maxWidth)
                    {
                        result.AppendLine(currentLine);
                        currentLine = c.ToString();
                    }
                    else
                    {
                        currentLine = testLine;
                    }
                }

                if (!string.IsNullOrEmpty(currentLine))
                {
                    result.AppendLine(currentLine);
                }

                displayText = result.ToString().TrimEnd();
            }
            return displayText;
        }


        /// <summary>
        /// これより小さくならない幅 
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        public static SizeF GetTextSize(GcLabel label)
        {
            using (Graphics g = label.CreateGraphics())
            {
                // label.Width is passed as the wrap width, so the returned height reflects
                // wrapping at the label's current width.
                return g.MeasureString(label.Text, label.Font, label.Width);
            }
        }

        public static void AdjustLabelSize(GcLabel label, int maxWidth)
        {
            // The text is replaced first so that the measurement below sees the inserted breaks;
            // width is then fixed to maxWidth and height rounded up.
            label.Text = InsertLineBreaksByWidth(label, maxWidth);
            using (Graphics g = label.CreateGraphics())
            {
                SizeF finalSize = g.MeasureString(label.Text, label.Font, maxWidth);
                label.Width = maxWidth;
                label.Height = (int)Math.Ceiling(finalSize.Height);
            }
        }

        public static void AdjustLabelByCharaCount(GcLabel label, int charaCount)
        {
            label.Text = InsertLineBreaks(label.Text, charaCount);
            using (Graphics g = label.CreateGraphics())
            {
                // MeasureString をフォント幅基準で計算（必要なら）
                int maxWidth = (int)(g.MeasureString("あ", label.Font).Width * charaCount);

                SizeF finalSize = g.MeasureString(label.Text, label.Font, maxWidth);
                // Width shrinks to fit the text but never exceeds the cap.
                label.Width = Math.Min((int)Math.Ceiling(finalSize.Width), maxWidth);
                label.Height = (int)Math.Ceiling(finalSize.Height);
            }
        }

    }
}
