/*
 * Rescales a user control and everything inside it to one of three presets. It first undoes the
 * preset last applied to that same control, so repeated calls do not stack. TidyUpScale saves
 * sizes and collects descendants with the three recursive collectors below. It then scales the
 * whole tree with Control.Scale and sets fonts by control type, or through a public
 * ChangeFont(float) method found by reflection. Next it zooms each spread sheet, and finally puts
 * back spread widths and the user control's own outer size. The preset applied to each control is
 * kept in a weak table, so an entry goes away once its control is collected.
 */
using System; using System.Collections.Generic; using System.Drawing; using System.IO; using System.Linq; using System.Net.Http; using System.Threading; using System.Threading.Tasks; // implicit usings of the .NET 6 Windows Forms SDK
using GrapeCity.Win.Buttons;
using GrapeCity.Win.Containers;
using GrapeCity.Win.Editors;
using Galvetix.Controls.UI.MessageBox;
using System.Reflection;
using System.Windows.Forms;

namespace Galvetix.Controls
{
    /// <summary>
    /// Rescales a user control between three presets and undoes the preset previously applied to
    /// that same control first.
    /// </summary>
    public class DisplayTidyUp
    {
        /// <summary>
        /// These are the size factors for each preset. Medium is 1, so applying Medium after the
        /// undo step leaves every size at its unscaled value.
        /// </summary>
        private const float smallScale = 0.8f;
        private const float mediumScale = 1f;
        private const float largeScale = 1.2f;

        /// <summary>
        /// These point sizes replace each control's font size outright instead of multiplying it,
        /// so Small, Medium and Large always end at 8, 12 and 15 points whatever the font was
        /// before.
        /// </summary>
        private const int smallFontSize = 8;
        private const int mediumFontSize = 12;
        private const int largeFontSize = 15;

        public enum ScaleSize
        {
            ScaleSmall,
            ScaleMedium,
            ScaleLarge
        }

