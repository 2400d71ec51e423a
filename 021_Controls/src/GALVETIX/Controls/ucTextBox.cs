/*
 * Wraps a GcTextBox in a user control and adds several things around it: background colors for
 * mandatory and error states, a focus border, Enter and Shift+Enter navigation, a tooltip, an
 * optional help icon and optional caret hiding. Most properties forward straight to txtInputArea,
 * and ucTextBox_Load re-applies the stored values and sizes the help icon strip. When focus leaves
 * the box, DataCheck can run, and SetMessage and SetErrorState keep errorState, the background
 * color and the error label in step. A click on the help icon acts on the help data that Load
 * fetched for HelpId.
 */
using GrapeCity.Win.Editors;
using Galvetix.Common;
using Galvetix.Common.Data;
using Galvetix.Common.Function;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Galvetix.Controls
{
    public partial class ucTextBox : UserControl
    {
        // WebView2等IMEが正常に動作しない際にキャレットを非表示にするプロパティ
        private bool _hideCaret = false;
        /// <summary>
        /// Records whether the four caret handlers are subscribed right now, so CaretHide never
        /// adds them twice and never removes handlers it did not add.
        /// </summary>
        private bool _caretEventsAttached = false;
        /// <summary>
        /// Win32 HideCaret from user32, called with txtInputArea's handle from the CaretSet
        /// handlers when the control gets focus, on mouse down and on text changes.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool HideCaret(IntPtr hWnd);

        /// <summary>
        /// The designer children must exist before the focus handlers are attached. Those handlers
        /// drive isFocused for the border painting, switch the placeholder and run validation when
        /// focus leaves.
        /// </summary>
        public ucTextBox()
        {
            InitializeComponent();

            txtInputArea.GotFocus += new EventHandler(txtInputArea_GetFocus);
            txtInputArea.LostFocus += new EventHandler(txtInputArea_LostFocus);
        }

        /// <summary>
        /// Read by txtInputArea_Paint to choose between the focus border color and BorderColor.
        /// </summary>
        public bool isFocused = false;

        /// <summary>
        /// When true, the normal background is mandatoryColor instead of BgColor, and DataCheck
        /// rejects empty text.
        /// </summary>
        public bool mandatory = false;

        /// <summary>
        /// errorColor is applied by SetErrorState(true), and secondaryColor is the color of the
        /// border drawn while the box has focus.
        /// </summary>
        private Color mandatoryColor = ColorTranslator.FromHtml("#E1E6F2");
        private Color errorColor = ColorTranslator.FromHtml("#DA696B");
        private Color secondaryColor = ColorTranslator.FromHtml("#2A4982");

        /// <summary>
        /// These events are raised from the inner control's handlers with this user control as the
        /// sender, not the inner GcTextBox.
        /// </summary>
        public event EventHandler HelpIcon_Click;
        public event EventHandler UcTextBox_LostFocus;
        public event EventHandler UcTextBox_GetFocus;
        public event EventHandler UcTextBox_TextChanged;

        /// <summary>
        /// SetErrorMessage passes this label to clsControls.SetErrorMessage. When an error is
        /// cleared without a message, the label is removed from Controls and replaced by a new
        /// instance.
        /// </summary>
        private GrapeCity.Win.Buttons.GcLabel errorMessage = new GrapeCity.Win.Buttons.GcLabel();

        public string toolTipMessage = "";
        public bool _allowToolTip = true;

        public bool Mandatory
        {
            get { return mandatory; }
            set { mandatory = value; }
        }

        [Category("ToolTip")]
        public string ToolTipMessage
        {
            get { return toolTipMessage; }
            set { toolTipMessage = value; }
        }

        [Category("ToolTip")]
        public bool AllowToolTip
        {
            get { return _allowToolTip; }
            set { _allowToolTip = value; }
        }

        private bool multiRow = false;
        /// <summary>
        /// Setting true also turns off the Enter and Shift+Enter shortcuts. Setting false does not
        /// turn them back on.
        /// </summary>
        public bool MultiRow
        {
            get { return multiRow; }
            set
            {
                multiRow = value;
                txtInputArea.Multiline = multiRow;

                //　複数行の場合、エンターをすると勝手に次の項目にフォーカスされるので設定する。
                if (MultiRow)
                {
                    AllowNextBackShortCut = false;
                }
            }
        }

        private string inputText = "";

        /// <summary>
        /// The getter reads the live text of the inner box, so it returns what the user typed, not
        /// the last value that was set.
        /// </summary>
        public string InputText
        {
            get
            {
                return txtInputArea.Text;
            }
            set
            {
                inputText = value;
                txtInputArea.Text = inputText;
            }
        }

        private int maxLength = 0;

        /// <summary>
        /// The getter returns the inner box's value. Load assigns this property back to the inner
        /// box.
        /// </summary>
        public int MaxLength
        {
            get { return txtInputArea.MaxLength; }
            set
            {
                maxLength = value;
                txtInputArea.MaxLength = maxLength;
            }
        }

        private LengthUnit maxLengthUnit = LengthUnit.Char;

        [Description("Byte：バイト単位で文字をカウント \n Char：文字単位でカウントしますが、一部例外文字は2文字としてカウントされます。 \n TextElement：完全に文字単位でカウントします。")]
        public LengthUnit MaxLengthUnit
        {
            get { return txtInputArea.MaxLengthUnit; }
            set
            {
                maxLengthUnit = value;
                txtInputArea.MaxLengthUnit = maxLengthUnit;
            }
        }

        private string inputTextFormat = "";

        /// <summary>
        /// The getter returns the Format currently held by the inner GcTextBox.
        /// </summary>
        [Description("入力可能な文字種を制限\n 例) \n 半角大文字のアルファベット（A～Z）と２進数（0, 1）のみを許可：AB \n 半角大文字のアルファベット（A～Z）と２進数（0, 1）の入力を制限：^AB \n 詳しくはInputManの説明書[テキストコントロール→書式の設定]を参照してください。")]
        public string InputTextFormat
        {
            get
            {
                return txtInputArea.Format;
            }
            set
            {
                inputText = value;
                txtInputArea.Format = inputText;
            }
        }

        private Color bgColor = Color.White;

        [Description("デフォルトの背景色を設定します。")]
        public Color BgColor
        {
            get { return bgColor; }
            set
            {
                bgColor = value;
                txtInputArea.BackColor = bgColor;
            }
        }

        [Description("入力欄の背景色を設定します。")]
        public new Color BackColor
        {
            get
            {
                return txtInputArea.BackColor;
            }
            set
            {
                bgColor = value;
                txtInputArea.BackColor = bgColor;
            }
        }

        private Color foreColor = Color.Black;

        /// <summary>
        /// Hides the inherited ForeColor and only colors the inner box's text.
        /// </summary>
        public new Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                txtInputArea.ForeColor = foreColor;
            }
        }

        private bool disable = false;

        /// <summary>
        /// Stored inverted: Disable = true sets the inner box's Enabled to false.
        /// </summary>
        public bool Disable
        {
            get { return disable; }
            set
            {
                disable = value;
                txtInputArea.Enabled = !disable;
            }
        }

        private Color borderColor = Color.LightGray;

        /// <summary>
        /// Read only in txtInputArea_Paint. Setting it does not invalidate the control, so the
        /// change shows on the next repaint.
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        private bool border = true;

        public bool Border
        {
            get { return border; }
            set { border = value; }
        }

        public bool errorMessageShow = true;

        public bool ErrorMessageShow
        {
            get { return errorMessageShow; }
            set { errorMessageShow = value; }
        }

        public bool errorState = false;

        /// <summary>
        /// Read-only: only SetErrorState changes errorState.
        /// </summary>
        public bool ErrorState
        {
            get { return errorState; }
        }

        public bool highlightText = false;

        public bool HighlightText
        {
            get { return highlightText; }
            set
            {
                highlightText = value;
                txtInputArea.HighlightText = highlightText;
            }
        }

        public ContentAlignment textAlignment = ContentAlignment.MiddleLeft;

        public ContentAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                textAlignment = value;
                txtInputArea.ContentAlignment = textAlignment;
            }
        }

        public bool placeHolderShow = false;

        /// <summary>
        /// The focus handlers also read this field to hide the placeholder while the box has focus
        /// and show it again when focus leaves.
        /// </summary>
        [Category("PlaceHolder")]
        public bool PlaceHolderShow
        {
            get { return placeHolderShow; }
            set
            {
                placeHolderShow = value;
                txtInputArea.PlaceHolder.Enable = placeHolderShow;
            }
        }

        public string placeHolderText = "";

        [Category("PlaceHolder")]
        public string PlaceHolderText
        {
            get { return placeHolderText; }
            set
            {
                placeHolderText = value;
                txtInputArea.PlaceHolder.Text = PlaceHolderText;
            }
        }

        public int errorMsgFontSize = 0;

        /// <summary>
        /// Passed through unchanged to clsControls.SetErrorMessage each time an error label is
        /// shown.
        /// </summary>
        [Description("tableLayoutPanelの上など、親コントロールのフォントサイズに依存してしまう場合に設定します。\n 0 が指定されているとデフォルトに従ってサイズ設定されます。")]
        public int ErrorMsgFontSize
        {
            get { return errorMsgFontSize; }
            set
            {
                errorMsgFontSize = value;
            }
        }

        public bool allowNextBackShortCut = true;

        [Description("Enter(次へ),Shift + Enter(戻る)を設定します。　※MultiRowを設定している場合はFalseに設定されます。")]
        public bool AllowNextBackShortCut
        {
            get { return allowNextBackShortCut; }
            set
            {
                allowNextBackShortCut = value;

                if (allowNextBackShortCut)
                {
                    gcShortcut1.SetShortcuts(this, new ShortcutCollection
                    {
                        {Keys.Enter, gcShortcut1 , "NextControl"},
                        {Keys.Shift | Keys.Enter, gcShortcut1, "PreviousControl"},
                    });
                }
                else
                {
                    gcShortcut1.GetShortcuts(this).Clear();
                }
            }
        }

        [Description("コントロールを読み込み専用モードにするかどうかを取得または設定します。GrapeCity.Win.Editors.EditBaseから継承されます。")]
        public bool ReadOnly
        {
            get
            {
                return txtInputArea.ReadOnly;
            }
            set
            {
                txtInputArea.ReadOnly = value;
            }
        }

        [Description("コントロールに設定された最大文字数分の入力が終了したときに、 自動的に次のコントロールへフォーカスを移動するかどうかを取得または設定します。GrapeCity.Win.Editors.EditBaseから継承されます。")]
        public bool ExitOnLastChar
        {
            get { return txtInputArea.ExitOnLastChar; }
            set { txtInputArea.ExitOnLastChar = value; }
        }

        [Description("入力可能なスペースの種類を取得または設定します。")]
        public AllowSpace AllowSpace
        {
            get
            {
                return txtInputArea.AllowSpace;
            }
            set
            {
                txtInputArea.AllowSpace = value;
            }
        }

        [Description("コントロールのテキストを行単位の文字列配列として取得または設定します。")]
        public String[] Lines
        {
            get
            {
                return txtInputArea.Lines;
            }
            set
            {
                txtInputArea.Lines = value;
            }
        }

        [Description("隣接する2行間の余白をピクセル単位で指定します。")]
        public int LineSpace
        {
            get
            {
                return txtInputArea.LineSpace;
            }
            set
            {
                txtInputArea.LineSpace = value;
            }
        }

        [Description("選択するテキストの文字数を取得または設定します。GrapeCity.Win.Editors.EditBaseから継承されます。")]
        public int SelectionLength
        {
            get
            {
                return txtInputArea.SelectionLength;
            }
            set
            {
                txtInputArea.SelectionLength = value;
            }
        }

        [Description("選択するテキストの開始点を取得または設定します。GrapeCity.Win.Editors.EditBaseから継承されます。")]
        public int SelectionStart
        {
            get
            {
                return txtInputArea.SelectionStart;
            }
            set
            {
                txtInputArea.SelectionStart = value;
            }
        }

        [Description("コントロールに表示するスクロールバーの種類を取得または設定します。")]
        public ScrollBars ScrollBars
        {
            get
            {
                return txtInputArea.ScrollBars;
            }
            set
            {
                txtInputArea.ScrollBars = value;
            }
        }

        [Description("コントロールによって表示されるテキストのフォントを取得または設定します。")]
        public new Font Font
        {
            set
            {
                txtInputArea.Font = value;
            }
            get
            {
                return txtInputArea.Font;
            }
        }

        [Description("入力コントロールを取得します。")]
        public GcTextBox InputTextBoxControl
        {
            // Gives callers the inner GcTextBox for members this wrapper does not forward.
            get { return txtInputArea; }
        }

        /// <summary>
        /// Replaced in Load by the lookup for HelpId, which may return null. picInfo_Click reads
        /// its display type, subject and content.
        /// </summary>
        private HelpDataModel _helpModel = new HelpDataModel();

        /// <summary>入力データチェックを行うかどうかを設定する</summary>
        private bool _allowDataCheck = true;
        [Description("データチェック許可プロパティ")]
        public bool AllowDataCheck
        {
            get { return _allowDataCheck; }
            set { _allowDataCheck = value; }
        }

        private string _helpId = "";
        [Description("ヘルプIDプロパティ")]
        public string HelpId
        {
            get
            {
                return _helpId;
            }
            set
            {
                _helpId = value;
            }
        }

        [Description("キャレットハイドプロパティ")]
        public bool CaretHide
        {
            get { return _hideCaret; }
            set
            {
                if (_hideCaret == value)
                {
                    //　値が変わらない場合は何もしない
                    return;
                }

                _hideCaret = value;

                if (_hideCaret)
                {
                    if (!_caretEventsAttached)
                    {
                        this.txtInputArea.GotFocus += txtInputArea_CaretSet_GotFocus;
                        this.txtInputArea.MouseDown += txtInputArea_CaretSet_MouseDown;
                        this.txtInputArea.TextChanged += txtInputArea_CaretSet_TextChanged;
                        this.txtInputArea.TextChanging += txtInputArea_CaretSet_TextChanging;

                        _caretEventsAttached = true;
                    }
                }
                else
                {
                    if (_caretEventsAttached)
                    {
                        this.txtInputArea.GotFocus -= txtInputArea_CaretSet_GotFocus;
                        this.txtInputArea.MouseDown -= txtInputArea_CaretSet_MouseDown;
                        this.txtInputArea.TextChanged -= txtInputArea_CaretSet_TextChanged;
                        this.txtInputArea.TextChanging -= txtInputArea_CaretSet_TextChanging;

                        _caretEventsAttached = false;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the values set at design time once the control loads, adds or removes the help
        /// icon strip, and configures the shortcuts and tooltip.
        /// </summary>
        private void ucTextBox_Load(object sender, EventArgs e)
        {
            try
            {
                // Mandatory takes precedence over the chosen background color.
                txtInputArea.BackColor = Mandatory ? mandatoryColor : BgColor;
                _helpModel = HelpData.GetTargetHelpData(HelpId);
                // && binds tighter than ||. The icon shows when a help model with non-empty 内容
                // exists, and it also shows whenever HelpData.isDevelop is true, even if the model
                // is null.
                if (_helpModel != null && NsConvert.toString(_helpModel.内容) != "" || HelpData.isDevelop)
                {
                    // The Visible check stops a repeated load from taking another 30 pixels.
                    if (!picInfo.Visible)
                    {
                        picInfo.Visible = true;
                        this.Width += 30;
                        txtInputArea.Width -= 30;
                        // Centers the icon in the strip to the right of the text box. Example:
                        // control 150 wide, text box 120, icon 15 gives x = 120 + (150 - 120 - 15)
                        // / 2 = 127 (integer division), and height 30 gives y = (30 - 15) / 2 = 7.
                        picInfo.Location = new Point(
                                            txtInputArea.Width + (this.Width - txtInputArea.Width - picInfo.Width) / 2,
                                            (this.Height - picInfo.Height) / 2);
                        picInfo.BackgroundImage = IconManager.Instance.GetIcon(IconKey.INFO);
                        picInfo.Cursor = Cursors.Hand;
                    }
                }
                else
                {
                    // Undoes the 30-pixel strip when the icon was showing but there is no longer
                    // help content.
                    if (picInfo.Visible)
                    {
                        picInfo.Visible = false;
                        txtInputArea.Width += 30;
                        this.Width -= 30;
                    }
                }

                // The placeholder is only pushed to the inner box when it is enabled.
                if (PlaceHolderShow)
                {
                    txtInputArea.PlaceHolder.Enable = PlaceHolderShow;
                    txtInputArea.PlaceHolder.Text = PlaceHolderText;
                }

                txtInputArea.HighlightText = HighlightText;
                txtInputArea.Enabled = !Disable;
                // MaxLength and InputTextFormat read from the inner box, so these two lines write
                // back the values it already holds.
                txtInputArea.MaxLength = MaxLength;
                txtInputArea.Format = InputTextFormat;

                //　複数行の場合、エンターをすると勝手に次の項目にフォーカスされるので設定する。
                if (MultiRow)
                {
                    // Multiline boxes get a fixed vertical scrollbar and lose the Enter navigation
                    // shortcuts. Single-line boxes set or clear the shortcuts as
                    // AllowNextBackShortCut says.
                    txtInputArea.Multiline = MultiRow;
                    txtInputArea.ScrollBars = ScrollBars.Vertical;
                    txtInputArea.ScrollBarMode = ScrollBarMode.Fixed;
                    AllowNextBackShortCut = false;
                }
                else if (AllowNextBackShortCut)
                {
                    gcShortcut1.SetShortcuts(this, new ShortcutCollection
                    {
                        {Keys.Enter, gcShortcut1 , "NextControl"},
                        {Keys.Shift | Keys.Enter, gcShortcut1, "PreviousControl"},
                    });
                }
                else
                {
                    gcShortcut1.GetShortcuts(this).Clear();
                }

                // The shared settings are applied to the toolTip component first. The text is then
                // built from the control's input constraints (SetToolTipDateModel) together with
                // ToolTipMessage.
                ToolTipSetting.SetToolTipSetting(toolTip);
                if (AllowToolTip)
                {
                    toolTip.SetToolTip(txtInputArea, ToolTipSetting.GetToolTipMessage(ToolTipSetting.ControlType.TEXTBOX, SetToolTipDateModel(), ToolTipMessage));
                }

                this.Show();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Clears any earlier error first, so a passing check also removes a stale message. The
        /// only rule is that a Mandatory box must not be empty. On failure it shows the message and
        /// returns false.
        /// </summary>
        public bool DataCheck()
        {
            bool result = true;

            SetErrorState(false);

            if (Mandatory && NsConvert.toString(txtInputArea.Text) == "")
            {
                SetMessage("入力は必須です。");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Saves the text box size and restores it at the end, so adding or removing the error
        /// label never resizes the input. true sets errorColor and shows msg. false with a msg
        /// restores the normal color but still shows msg as a plain message. false with no msg
        /// shrinks the control back and drops the label.
        /// </summary>
        private void SetErrorState(bool state, string msg = "")
        {
            var s = txtInputArea.Size;
            int i = 0;
            if (state)
            {
                errorState = true;
                txtInputArea.BackColor = errorColor;

                SetErrorMessage(msg);
            }
            else
            {
                errorState = false;

                // BGカラー反映
                txtInputArea.BackColor = Mandatory ? mandatoryColor : BgColor;

                if (msg != "")
                {
                    SetErrorMessage(msg);
                }
                else
                {
                    // i is the width of the icon strip. Example: control 150 wide, text box 120,
                    // icon visible gives i = 30, so the control becomes 150 by the text box
                    // height.
                    i = picInfo.Visible ? this.Width - txtInputArea.Width : 0;
                    this.Size = new Size(txtInputArea.Width + i, txtInputArea.Height);
                    this.Controls.Remove(errorMessage);

                    errorMessage = new GrapeCity.Win.Buttons.GcLabel();
                }
            }
            txtInputArea.Size = s;
        }

        /// <summary>
        /// With error = true, it first clears everything (no msg) and then sets the error state
        /// with the message. With error = false, a single call shows the message on the normal
        /// background and leaves errorState false.
        /// </summary>
        public void SetMessage(string message, bool error = true)
        {
            SetErrorState(false, error ? "" : message);
            if (error)
            {
                SetErrorState(error, message);
            }
        }

        /// <summary>
        /// When ErrorMessageShow is false, the error is shown only by the background color and
        /// ErrorState.
        /// </summary>
        private void SetErrorMessage(string message)
        {
            if (ErrorMessageShow)
            {
                clsControls.SetErrorMessage(errorMessage, this, InputTextBoxControl, message, errorMsgFontSize);
            }
        }

        /// <summary>
        /// Keeps the current family and style, and resizes the floating placeholder font to the
        /// same size.
        /// </summary>
        public void ChangeFont(float size)
        {
            txtInputArea.Font = new Font(txtInputArea.Font.FontFamily, size, txtInputArea.Font.Style);
            txtInputArea.PlaceHolder.FloatingStyle.Font = new Font(txtInputArea.Font.FontFamily, size, txtInputArea.Font.Style);
        }

        public GcTextBox getInputArea()
        {
            return txtInputArea;
        }

        /// <summary>
        /// Invalidate followed by Update repaints at once, so the focus border appears before
        /// subscribers to UcTextBox_GetFocus run.
        /// </summary>
        private void txtInputArea_GetFocus(object sender, EventArgs e)
        {
            isFocused = true;

            if (placeHolderShow)
            {
                txtInputArea.PlaceHolder.Enable = false;
            }

            txtInputArea.Invalidate();
            txtInputArea.Update();

            UcTextBox_GetFocus?.Invoke(this, e);
        }

        /// <summary>
        /// Order matters: restore the placeholder, repaint the border without focus, run DataCheck
        /// if allowed, and only then raise UcTextBox_LostFocus, so subscribers see ErrorState
        /// already updated.
        /// </summary>
        private void txtInputArea_LostFocus(object sender, EventArgs e)
        {
            isFocused = false;

            if (placeHolderShow)
            {
                txtInputArea.PlaceHolder.Enable = placeHolderShow;
            }

            txtInputArea.Invalidate();
            txtInputArea.Update();

            if (AllowDataCheck)
            {
                DataCheck();
            }

            UcTextBox_LostFocus?.Invoke(this, e);
        }

        private void txtInputArea_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel frame at Width - 1 and Height - 1 so the right and bottom edges
            // fall inside the client area. When focused, the frame is drawn in secondaryColor even
            // if Border is false.
            Control control = sender as Control;
            int width = 1;
            if (isFocused)
            {
                using (Pen pen = new Pen(secondaryColor, width))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, control.Width - 1, control.Height - 1);
                }
            }
            else
            {
                if (Border)
                {
                    using (Pen pen = new Pen(BorderColor, width))
                    {
                        e.Graphics.DrawRectangle(pen, 0, 0, control.Width - 1, control.Height - 1);
                    }
                }
            }
        }

        private void picInfo_Click(object sender, EventArgs e)
        {
            // In develop mode it launches the help icon tool with HelpId and returns early, so
            // HelpIcon_Click is not raised. Otherwise it acts on ヘルプ表示区分: "1" opens an in-app
            // message, "2" opens 内容 in the browser, "3" opens a file under StartupPath. Any other
            // value opens nothing but still raises the event.
            string file = "";

            if (HelpData.isDevelop)
            {
                string exePath = Path.Combine(Application.StartupPath, "HelpIconManager", "HelpIconManager.exe");

                if (!File.Exists(exePath))
                {
                    NsMessageBox.ShowCustomDialog(NsMessageBox.MainForm, "ヘルプアイコン管理ツールが存在しません。", "ヘルプアイコン管理ツールエラー", Galvetix.Common.Enums.NsMessageBoxIcon.Warning, Galvetix.Common.Enums.NsMessageButtons.OK);
                    return;
                }
                ExeLauncher.LaunchWaitForExit(exePath, false, HelpId);
                return;
            }
            else
            {
                // The path is built only for type "3", where 内容 is a file name relative to the
                // application folder.
                file = _helpModel.ヘルプ表示区分 == "3" ? Path.Combine(Application.StartupPath, _helpModel.内容) : "";

                switch (_helpModel.ヘルプ表示区分)
                {
                    case "1":
                        ucHelpMessageDisplay ucHelpMessage = new ucHelpMessageDisplay();
                        //親フォームの取得して引数として渡す必要あるので、TopLevelControlから取得する
                        ucHelpMessage.ucHelpMessageDisplay_Show((Form)TopLevelControl, _helpModel.件名, _helpModel.内容);
                        break;
                    case "2":
                        NsFunctions.OpenBrowser(_helpModel.内容);
                        break;
                    case "3":
                        // Lowercasing the extension lets ".HTML" or ".PDF" match. Unlisted
                        // extensions go to the default associated application.
                        switch (Path.GetExtension(_helpModel.内容).ToLower())
                        {
                            case ".html":
                            case ".htm":
                                NsFunctions.OpenBrowser(file);
                                break;
                            case ".pdf":
                                NsFunctions.OpenPDF(file);
                                break;
                            default:
                                NsFunctions.OpenWithDefaultApp(file);
                                break;
                        }
                        break;
                }
            }

            HelpIcon_Click?.Invoke(this, e);
        }

        private void txtInputArea_TextChanged(object sender, EventArgs e)
        {
            UcTextBox_TextChanged?.Invoke(this, e);
        }

        public void SetForcus()
        {
            txtInputArea.Focus();
        }

        public void SetSelectALL()
        {
            txtInputArea.SelectAll();
        }

        /// <summary>
        /// Snapshots the constraint properties for the tooltip text. 特殊文字制限 is always false here.
        /// </summary>
        private ToolTipDataModel SetToolTipDateModel()
        {
            return new ToolTipDataModel
            {
                必須 = Mandatory,
                特殊文字制限 = false,
                複数行 = MultiRow,
                最大文字数 = MaxLength,
                文字数単位 = MaxLengthUnit,
                テキスト書式 = InputTextFormat
            };
        }

        private void txtInputArea_MouseLeave(object sender, EventArgs e)
        {
            //フォームの外へカーソルを持って行った場合、ToolTipを消す
            toolTip.Hide((Control)sender);
        }

        // キャレットメソッド
        private void txtInputArea_CaretSet_GotFocus(object sender, EventArgs e)
        {
            // Each CaretSet handler hides the caret of the inner box's window. They are subscribed
            // only while CaretHide is true.
            HideCaret(txtInputArea.Handle);
        }

        private void txtInputArea_CaretSet_MouseDown(object sender, MouseEventArgs e)
        {
            HideCaret(txtInputArea.Handle);
        }

        private void txtInputArea_CaretSet_TextChanged(object sender, EventArgs e)
        {
            HideCaret(txtInputArea.Handle);
        }

        private void txtInputArea_CaretSet_TextChanging(object sender, EventArgs e)
        {
            HideCaret(txtInputArea.Handle);
        }
    }
}
