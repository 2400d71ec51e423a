/*
 * Extension methods that fill a GrapeCity StateColorSet with Normal, Hover, Selected and Disable
 * colors for a named style. Background and border colors are keyed by BackStyle, and icon and text
 * colors by ContentStyle. Every method first calls Initialize, so any state a case does not assign
 * keeps its initialized value. The same BackStyle passed to SetBackStyle and SetBorderStyle yields
 * a matching fill and outline.
 */
using GrapeCity.Win.PlusPak;
using Galvetix.Controls;
using System.Drawing;

namespace Galvetix.Controls
{
    public static class StateColorSetExtention
    {

        public static void SetBackStyle(this StateColorSet colorSet, BackStyle style)
        {
            // 他の App でも変更ないので初期化
            colorSet.Initialize();

            // A BackStyle not listed here leaves the set exactly as Initialize made it.
            switch (style)
            {
                // White background: darker shades as the pointer hovers and the control is
                // selected.
                case BackStyle.White:
                    colorSet.Normal = Color.White;
                    colorSet.Hover = ColorCommon.secondaryColor200;
                    colorSet.Selected = ColorCommon.secondaryColor300;
                    colorSet.Disable = SystemColors.ControlDark;
                    break;
                case BackStyle.Blue:
                    colorSet.Normal = ColorCommon.primaryColor;
                    colorSet.Hover = ColorTranslator.FromHtml("#365BA0");
                    colorSet.Selected = ColorCommon.secondaryColor600;
                    colorSet.Disable = ColorCommon.secondaryColor700;
                    break;
                case BackStyle.Green:
                    colorSet.Normal = ColorTranslator.FromHtml("#5EAC72");
                    colorSet.Hover = ColorTranslator.FromHtml("#77C487");
                    colorSet.Selected = ColorTranslator.FromHtml("#3C8C57");
                    colorSet.Disable = ColorTranslator.FromHtml("#BFD9C7");
                    break;
                case BackStyle.Red:
                    colorSet.Normal = ColorTranslator.FromHtml("#E81123");
                    colorSet.Hover = ColorTranslator.FromHtml("#F1707A");
                    colorSet.Selected = ColorTranslator.FromHtml("#C42B1C");
                    colorSet.Disable = ColorTranslator.FromHtml("#D8A0A0");
                    break;
                // Control uses system colors, so it follows the Windows color scheme.
                case BackStyle.Control:
                    colorSet.Normal = SystemColors.Control;
                    colorSet.Hover = SystemColors.ControlLight;
                    colorSet.Selected = SystemColors.ControlDark;
                    colorSet.Disable = SystemColors.ControlLight;
                    break;
                // Only Normal is set here; Hover, Selected and Disable keep their initialized
                // values.
                case BackStyle.Tranceparent:
                    colorSet.Normal = Color.Transparent;
                    break;
            }

        }
        /// <summary>
        /// Border counterpart of SetBackStyle, using the same BackStyle values.
        /// </summary>
        public static void SetBorderStyle(this StateColorSet colorSet, BackStyle style)
        {
            // 他の App でも変更ないので初期化
            colorSet.Initialize();

            switch (style)
            {
                case BackStyle.White:
                    colorSet.Normal = Color.LightGray;
                    colorSet.Hover = ColorCommon.secondaryColor400;
                    colorSet.Selected = ColorCommon.secondaryColor400;
                    colorSet.Disable = SystemColors.ControlDark;
                    break;
                // The Blue, Green and Red borders all turn black on hover.
                case BackStyle.Blue:
                    colorSet.Normal = ColorTranslator.FromHtml("#416DBF");
                    colorSet.Hover = Color.Black;
                    colorSet.Selected = ColorCommon.secondaryColor300;
                    colorSet.Disable = Color.Black;
                    break;
                case BackStyle.Green:
                    colorSet.Normal = ColorTranslator.FromHtml("#3F8D5B");
                    colorSet.Hover = Color.Black;
                    colorSet.Selected = ColorTranslator.FromHtml("#8FD5A4");
                    colorSet.Disable = ColorTranslator.FromHtml("#BFD9C7");
                    break;
                case BackStyle.Red:
                    colorSet.Normal = ColorTranslator.FromHtml("#CC4444");
                    colorSet.Hover = Color.Black;
                    colorSet.Selected = ColorTranslator.FromHtml("#FF9999");
                    colorSet.Disable = ColorTranslator.FromHtml("#D8A0A0");
                    break;
                case BackStyle.Control:
                    colorSet.Normal = SystemColors.ActiveBorder;
                    colorSet.Hover = SystemColors.Highlight;
                    colorSet.Selected = SystemColors.ControlDarkDark;
                    colorSet.Disable = SystemColors.InactiveBorder;
                    break;
                // As with the background, only Normal is set for Tranceparent.
                case BackStyle.Tranceparent:
                    colorSet.Normal = Color.Transparent;
                    break;
            }

        }
        /// <summary>
        /// Plain styles set only Normal and Disable, so hover and selection keep the initialized
        /// colors; the ToWhite variants switch to white while hovered or selected.
        /// </summary>
        public static void SetIconStyle(this StateColorSet colorSet, ContentStyle style)
        {
            // 他の App でも変更ないので初期化
            colorSet.Initialize();

            switch (style)
            {
                case ContentStyle.Black:
                    colorSet.Normal = Color.Black;
                    colorSet.Disable = Color.Gray;
                    break;
                case ContentStyle.BlackToWhite:
                    colorSet.Normal = Color.Black;
                    colorSet.Hover = Color.White;
                    colorSet.Selected = Color.White;
                    colorSet.Disable = Color.Gray;
                    break;
                case ContentStyle.Blue:
                    colorSet.Normal = ColorTranslator.FromHtml("#416DBF");
                    colorSet.Disable = Color.Gray;
                    break;
                case ContentStyle.BlueToWhite:
                    colorSet.Normal = ColorTranslator.FromHtml("#416DBF");
                    colorSet.Hover = Color.White;
                    colorSet.Selected = Color.White;
                    colorSet.Disable = Color.Gray;
                    break;
                case ContentStyle.White:
                    colorSet.Normal = Color.White;
                    colorSet.Disable = Color.Gray;
                    break;
            }

        }
        /// <summary>
        /// Same pattern as the icon colors, but Disable is not set inside the cases.
        /// </summary>
        public static void SetTextStyle(this StateColorSet colorSet, ContentStyle style)
        {
            // 他の App でも変更ないので初期化
            colorSet.Initialize();

            switch (style)
            {
                case ContentStyle.Black:
                    colorSet.Normal = Color.Black;
                    break;
                case ContentStyle.BlackToWhite:
                    colorSet.Normal = Color.Black;
                    colorSet.Hover = Color.White;
                    colorSet.Selected = Color.White;
                    break;
                case ContentStyle.Blue:
                    colorSet.Normal = ColorTranslator.FromHtml("#416DBF");
                    break;
                case ContentStyle.BlueToWhite:
                    colorSet.Normal = ColorTranslator.FromHtml("#416DBF");
                    colorSet.Hover = Color.White;
                    colorSet.Selected = Color.White;
                    break;
                case ContentStyle.White:
                    colorSet.Normal = Color.White;
                    break;
            }
            // Set after the switch, so every style, including one the switch does not list, gets
            // the system gray for disabled text.
            colorSet.Disable = SystemColors.GrayText;
        }
    }
}