        /// <summary>
        /// The preset last applied by TidyUpScale, to whichever control. It starts at Medium.
        /// </summary>
        public static ScaleSize currentScale = ScaleSize.ScaleMedium;
        /// <summary>
        /// The preset last applied to each control. The undo step reads it; a control not yet
        /// scaled has none and counts as Medium, which needs no undo.
        /// </summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<UserControl, object> appliedScale = new System.Runtime.CompilerServices.ConditionalWeakTable<UserControl, object>();
        /// <summary>
        /// The target must not be null, because its Size is read before anything else. Calling it
        /// twice with the same preset gives the same layout, since the undo step runs first.
        /// </summary>
        public static void TidyUpScale(UserControl target, ScaleSize scale)
        {

            float factor;

            List<Control> ctlst = new List<Control>();
            List<FarPoint.Win.Spread.FpSpread> fplst = new List<FarPoint.Win.Spread.FpSpread>();
            List<Panel> pnlst = new List<Panel>();
            float fontsize;

            Dictionary<FarPoint.Win.Spread.FpSpread, Size> fpdct = new Dictionary<FarPoint.Win.Spread.FpSpread, Size>();
            Dictionary<Panel, Size> pndct = new Dictionary<Panel, Size>();

            Size baseUc;
            baseUc = new Size();

            //UserConのサイズ
            baseUc = target.Size;

            //ユーザーコントロール内のコントロール格納
            ctlst = GetAllControls(target);
            //スプレッドだけ格納
            fplst = GetAllFpSpreads(target);
            //パネルだけ代入
            foreach (Panel pn in GetAllPanels(target))
            {
                pndct[pn] = pn.Size;
            }
            //スプレッドのサイズ格納
            foreach (FarPoint.Win.Spread.FpSpread fp in fplst)
            {
                // These widths are written back after scaling. Heights are not restored, so
                // spreads keep their scaled height.
                fpdct[fp] = fp.Size;
            }


            //スケールサイズによって倍率決定
            switch (scale)
            {
                case ScaleSize.ScaleSmall:
                    factor = DisplayTidyUp.smallScale;
                    fontsize = smallFontSize;
                    break;
                case ScaleSize.ScaleMedium:
                    factor = mediumScale;
                    fontsize = mediumFontSize;
                    break;
                case ScaleSize.ScaleLarge:
                    factor = largeScale;
                    fontsize = largeFontSize;
                    break;
                // A value outside the enum, such as a cast integer, falls back to the Medium
                // factor and font size.
                default:
                    factor = DisplayTidyUp.mediumScale;
                    fontsize = mediumFontSize;
                    break;
            }

            //大きさも戻してそこからまた
            
            object applied;
            // This reads the preset last stored for this control. Small was 0.8, and 0.8 × 1.25 =
            // 1.0, so the control is back to its unscaled size. Large was 1.2, and 1.2 × 0.83 =
            // 0.996, so the control comes back to about its unscaled size. Medium, or no entry
            // yet, needs no undo.
            switch (appliedScale.TryGetValue(target, out applied) ? (ScaleSize)applied : ScaleSize.ScaleMedium) 
            {
                case ScaleSize.ScaleSmall:
                    target.Scale(new System.Drawing.SizeF(1.25F, 1.25F));
                    break;
                case ScaleSize.ScaleLarge:
                    target.Scale(new System.Drawing.SizeF(0.83F, 0.83F));
                    break;
            }

            //ユーザーコントロールの大きさ倍率弄る
            target.Scale(new System.Drawing.SizeF(factor, factor));


            // Each listed Gc type gets a new Font with the same family and style at the preset
            // size, then continues to the next control, so ChangeFont is only looked up for other
            // types. For example, a 9pt bold GcTextBox becomes 15pt bold under Large.
            foreach (Control control in ctlst)
            {

                if (control is GcTextBox)
                {

                    control.Font = new Font(control.Font.FontFamily, fontsize, control.Font.Style);
                    continue;
                }
                else if (control is GcDate)
                {
                    control.Font = new Font(control.Font.FontFamily, fontsize, control.Font.Style);
                    continue;
                }
                else if (control is GcRadioGroupBox)
                {
                    //radioなら項目だけ触る
                    foreach (RadioButtonItem item in ((GcRadioGroupBox)control).Items)
                    {
                        // The group box's own font is left alone. Each item gets the box's family
                        // and style at the preset size.
                        item.Font = new Font(control.Font.FontFamily, fontsize, control.Font.Style);
                    }
                    continue;
                }
                else if (control is GcRadioButton)
                {
                    control.Font = new Font(control.Font.FontFamily, fontsize, control.Font.Style);
                    continue;
                }
                else if (control is GcButton)
                {
                    control.Font = new Font(control.Font.FontFamily, fontsize, control.Font.Style);
                    continue;
                }
                else if (control is GcCheckBox)
                {
                    control.Font = new Font(control.Font.FontFamily, fontsize, control.Font.Style);
                    continue;
                }


                // Any other control, such as a nested user control whose contents the collectors
                // skip, can take part by exposing a public ChangeFont method with one float
                // parameter. The preset size is passed as a boxed float; controls without that
                // method keep their font.
                MethodInfo func = control.GetType().GetMethod("ChangeFont", new Type[] { typeof(float) });
                //関数持ってたらサイズ調整
                if (func != null)
                {
                    func?.Invoke(control, new object[] { fontsize });
                }
            }




            //別途スプレッドのサイズを調整しないとアカン
            foreach (FarPoint.Win.Spread.FpSpread fp in fplst)
            {

                //倍率の適用だけでスプレッドのFontとかが全部強制変更されるようだ
                fp.ActiveSheet.ZoomFactor = factor;
            }

            //スプレッドの列ズレ調整
            foreach (FarPoint.Win.Spread.FpSpread fp in fpdct.Keys)
            {
                // This keeps the scaled height but restores the saved width. For example, a
                // 400×200 spread under Large becomes 480×240 from Scale, then 400×240 here.
                fp.Size = new Size(fpdct[fp].Width, fp.Size.Height);
            }

            //サイズを戻す
            target.Size = baseUc;

            // Must be updated last, because the next call on this control undoes this value.
            currentScale = scale;
            // ConditionalWeakTable.Add throws when the key already exists, so any old entry is
            // removed first. The boxed preset stored here is what the undo step reads on the next
            // call for this control.
            appliedScale.Remove(target);
            appliedScale.Add(target, scale);

            return;
        }

