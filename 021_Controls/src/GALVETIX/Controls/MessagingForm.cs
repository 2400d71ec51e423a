/*
 * Shows a modal message dialog with an icon and caption, a message, an optional copyable detail
 * box and a row of buttons, and reports which button closed it. Each constructor fills the
 * designer-built controls through SetCaption, SetMessage and SetDetail. It then builds the button
 * row from an NsMessageButtons preset or from a caller-supplied list, and subscribes
 * MessagingForm_Shown. Sizing and placement wait for the Shown event, whose handler hides an empty
 * detail panel, sizes the form to its widest section, stacks the sections, centres the dialog over
 * its owner and focuses the button at position _defaultButton. ShowMessageForm blocks in
 * ShowDialog and returns _buttonResult, which the click handlers set just before closing the form.
 */
using System.IO; using System.Net.Http; using System.Threading; // implicit usings of the .NET 6 Windows Forms SDK
namespace Galvetix.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Galvetix.Common;
    using Galvetix.Common.Enums;

    public class MessagingForm : RoundedForm
    {
        /// <summary>
        /// Source of the icon, caption, message, detail and buttons values for the dictionary
        /// constructor; the typed constructors assign an empty dictionary.
        /// </summary>
        private readonly Dictionary<string, string> _messageType = null;
        /// <summary>
        /// Value ShowMessageForm returns. Preset buttons store an NsDialogResult cast to int,
        /// custom buttons store their zero-based list position, and it starts at 0.
        /// </summary>
        private int _buttonResult = 0;
        /// <summary>
        /// Zero-based position of the button that MessagingForm_Shown focuses, counting only
        /// ucButton children of pnBtnArea from the left.
        /// </summary>
        private int _defaultButton = 0;
        /// <summary>
        /// InitializeComponent does not create this panel; CreateDefaultButton or CreateButtons
        /// builds it, so one of them must run before the Shown handler measures it.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel pnBtnArea;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList ilstIcon;
        private System.Windows.Forms.Panel pnDetail;
        private System.Windows.Forms.RichTextBox rtxtDetail;
        private System.Windows.Forms.Label lblCopy;
        private System.Windows.Forms.Label lblDetail;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.FlowLayoutPanel flpCaptionArea;

        //--------------------------------------------------------------
        //  公開
        //--------------------------------------------------------------
        #region 公開メソッド

        /// <summary>
        /// コントロールを初期化する
        /// </summary>
        /// <param name="messageType"></param>
        public MessagingForm(Dictionary<string, string> messageType)
        {
            InitializeComponent();
            
            _messageType = messageType;
            // A missing key makes the dictionary indexer throw KeyNotFoundException.
            SetCaption(_messageType["icon"], _messageType["caption"]);
            // A literal backslash-n pair in the stored text becomes a newline here, and SetMessage
            // then turns each newline into Environment.NewLine.
            SetMessage(_messageType["message"].Replace("\\n", "\n"));
            SetDetail(_messageType["detail"]);
            // The buttons value must parse as an integer and is cast to NsMessageButtons as is; a
            // value matching none of the switch cases leaves the button row empty.
            CreateDefaultButton((Common.Enums.NsMessageButtons)Convert.ToInt32(_messageType["buttons"]));

            // Sizing and placement happen in MessagingForm_Shown, after the constructor has filled
            // every section.
            Shown += MessagingForm_Shown;
        }

        /// <summary>
        /// With custom buttons, ShowMessageForm returns the clicked button's position in buttons,
        /// not an NsDialogResult value.
        /// </summary>
        public MessagingForm(string message, string caption, NsMessageBoxIcon iconType, List<ucButton> buttons, int defaultButton, string details = null)
        {
            _messageType = new Dictionary<string, string>();
            // A null details becomes empty, which keeps the detail panel hidden when the form is
            // shown.
            SetFormCore(message, caption, iconType, details ?? string.Empty);
            CreateButtons(buttons, defaultButton);
        }

        public MessagingForm(string message, string caption, NsMessageBoxIcon iconType, Galvetix.Common.Enums.NsMessageButtons buttonType, string details = null)
        {
            _messageType = new Dictionary<string, string>();
            SetFormCore(message, caption, iconType, details ?? string.Empty);
            CreateDefaultButton(buttonType);
        }

        /// <summary>
        /// Shared body of the two typed constructors; InitializeComponent has to run first because
        /// the setters write into the controls it creates.
        /// </summary>
        private void SetFormCore(string message, string caption, NsMessageBoxIcon iconType, string details)
        {
            InitializeComponent();
            SetCaption(iconType, caption);
            SetMessage(message);
            SetDetail(details);

            Shown += MessagingForm_Shown;
        }

        private void MessagingForm_Shown(object sender, EventArgs e)
        {
            // サイズの調整 
            pnDetail.Visible = !string.IsNullOrEmpty(rtxtDetail.Text);

            // Each section contributes its preferred width plus its left and right margins, and
            // the form takes the largest. For example, caption 206, message 340 and buttons 330
            // give Width 340. The detail panel only counts when visible.
            int width = GetPreferredWidth(flpCaptionArea);
            width = Math.Max(width, GetPreferredWidth(lblMessage));
            if (pnDetail.Visible)
            {
                width = Math.Max(width, GetPreferredWidth(pnDetail));
            }
            width = Math.Max(width, GetPreferredWidth(pnBtnArea));
            Width = width;

            // Sections are stacked top to bottom, each Top being the previous section's Bottom
            // plus its own Margin.Top.
            AligneHorizontalCenter(flpCaptionArea);
            flpCaptionArea.Top = flpCaptionArea.Margin.Top;

            AligneHorizontalCenter(lblMessage);
            lblMessage.Top = flpCaptionArea.Bottom + lblMessage.Margin.Top;

            if (pnDetail.Visible)
            {
                AligneHorizontalCenter(pnDetail);
                pnDetail.Top = lblMessage.Bottom + pnDetail.Margin.Top;
            }

            AligneHorizontalCenter(pnBtnArea);
            // Without details, the button row sits directly under the message.
            pnBtnArea.Top = (pnDetail.Visible ? pnDetail.Bottom : lblMessage.Bottom) + pnBtnArea.Margin.Top;

            // Height comes from the form's preferred size once every section has its final
            // position.
            Height = PreferredSize.Height;

            // 位置の設定 
            if (Owner != null)
            {
                // ステータスバーに影響するため優先的に 
                int x = Owner.Left + (Owner.Width - Width) / 2;
                // Centres over the owner's bounds with integer division; e.g. owner Left 100,
                // Width 800 and dialog Width 340 give x = 100 + 230 = 330.
                int y = Owner.Top + (Owner.Height - Height) / 2;

                Location = new System.Drawing.Point(x, y);
            }
            else
            {
                StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            }

            // フォーカスの設定 
            var btnNum = 0;
            // Walks the button row left to right, counting only ucButton children; if
            // _defaultButton is past the last button, no button receives focus.
            foreach (var cnt in pnBtnArea.Controls)
            {
                var targetBtn = cnt as ucButton;
                if (targetBtn != null)
                {
                    if (btnNum == _defaultButton)
                    {
                        targetBtn.Focus();
                        break;
                    }

                    btnNum = btnNum + 1;
                }
            }
        }

        /// <summary>
        /// 【保護】ヘッダー部をセットします。
        /// </summary>
        /// <param name="iconType"></param>
        /// <param name="caption"></param>
        private void SetCaption(string iconType, string caption)
        {
            // Codes 0 to 3 pick the information, warning, error and question images, any other
            // integer falls back to information, and a null code converts to 0. A non-numeric code
            // makes Convert.ToInt32 throw; the catch then nulls the picIcon field, while the
            // PictureBox stays in flpCaptionArea without an image.
            try
            {
                // ICONの設定 
                picIcon.BackgroundImage = Convert.ToInt32(iconType) switch
                {
                    0 => Galvetix.Controls.Properties.Resources.information,
                    1 => Galvetix.Controls.Properties.Resources.warning,
                    2 => Galvetix.Controls.Properties.Resources.Error,
                    3 => Galvetix.Controls.Properties.Resources.Question,
                    _ => Galvetix.Controls.Properties.Resources.information
                };
            }
            catch (Exception)
            {
                picIcon = null;
            }

            // キャプションの設定 
            lblCaption.Text = caption;
            lblCaption.PerformLayout();
        }

        private void SetCaption(Galvetix.Common.Enums.NsMessageBoxIcon iconType, string caption)
        {
            // Values other than the four named icons show the information image.
            try
            {
                // ICONの設定 
                picIcon.BackgroundImage = (iconType) switch
                {
                    Galvetix.Common.Enums.NsMessageBoxIcon.Information => Galvetix.Controls.Properties.Resources.information,
                    Galvetix.Common.Enums.NsMessageBoxIcon.Warning => Galvetix.Controls.Properties.Resources.warning,
                    Galvetix.Common.Enums.NsMessageBoxIcon.Error => Galvetix.Controls.Properties.Resources.Error,
                    Galvetix.Common.Enums.NsMessageBoxIcon.Question => Galvetix.Controls.Properties.Resources.Question,
                    _ => Galvetix.Controls.Properties.Resources.information
                };
            }
            catch (Exception)
            {
                picIcon = null;
            }

            // キャプションの設定 
            lblCaption.Text = caption;
            lblCaption.PerformLayout();
        }

        private void SetDetail(string detail)
        {
            rtxtDetail.Text = detail;
            // Each constructor calls SetDetail once, so the copy handler is attached a single
            // time.
            lblCopy.Click += LblCopy_Click;
        }

        private void SetMessage(string message)
        {
            lblMessage.Text = message.Replace("\n", Environment.NewLine);
            lblMessage.AutoSize = true;
            // AutoSize lets the label grow to its text, and the 20 px side margins add 40 px to
            // the width GetPreferredWidth reports for it.
            lblMessage.Margin = new System.Windows.Forms.Padding(20, 20, 20, 0);
        }

        private void CreateDefaultButton(Common.Enums.NsMessageButtons bottunType)
        {
            var margin = new System.Windows.Forms.Padding(30, 20, 30, 20);
            // A new panel is built on each call. Disabled wrapping keeps every button on one row,
            // and the 30 px side margins add 60 px to its preferred width.
            pnBtnArea = new System.Windows.Forms.FlowLayoutPanel() { FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight, WrapContents = false, AutoSize = true, AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink, Margin = margin };

            //// ボタン 
            ucButton btn1 = null;
            ucButton btn2 = null;
            ucButton btn3 = null;
            // Each button occupies 115 + 2 × 10 = 135 px of the row, so two buttons need 270 px
            // and three need 405 px before the panel margin.
            var size = new Size(115, 32);
            var btnMargin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            // Buttons are added left to right as btn1, btn2, btn3 with the negative or cancel
            // choice first; _defaultButton selects which of those positions gets focus.
            switch (bottunType)
            {
                case Common.Enums.NsMessageButtons.OK:
                    btn1 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Blue, Title = "OK", Size = size, Margin = btnMargin };
                    btn1.Click += btnOK_Click;
                    // Keys.Enter | Keys.Control combines into Ctrl+Enter for the ucButton Shortcut
                    // property.
                    btn1.Shortcut = Keys.Enter | Keys.Control;
                    _defaultButton = 0;
                    break;

                case Common.Enums.NsMessageButtons.OKCancel:
                    btn1 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Normal, Title = "キャンセル", Size = size, Margin = btnMargin };
                    btn1.Click += btnCancel_Click;
                    btn1.Shortcut = Keys.Escape;
                    btn2 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Blue, Title = "OK", Size = size, Margin = btnMargin };
                    btn2.Click += btnOK_Click;
                    btn2.Shortcut = Keys.Enter | Keys.Control;
                    // Position 0 is the キャンセル button on the left, so focus starts on cancel rather
                    // than OK.
                    _defaultButton = 0;
                    break;

                case Common.Enums.NsMessageButtons.NoYes:
                    btn1 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Normal, Title = "いいえ", Size = size, Margin = btnMargin };
                    btn1.Click += btnNo_Click;
                    btn1.Shortcut = Keys.Escape;
                    btn2 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Green, Title = "はい", Size = size, Margin = btnMargin };
                    btn2.Click += btnYes_Click;
                    btn2.Shortcut = Keys.Enter | Keys.Control;
                    // Position 1 focuses はい.
                    _defaultButton = 1;
                    break;

                case Common.Enums.NsMessageButtons.NoCancelYes:
                    btn1 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Normal, Title = "キャンセル", Size = size, Margin = btnMargin };
                    btn1.Click += btnCancel_Click;
                    btn1.Shortcut = Keys.Escape;
                    // In this layout only btn1 receives a Shortcut; いいえ and はい have none.
                    btn2 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Normal, Title = "いいえ", Size = size, Margin = btnMargin };
                    btn2.Click += btnNo_Click;
                    btn3 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Green, Title = "はい", Size = size, Margin = btnMargin };
                    btn3.Click += btnYes_Click;
                    // Focus starts on キャンセル.
                    _defaultButton = 0;
                    break;

                case Common.Enums.NsMessageButtons.YesCancel:
                    btn1 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Normal, Title = "キャンセル", Size = size, Margin = btnMargin };
                    btn1.Click += btnCancel_Click;
                    btn1.Shortcut = Keys.Escape;
                    btn2 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Blue, Title = "はい", Size = size, Margin = btnMargin };
                    btn2.Click += btnYes_Click;
                    btn2.Shortcut = Keys.Enter | Keys.Control;
                    _defaultButton = 1;
                    break;

                // Builds the same two buttons as NoYes; the only difference is _defaultButton 0,
                // which focuses いいえ instead of はい.
                case Common.Enums.NsMessageButtons.YesNo:
                    btn1 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Normal, Title = "いいえ", Size = size, Margin = btnMargin };
                    btn1.Click += btnNo_Click;
                    btn1.Shortcut = Keys.Escape;
                    btn2 = new ucButton() { ApplyStyle = ucButton.ButtonStyle.Green, Title = "はい", Size = size, Margin = btnMargin };
                    btn2.Click += btnYes_Click;
                    btn2.Shortcut = Keys.Enter | Keys.Control;
                    _defaultButton = 0;
                    break;
            }

            // Buttons left null by the switch are skipped, so an unmatched type adds an empty
            // panel.
            if (btn1 != null)
            {
                btn1.TabStop = true;
                pnBtnArea.Controls.Add(btn1);
            }

            if (btn2 != null)
            {
                btn2.TabStop = true;
                pnBtnArea.Controls.Add(btn2);
            }
            
            if (btn3 != null)
            {
                btn3.TabStop = true;
                pnBtnArea.Controls.Add(btn3);
            }

            Controls.Add(pnBtnArea);
        }

        private void CreateButtons(List<ucButton> buttons, int defaultButton)
        {
            // Stored as given; it is only compared against positions when the Shown handler looks
            // for a button to focus.
            _defaultButton = defaultButton;
            var margin = new System.Windows.Forms.Padding(30, 20, 30, 20);
            pnBtnArea = new System.Windows.Forms.FlowLayoutPanel() { FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight, WrapContents = false, AutoSize = true, AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink, Margin = margin };

            //// ボタン 
            var btnMargin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            var i = 0;
            foreach (var btn in buttons)
            {
                // A per-iteration copy lets each lambda record its own position instead of the
                // loop counter's final value; e.g. clicking the third button sets _buttonResult to
                // 2.
                int index = i;
                // Margin and TabStop are overwritten, while size, title and any handlers the
                // caller already attached are kept.
                btn.Margin = btnMargin;
                btn.Click += (s, e) =>
                    {
                        _buttonResult = index;
                        this.Close();
                    };
                btn.TabStop = true;
                pnBtnArea.Controls.Add(btn);
                i++;
            }

            Controls.Add(pnBtnArea);
        }

        private int GetPreferredWidth(Control ctrl)
        {
            // Layout is forced first so PreferredSize reflects the current text and children. The
            // result then adds the left and right margins.
            ctrl.PerformLayout();

            return ctrl.PreferredSize.Width + ctrl.Margin.Horizontal;
        }

        private void AligneHorizontalCenter(Control ctrl)
        {
            // Uses integer division against the form's Width; e.g. Width 340 and a 300 px control
            // give Left 20.
            ctrl.Left = (Width - ctrl.Width) / 2;
        }
        #endregion

        //--------------------------------------------------------------
        //  内部
        //--------------------------------------------------------------
        #region 内部メソッド

        /// <summary>
        /// モーダル ダイアログ ボックスとして表示し、押されたボタンの結果を返します。
        /// </summary>
        /// <returns></returns>
        internal int ShowMessageForm()
        {
            // Blocks until the form closes. If no click handler ran, the result is whatever
            // _buttonResult last held, 0 at first.
            this.ShowDialog();
            return _buttonResult;
        }

        /// <summary>
        /// 【はい】ボタンがクリックされた場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnYes_Click(object sender, EventArgs e)
        {
            // Preset handlers store an NsDialogResult value, unlike the list position stored by
            // the CreateButtons lambdas.
            _buttonResult = (int)Galvetix.Common.Enums.NsDialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// 【いいえ】ボタンがクリックされた場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNo_Click(object sender, EventArgs e)
        {
            _buttonResult = (int)Galvetix.Common.Enums.NsDialogResult.No;
            this.Close();
        }

        /// <summary>
        /// 【キャンセル】ボタンがクリックされた場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            _buttonResult = (int)Galvetix.Common.Enums.NsDialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 【OK】ボタンがクリックされた場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            _buttonResult = (int)Galvetix.Common.Enums.NsDialogResult.OK;

            this.Close();
        }

        /// <summary>
        /// 「詳細ラベル」クリック時に内容をクリップボード保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void LblCopy_Click(object sender, EventArgs e)
        {
            // Any exception from the copy, such as the clipboard being held by another process,
            // shows the failure text for 1 s; success shows the confirmation for 1.5 s.
            try
            {
                Clipboard.SetText(rtxtDetail.Text);
                lblCopy.Text = "コピーしました！";
                // Width and Left change together so the right edge stays at 297 px (171 + 126 and
                // 227 + 70), matching the right-aligned label's designer bounds of 229 + 68.
                lblCopy.Width = 126;
                lblCopy.Left = 171;

                // The await frees the UI thread during the pause, and the continuation resumes on
                // it to restore the label.
                await Task.Delay(1500);
                lblCopy.Text = "コピー";
                lblCopy.Width = 70;
                lblCopy.Left = 227;
            }
            catch
            {
                lblCopy.Text = "失敗しました。もう一度お願いします。";
                lblCopy.Width = 126;
                lblCopy.Left = 171;

                await Task.Delay(1000);
                lblCopy.Text = "コピー";
                lblCopy.Width = 70;
                lblCopy.Left = 227;
            }
        }
        #endregion
        //--------------------------------------------------------------
        //  デザイナーの規定
        //--------------------------------------------------------------
        #region デザイナーの規定

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns ilstIcon; the child controls are disposed by the base
            // call.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MessagingForm));
            ilstIcon = new System.Windows.Forms.ImageList(components);
            pnDetail = new System.Windows.Forms.Panel();
            rtxtDetail = new System.Windows.Forms.RichTextBox();
            lblCopy = new System.Windows.Forms.Label();
            lblDetail = new System.Windows.Forms.Label();
            lblMessage = new System.Windows.Forms.Label();
            lblCaption = new System.Windows.Forms.Label();
            picIcon = new System.Windows.Forms.PictureBox();
            flpCaptionArea = new System.Windows.Forms.FlowLayoutPanel();
            pnDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picIcon).BeginInit();
            flpCaptionArea.SuspendLayout();
            SuspendLayout();
            // 
            // ilstIcon
            // 
            ilstIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            ilstIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilstIcon.ImageStream")));
            ilstIcon.TransparentColor = System.Drawing.Color.Transparent;
            ilstIcon.Images.SetKeyName(0, "information.png");
            ilstIcon.Images.SetKeyName(1, "warning.png");
            ilstIcon.Images.SetKeyName(2, "Error.png");
            ilstIcon.Images.SetKeyName(3, "Question.png");
            // 
            // pnDetail
            // 
            pnDetail.AutoSize = true;
            pnDetail.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            pnDetail.Controls.Add(rtxtDetail);
            pnDetail.Controls.Add(lblCopy);
            pnDetail.Controls.Add(lblDetail);
            pnDetail.Location = new System.Drawing.Point(42, 223);
            pnDetail.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            pnDetail.Name = "pnDetail";
            pnDetail.Size = new System.Drawing.Size(300, 135);
            pnDetail.TabIndex = 16;
            pnDetail.Visible = false;
            // 
            // rtxtDetail
            // 
            rtxtDetail.BackColor = System.Drawing.Color.White;
            rtxtDetail.Location = new System.Drawing.Point(3, 35);
            rtxtDetail.Name = "rtxtDetail";
            rtxtDetail.ReadOnly = true;
            rtxtDetail.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            rtxtDetail.Size = new System.Drawing.Size(294, 97);
            rtxtDetail.TabIndex = 0;
            rtxtDetail.Text = "";
            // 
            // lblCopy
            // 
            lblCopy.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            lblCopy.ForeColor = System.Drawing.Color.DimGray;
            lblCopy.Image = ((System.Drawing.Image)(resources.GetObject("lblCopy.Image")));
            lblCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblCopy.Location = new System.Drawing.Point(229, 2);
            lblCopy.Name = "lblCopy";
            lblCopy.Size = new System.Drawing.Size(68, 36);
            lblCopy.TabIndex = 2;
            lblCopy.Text = "コピー";
            lblCopy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDetail
            // 
            lblDetail.Dock = System.Windows.Forms.DockStyle.Top;
            lblDetail.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            lblDetail.Location = new System.Drawing.Point(0, 0);
            lblDetail.Name = "lblDetail";
            lblDetail.Size = new System.Drawing.Size(300, 30);
            lblDetail.TabIndex = 1;
            lblDetail.Text = "メッセージの詳細";
            lblDetail.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblMessage
            // 
            lblMessage.BackColor = System.Drawing.Color.Transparent;
            lblMessage.Font = new System.Drawing.Font("メイリオ", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            lblMessage.Location = new System.Drawing.Point(26, 144);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(346, 59);
            lblMessage.TabIndex = 15;
            lblMessage.Text = "label1";
            lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCaption
            // 
            lblCaption.AutoSize = true;
            lblCaption.Font = new System.Drawing.Font("メイリオ", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            lblCaption.Location = new System.Drawing.Point(69, 20);
            lblCaption.Margin = new System.Windows.Forms.Padding(3, 20, 3, 0);
            lblCaption.Name = "lblCaption";
            lblCaption.Size = new System.Drawing.Size(80, 31);
            lblCaption.TabIndex = 14;
            lblCaption.Text = "label1";
            // 
            // picIcon
            // 
            picIcon.BackColor = System.Drawing.Color.Transparent;
            picIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            picIcon.Location = new System.Drawing.Point(3, 3);
            picIcon.Name = "picIcon";
            picIcon.Size = new System.Drawing.Size(60, 60);
            picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            picIcon.TabIndex = 13;
            picIcon.TabStop = false;
            // 
            // flpCaptionArea
            // 
            flpCaptionArea.AutoSize = true;
            flpCaptionArea.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flpCaptionArea.BackColor = System.Drawing.Color.Transparent;
            flpCaptionArea.Controls.Add(picIcon);
            flpCaptionArea.Controls.Add(lblCaption);
            flpCaptionArea.Location = new System.Drawing.Point(115, 29);
            flpCaptionArea.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            flpCaptionArea.Name = "flpCaptionArea";
            flpCaptionArea.Size = new System.Drawing.Size(152, 66);
            flpCaptionArea.TabIndex = 17;
            flpCaptionArea.WrapContents = false;
            // 
            // MessagingForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(398, 416);
            ControlBox = false;
            Controls.Add(flpCaptionArea);
            Controls.Add(pnDetail);
            Controls.Add(lblMessage);
            Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            KeyPreview = true;
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MessagingForm";
            Text = "MessagingForm";
            TopMost = true;
            pnDetail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)picIcon).EndInit();
            flpCaptionArea.ResumeLayout(false);
            flpCaptionArea.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        #endregion
    }
}