        /// <summary>
        /// 保有している全てのコントロールを格納するメソッド
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="recursive">無効</param>
        /// <returns></returns>
        public static List<Control> GetAllControls(Control parent, bool recursive = false)
        {
            // This is a pre-order walk: each child is added before its own descendants. The top
            // call adds every direct child. Deeper calls pass true, and there a control whose
            // parent is a UserControl is neither added nor walked into. For example, target >
            // Panel > TextBox lists Panel then TextBox, while target > Panel > ucX > Label lists
            // only Panel and ucX.
            List<Control> controls = new List<Control>();

            foreach (Control control in parent.Controls)
            {
                //rucursiveがtrueなら、かつparentとUserControlだった場合、Controlsコレクションに追加しない
                if (!recursive || !(control.Parent is UserControl))
                {
                    controls.Add(control);
                }

                //Controls属性が空じゃないなら再帰でやっつける
                if (control.HasChildren)
                {
                    //rucursiveがtrueなら、かつparentとUserControlだった場合、Controlsコレクションに追加しない
                    if (!recursive || !(control.Parent is UserControl))
                    {
                        //再起でやるー
                        controls.AddRange(GetAllControls(control, true));
                    }
                }
            }

            //Ret
            return controls;
            
        }

        /// <summary>
        /// 保有しているスプレッドだけ格納するメソッド
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="recursive">無効</param>
        /// <returns></returns>
        public static List<FarPoint.Win.Spread.FpSpread> GetAllFpSpreads(Control parent, bool recursive = false)
        {
            // This uses the same walk and UserControl rule as GetAllControls but adds only
            // FpSpread instances. Containers of other types are still walked into.
            List<FarPoint.Win.Spread.FpSpread> controls = new List<FarPoint.Win.Spread.FpSpread>();

            foreach (Control control in parent.Controls)
            {
                //キャスト
                FarPoint.Win.Spread.FpSpread fp = control as FarPoint.Win.Spread.FpSpread;
                //Nullチェックしながら
                if (fp != null)
                {

                    //rucursiveがtrueなら、かつparentとUserControlだった場合、Controlsコレクションに追加しない
                    if (!recursive || !(control.Parent is UserControl))
                    {
                        controls.Add(fp);
                    }
                }
                //Controls属性が空じゃないなら再帰でやっつける
                if (control.HasChildren)
                {
                    //rucursiveがtrueなら、かつparentとUserControlだった場合、Controlsコレクションに追加しない
                    if (!recursive || !(control.Parent is UserControl))
                    {
                        //再起でやるー
                        controls.AddRange(GetAllFpSpreads(control, true));
                    }
                }
            }

            //Ret
            return controls;

        }


        //UIC内のパネルだけ格納するやつ

        public static List<Panel> GetAllPanels(Control parent, bool recursive = false)
        {
            // This is the same walk again, keeping Panel instances. Types deriving from Panel,
            // such as FlowLayoutPanel and TableLayoutPanel, also pass the as-cast.
            List<Panel> controls = new List<Panel>();

            foreach (Control control in parent.Controls)
            {
                //キャスト
                Panel fp = control as Panel;
                //Nullチェックしながら
                if (fp != null)
                {

                    //rucursiveがtrueなら、かつparentとUserControlだった場合、Controlsコレクションに追加しない
                    if (!recursive || !(control.Parent is UserControl))
                    {
                        controls.Add(fp);
                    }
                }
                //Controls属性が空じゃないなら再帰でやっつける
                if (control.HasChildren)
                {
                    //rucursiveがtrueなら、かつparentとUserControlだった場合、Controlsコレクションに追加しない
                    if (!recursive || !(control.Parent is UserControl))
                    {
                        //再起でやるー
                        controls.AddRange(GetAllPanels(control, true));
                    }
                }
            }

            //Ret
            return controls;

        }

    }


}
