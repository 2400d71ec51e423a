/*
 * Wraps a GcNumber numeric editor in a user control that adds a mandatory and error display, an
 * optional help icon, a focus-aware border, spin handling and limits derived from the number
 * format. Most properties store a value in a private field and push it straight to the inner
 * editor. ucNumber_Load then applies most of those fields to the editor again once the control
 * loads. FieldFormat, MaxLength, PositiveLength, NegativeLength, MinValue and MaxValue all lead
 * into SetFieldInfo, which recomputes digit lengths and the wrapper's own min and max. Focus
 * changes toggle the placeholder and repaint the border; leaving the editor runs DataCheck, whose
 * result is shown through SetMessage and SetErrorState.
 */
using GrapeCity.Win.Buttons;
using GrapeCity.Win.Editors;
using GrapeCity.Win.Editors.Fields;
using Galvetix.Common;
using Galvetix.Common.Data;
using Galvetix.Common.Enums;
using Galvetix.Common.Function;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Galvetix.Controls
{

    /// <summary>
    /// ユーザーコントロールの「ucNumber」クラスです。
    /// </summary>
    public partial class ucNumber : UserControl
    {
        /// <summary>
        /// Container for designer components; Dispose releases it when disposing is true and it is
        /// not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The wrapped numeric editor; nearly every property, event and check of this control reads
        /// or writes it.
        /// </summary>
        private GcNumber txtNumber;
        /// <summary>
        /// Shortcut provider that AllowNextBackShortCut either loads with the Enter and Shift+Enter
        /// navigation keys or clears.
        /// </summary>
        private GcShortcut gcShortcut1;
        /// <summary>
        /// Calculator drop-down button; its visibility follows Calculator and its enabled state
        /// follows Disable.
        /// </summary>
        private GrapeCity.Win.Editors.DropDownButton ddlButton;
        /// <summary>
        /// Help icon placed to the right of the editor by ucNumber_Load when help data exists or in
        /// develop mode; clicking it runs picInfo_Click.
        /// </summary>
        private PictureBox picInfo;
        /// <summary>
        /// Tooltip attached to the editor in ucNumber_Load and hidden again by
        /// txtNumber_MouseLeave.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>Focusされたかどうか</summary>
        public Boolean isFocused = false;
        /// <summary>
        /// Label for error or warning text. When a message is cleared, SetErrorState removes it
        /// from Controls and puts a new empty label in its place, so any reference taken earlier no
        /// longer points at the label on screen.
        /// </summary>
        GcLabel errorMessage = new GcLabel();
        /// <summary>必須</summary>
        private bool mandatory  = false;
        /// <summary>必須背景色</summary>
        private Color mandatoryColor = ColorTranslator.FromHtml("#E1E6F2");
        /// <summary>エラー色</summary>
        private Color errorColor = ColorTranslator.FromHtml("#DA696B");
        /// <summary>色</summary>
        private Color secondaryColor = ColorTranslator.FromHtml("#2A4982");
        /// <summary>値</summary>
        private decimal? inputValue;
        /// <summary>値</summary>
        private string inputText;
        /// <summary>既存のフィールド形式</summary>
        private string fieldFormat;
        /// <summary>標準のフィールド設定かどうかの判定</summary>
        private bool flgFieldChanging = false;
        /// <summary>
        /// toolTip用のメッセージ
        /// </summary>
        private string toolTipMessage = "";
        /// <summary>
        /// ツールチップ表示/非表示
        /// </summary>
        private bool _allowToolTip = true;
        /// <summary>
        /// 入力できる最大文字数
        /// </summary>
        int maxLength = 28;

        /// <summary>
        /// 整数可変長
        /// </summary>
        private int _positiveLength = 28;

        /// <summary>
        /// 小数可変長
        /// </summary>
        private int _negativeLength = 0;

        /// <summary>
        /// 丸めの種類
        /// </summary>
        private GrapeCity.Win.Editors.RoundPattern roundType = GrapeCity.Win.Editors.RoundPattern.MidpointRoundAwayFromZero;
        /// <summary>
        /// BackColor
        /// </summary>
        private Color bgColor = Color.White;
        /// <summary>
        /// 表示文字の色
        /// </summary>
        private Color positiveForeColor = Color.Black;
        /// <summary>
        /// Passed to the editor's NegativeColor; NegativeForeColor decides whether the editor uses
        /// it at all.
        /// </summary>
        private Color negativeForeColor = Color.Black;
        /// <summary>
        /// Color of the unfocused border that txtNumber_Paint draws when Border is true.
        /// </summary>
        private Color borderColor = Color.LightGray;
        /// <summary>
        /// When false, txtNumber_Paint draws no border while the editor is unfocused; the focused
        /// border is drawn either way.
        /// </summary>
        private bool border = true;

        /// <summary>計算機能（電卓ボタン）表示するかどうか</summary>
        private GrapeCity.Win.Editors.ButtonVisibility calculator;
        /// <summary>エラーメッセージ表示するかどうか</summary>
        public bool errorMessageShow = true;
        /// <summary>
        /// 入力規則に反した場合の状態
        /// </summary>
        private MaxMinBehavior inputOverBehavior = MaxMinBehavior.AdjustToMaxMin;
        /// <summary>
        /// Backing field of Disable, applied to both the editor and the calculator button.
        /// </summary>
        private bool disable = false;
        /// <summary>エラー</summary>
        public bool errorState = false;
        /// <summary>範囲の最小値</summary>
        public decimal minValue = -999999999999999999m;
        /// <summary>
        /// 範囲の最大値
        /// </summary>
        public decimal maxValue = 9999999999999999999m;
        /// <summary>
        /// フィールドのテキストを選択した時にハイライトするかどうか
        /// </summary>
        public bool highlightText = false;
        /// <summary>
        /// Public backing field of AllowNextBackShortCut; writing the field directly leaves the
        /// registered shortcuts unchanged, and only the property updates them.
        /// </summary>
        public bool allowNextBackShortCut = true;
        /// <summary>
        /// Backing field of PlaceHolderShow; the focus handlers read it to hide the placeholder
        /// while the editor has focus.
        /// </summary>
        public bool placeHolderShow = false;
        public string placeHolderText = "";

        public bool spinOnWheel = false;
        public bool exitOnLastChar = false;

        /// <summary>
        /// Sign rule given to the editor and used by SetFieldInfo, which raises minValue to 0 for
        /// Positive or lowers maxValue to 0 for Negative.
        /// </summary>
        public GrapeCity.Win.Editors.ValueSignControl valueSign = GrapeCity.Win.Editors.ValueSignControl.Any;

        /// <summary>
        /// When true, txtNumber_LostFocus runs DataCheck each time the editor loses focus.
        /// </summary>
        private bool _allowDataCheck = true;

        /// <summary>
        /// Passed to clsControls.SetErrorMessage each time a message is shown; 0 keeps the default
        /// size.
        /// </summary>
        public int errorMsgFontSize = 0;

        public bool allowSpinButton = false;

        private bool _spinOnKeys = false;
        private bool _spinOnWrap = false;

        /// <summary>ヘルプID</summary>
        private string _helpId = "";

        /// <summary>ヘルプ設定データ</summary>
        private HelpDataModel _helpModel = new HelpDataModel();

        /// <summary>
        /// 「ucNumber」クラスのコンストラクタです。
        /// </summary>
        public ucNumber()
        {
            // Designer setup must run first so that txtNumber exists before its focus events are
            // subscribed.
            InitializeComponent();
            this.txtNumber.GotFocus += new EventHandler(txtNumber_GetFocus);
            this.txtNumber.LostFocus += new EventHandler(txtNumber_LostFocus);
        }

        /// <summary>
        /// ヘルプアイコン押下時のイベント処理
        /// </summary>
        public event EventHandler HelpIcon_Click;

        /// <summary>
        /// Leaveイベント
        /// </summary>
        public event EventHandler UcNumber_LostFocus;

        /// <summary>
        /// GetFocusイベント
        /// </summary>
        public event EventHandler UcNumber_GetFocus;

        /// <summary>
        /// Valueプロパティ変更イベント
        /// </summary>
        public event EventHandler UcNumber_ValueChanged;
        #region プロパティ

        /// <summary>
        /// 入力必須
        /// </summary>
        public Boolean Mandatory
        {
            // Only stored here; the mandatory background is applied in ucNumber_Load and
            // SetErrorState, so a change after loading shows at the next error-state change.
            get { return mandatory; }
            set { mandatory = value; }
        }


        /// <summary>
        /// ツールチップメッセージ
        /// </summary>
        /// <remarks>初期値：空文字</remarks>
        [Category("ToolTip")]
        [Description("ツールチップメッセージ")]
        public string ToolTipMessage
        {
            get { return toolTipMessage; }
            set { toolTipMessage = value; }
        }


        /// <summary>
        /// ツールチップ表示/非表示プロパティ
        /// </summary>
        [Category("ToolTip")]
        [Description("ツールチップ表示/非表示プロパティ")]
        public bool AllowToolTip
        {
            // Read only in ucNumber_Load, so changing it after loading neither adds nor removes
            // the tooltip.
            get { return _allowToolTip; }
            set
            {
                _allowToolTip = value;
            }
        }

        /// <summary>
        /// 入力値
        /// </summary>
        public decimal? InputValue
        {
            get
            {
                // Reads back from the editor rather than from the inputValue field, so it returns
                // whatever the user has typed or spun since the last assignment.
                return this.txtNumber.Value;
            }
            set
            {
                inputValue = value;
                this.txtNumber.Value = inputValue;
            }
        }

        /// <summary>
        /// 入力文字列を取得
        /// </summary>
        public string InputText
        {
            // Raw editor text; DataCheck treats an empty string as missing input.
            get { return this.txtNumber.Text; }
        }

        /// <remarks>
        /// ###,###,###,,,-,：桁区切り記号付きの整数(123,456,789)
        /// 000000000,,,-,：整数０埋め(000012345)
        /// ###,###,##0.00,,,-,：桁区切り記号付きの小数(0.10)
        /// 詳しくはInputManの説明書[数値コントロール→書式の設定→キーワードによる書式の設定]を参照してください。
        /// </remarks>
        [Description("###,###,###,,,-,：桁区切り記号付きの整数(123,456,789) " +
            "\n 000000000,,,-,：整数０埋め(000012345) " +
            "\n ###,###,##0.00,,,-,：桁区切り記号付きの小数(0.10) " +
            "\n 詳しくはInputManの説明書[数値コントロール→書式の設定→キーワードによる書式の設定]を参照してください。")]
        public string FieldFormat
        {
            get { return fieldFormat; }
            set
            {
                // A null or empty format skips the editor update but still reaches SetFieldInfo,
                // which then derives maxLength from MinValue and MaxValue instead of from a
                // pattern.
                fieldFormat = value;
                if (fieldFormat != null && fieldFormat != "")
                {
                    // The same pattern drives both the input fields and the display fields, so
                    // editing and display share one format.
                    txtNumber.Fields.SetFields(fieldFormat);
                    txtNumber.DisplayFields.Clear();
                    txtNumber.DisplayFields.AddRange(fieldFormat);
                }
                SetFieldInfo();
            }
        }

        /// <summary>
        /// 入力できる最大文字数
        /// </summary>
        public int MaxLength
        {
            get
            {
                return maxLength;
            }
            set
            {
                // When no format is set, SetFieldInfo overwrites maxLength from the digit counts
                // of minValue and maxValue, so the value written here does not last in that case.
                maxLength = value;
                SetFieldInfo();
            }
        }

        /// <summary>
        /// 整数可変長
        /// </summary>
        public int PositiveLength
        {
            get
            {
                return _positiveLength;
            }
            set
            {
                // Also reaches SetFieldInfo; when SetFieldInfo itself assigns this property, its
                // re-entry guard makes the nested call return at once.
                _positiveLength = value;
                SetFieldInfo();
            }
        }

        /// <summary>
        /// 小数可変長
        /// </summary>
        public int NegativeLength
        {
            get
            {
                return _negativeLength;
            }
            set
            {
                // SetFieldInfo writes _negativeLength directly when it parses a format; the editor
                // itself is not changed by this value.
                _negativeLength = value;
                SetFieldInfo();
            }
        }

        /// <summary>
        /// 丸めの種類
        /// </summary>
        [Description("Ceiling：切り上げ(大きいほうの近似値への丸め) " +
            "\n Floor：切り捨て(小さいほうの近似値への丸め) " +
            "\n MidpointRoundAwayFromZero：四捨五入 " +
            "\n MidpointRoundToEven：近似値への丸め（偶数丸め、銀行丸め）" +
            "\n RoundDown：切り捨て " +
            "\n RoundUp：切り上げ")]
        public GrapeCity.Win.Editors.RoundPattern RoundType
        {
            // Reads from the editor, while the setter also keeps roundType so that ucNumber_Load
            // can apply it again.
            get { return this.txtNumber.RoundPattern; }
            set
            {
                roundType = value;
                this.txtNumber.RoundPattern = roundType;
            }
        }

        /// <summary>
        /// BgColor
        /// </summary>
        [Description("デフォルトの背景色を設定します。")]
        public Color BgColor
        {
            get
            {
                return this.bgColor;
            }
            set
            {
                bgColor = value;
                // Applied at once, and also reused as the normal background whenever SetErrorState
                // clears an error on a non-mandatory control.
                this.txtNumber.BackColor = bgColor;
            }
        }

        /// <summary>
        /// BackColor
        /// </summary>
        [Description("入力欄の背景色を設定します。")]
        public new Color BackColor
        {
            get
            {
                return txtNumber.BackColor;
            }
            set
            {
                // Hides UserControl.BackColor: the value goes to the editor and to bgColor, not to
                // the control's own background.
                bgColor = value;
                txtNumber.BackColor = bgColor;
            }
        }


        /// <summary>
        /// 表示文字の色
        /// </summary>
        public Color PositiveForeColor
        {
            get
            {
                return positiveForeColor;
            }
            set
            {
                positiveForeColor = value;
                this.txtNumber.ForeColor = positiveForeColor;
            }
        }


        /// <summary>
        /// 表示文字の色
        /// </summary>
        public Color NegativeForeColor
        {
            get
            {
                return negativeForeColor;
            }
            set
            {
                negativeForeColor = value;
                this.txtNumber.NegativeColor = negativeForeColor;
                // The editor's negative-color feature is switched on only when the color differs
                // from Color.Black, the default, so leaving it black keeps that feature off.
                this.txtNumber.UseNegativeColor = (negativeForeColor == Color.Black ? false : true);
            }
        }

        /// <summary>
        /// 計算機能（電卓ボタン）表示するかどうか
        /// </summary>
        public ButtonVisibility Calculator
        {
            get { return this.calculator; }
            set
            {
                this.calculator = value;
                this.ddlButton.Visible = this.calculator;
            }
        }

        /// <summary>
        /// 入力不可か
        /// </summary>
        public Boolean Disable
        {
            get { return this.disable; }
            set
            {
                this.disable = value;
                // Button and editor are switched together, so the calculator cannot change a
                // disabled field.
                this.ddlButton.Enabled = !this.disable;
                this.txtNumber.Enabled = !this.disable;
            }
        }

        /// <summary>
        /// 枠線色
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                // Only stored; txtNumber_Paint uses the new color the next time the editor
                // repaints unfocused.
                borderColor = value;
            }
        }


        /// <summary>
        /// 枠線表示判定
        /// </summary>
        public bool Border
        {
            get { return border; }
            set
            {
                border = value;
                // Hooks up txtNumber_Paint, which draws the border according to isFocused and
                // Border.
                this.txtNumber.Paint += new PaintEventHandler(this.txtNumber_Paint);
            }
        }

        /// <summary>
        /// エラーメッセージ表示するかどうか
        /// </summary>
        public bool ErrorMessageShow
        {
            get { return errorMessageShow; }
            set { errorMessageShow = value; }
        }

        /// <summary>
        /// エラー状態
        /// </summary>
        public Boolean ErrorState
        {
            // Read-only view of errorState, which only SetErrorState changes.
            get { return errorState; }
        }

        /// <summary>
        /// フィールドのテキストを選択した時にハイライトするかどうか
        /// </summary>
        public Boolean HighlightText
        {
            get
            {
                return highlightText;
            }
            set
            {
                highlightText = value;
                this.txtNumber.HighlightText = highlightText;
            }
        }

        [Category("PlaceHolder")]
        public bool PlaceHolderShow
        {
            get
            {
                return placeHolderShow;
            }
            set
            {
                placeHolderShow = value;
                this.txtNumber.PlaceHolder.Enable = placeHolderShow;
            }
        }

        [Category("PlaceHolder")]
        public string PlaceHolderText
        {
            get
            {
                return placeHolderText;
            }
            set
            {
                placeHolderText = value;
                this.txtNumber.PlaceHolder.Text = this.PlaceHolderText;
            }
        }


        /// <summary>
        /// 入力規則に反した場合の状態
        /// </summary>
        [Description("AdjustToMaxMin：値を最小値か最大値の近い方に設定 " +
            "\n Clear：値を削除してnullにする " +
            "\n Restore：変更前の値に戻す " +
            "\n CancelInput：\t最後の入力をキャンセルしてフォーカスを保持" +
            " \n Keep：エラーとなったTextプロパティの値を保持")]
        public MaxMinBehavior InputOverBehavior
        {
            get { return inputOverBehavior; }
            set
            {
                inputOverBehavior = value;
                this.txtNumber.MaxMinBehavior = inputOverBehavior;
            }
        }

        /// <summary>
        /// 範囲の最小値
        /// </summary>
        /// <remarks>初期値：-999999999999999999</remarks>
        public decimal MinValue
        {
            get
            {
                return this.minValue;
            }
            set
            {
                this.minValue = value;
                // The editor receives the value as given; SetFieldInfo may then change only the
                // minValue field, for a format or a Positive sign, so MinValue can read back
                // differently from the editor's own MinValue.
                this.txtNumber.MinValue = this.minValue;
                SetFieldInfo();
            }
        }

        /// <summary>
        /// 範囲の最大値
        /// </summary>
        /// <remarks>初期値：9999999999999999999</remarks>
        public decimal MaxValue
        {
            get
            {
                return this.maxValue;
            }
            set
            {
                this.maxValue = value;
                // As with MinValue, SetFieldInfo may afterwards lower only the wrapper's maxValue
                // field, for a format or a Negative sign.
                this.txtNumber.MaxValue = this.maxValue;
                SetFieldInfo();
            }
        }



        /// <summary>
        /// 入力可能な文字数に達した時、フォーカスを自動で次の項目に移動するかどうか
        /// </summary>
        public Boolean ExitOnLastChar
        {
            get { return exitOnLastChar; }
            set
            {
                exitOnLastChar = value;
                this.txtNumber.ExitOnLastChar = exitOnLastChar;
            }
        }

        /// <summary>
        /// 値の符号状態を取得または設定します。
        /// </summary>
        [Description("値の符号状態を取得または設定します。")]
        public ValueSignControl ValueSign
        {
            get
            {
                return this.valueSign;
            }
            set
            {
                this.valueSign = value;
                // SetFieldInfo is not called here, so the sign clamp on minValue and maxValue
                // waits for the next call that reaches it, such as a MinValue, MaxValue or format
                // change, or ucNumber_Load.
                this.txtNumber.ValueSign = this.valueSign;
            }
        }

        /// <summary>
        /// エラーメッセージのフォントサイズを指定
        /// </summary>
        /// <remarks>
        /// tableLayoutPanelの上など、親コントロールのフォントサイズに依存してしまう場合に設定します。
        /// 0 が指定されているとデフォルトに従ってサイズ設定されます。
        /// </remarks>
        /// <value>初期値：0</value>
        [Description("tableLayoutPanelの上など、親コントロールのフォントサイズに依存してしまう場合に設定します。\n" +
            " 0 が指定されているとデフォルトに従ってサイズ設定されます。")]
        public int ErrorMsgFontSize
        {
            get { return errorMsgFontSize; }
            // Read each time a message is displayed, so a change affects the next message shown.
            set { errorMsgFontSize = value; }
        }

        /// <summary>
        /// スピンボタンの表示・非表示を設定します。
        /// </summary>
        /// <value>初期値：false</value>
        [Description("スピンボタンの表示・非表示を設定します。")]
        public bool AllowSpinButton
        {
            get
            {
                return allowSpinButton;
            }
            set
            {
                // Local flag that shadows the field of the same name; it records whether a
                // SpinButton is already among the side buttons so that a second one is not added.
                bool allowSpinButton = false;
                this.allowSpinButton = value;
                if (this.allowSpinButton)
                {
                    foreach (var b in txtNumber.SideButtons)
                    {
                        if (b is SpinButton)
                        {
                            allowSpinButton = true;
                            break;
                        }
                    }
                    // The button's SpinUp and SpinDown events go to Spin_SpinUp and Spin_SpinDown,
                    // which step by 1 within the wrapper's limits; the button joins SideButtons
                    // only if the scan above found no SpinButton.
                    SpinButton button = new SpinButton();
                    // サイドボタンの背景を透明にして目立たないように設定
                    button.BackColor = Color.Transparent;
                    // サイドボタンの境界線を透明にして目立たないように設定
                    button.FlatAppearance.BorderSize = 0;

                    // サイドボタンのイベント作成
                    button.SpinUp += this.Spin_SpinUp;
                    button.SpinDown += this.Spin_SpinDown;
                    // サイドボタンにボタンを追加して表示
                    if (allowSpinButton == false)
                    {
                        this.txtNumber.SideButtons.Add(button);
                    }
                }
                else
                {
                    // Only the first SpinButton found is removed, and the method returns right
                    // after RemoveAt, so the index shift from removal never affects the loop.
                    for (int i = 0; i <= this.txtNumber.SideButtons.Count - 1; i++)
                    {
                        if (txtNumber.SideButtons[i] is SpinButton)
                        {
                            this.txtNumber.SideButtons.RemoveAt(i);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enter(次へ),Shift + Enter(戻る)を設定します。
        /// </summary>
        [Description("Enter(次へ),Shift + Enter(戻る)を設定します。")]
        public bool AllowNextBackShortCut
        {
            get
            {
                return allowNextBackShortCut;
            }
            set
            {
                allowNextBackShortCut = value;
                if (allowNextBackShortCut)
                {
                    // Enter maps to NextControl and Shift+Enter to PreviousControl, both handled
                    // by gcShortcut1 for this control.
                    this.gcShortcut1.SetShortcuts(this, new ShortcutCollection(new Keys[] { Keys.Enter, ((Keys)(Keys.Shift | Keys.Enter)) }, new object[] { this.gcShortcut1, this.gcShortcut1 }, new string[] { "NextControl", "PreviousControl" }));
                }
                else
                {
                    // Clears the whole shortcut collection registered for this control, not only
                    // the two keys above.
                    this.gcShortcut1.GetShortcuts(this).Clear();
                }
            }
        }

        /// <summary>
        /// 入力用フィールドのコレクションを取得します。
        /// </summary>
        [Description("入力用フィールドのコレクションを取得します。")]
        public NumberFields Fields
        {
            get
            {
                return this.txtNumber.Fields;
            }
        }

        /// <summary>
        /// コントロールを読み込み専用モードにするかどうかを取得または設定します。?GrapeCity.Win.Editors.EditBaseから継承されます。
        /// </summary>
        [Description("コントロールを読み込み専用モードにするかどうかを取得または設定します。?GrapeCity.Win.Editors.EditBaseから継承されます。")]
        public bool ReadOnly
        {
            get
            {
                return this.txtNumber.ReadOnly;
            }
            set
            {
                this.txtNumber.ReadOnly = value;
            }
        }

        /// <summary>
        /// コントロール内に表示するテキストの配置を取得または設定します。
        /// </summary>
        [Description("コントロール内に表示するテキストの配置を取得または設定します。")]
        public ContentAlignment ContentAlignment
        {
            get { return this.txtNumber.ContentAlignment; }
            set { this.txtNumber.ContentAlignment = value; }
        }

        /// <summary>
        /// コントロールの編集モードを取得または設定します。
        /// FixedInsert	挿入モードに固定
        /// FixedOverwrite	上書きモードに固定
        /// Insert	挿入モード
        /// Overwrite	上書きモード
        /// </summary>
        [Description("コントロールの編集モードを取得または設定します。 " +
            "\rFixedInsert\t挿入モードに固定" +
            "\r\nFixedOverwrite\t上書きモードに固定" +
            "\r\nInsert\t挿入モード" +
            "\r\nOverwrite\t上書きモード")]
        public EditMode EditMode
        {
            get { return this.txtNumber.EditMode; }
            set { this.txtNumber.EditMode = value; }
        }

        /// <summary>
        /// 入力コントロールのフォントを取得又は設定します。
        /// </summary>
        [Description("入力コントロールのフォントを取得又は設定します。")]
        public new Font Font
        {
            get { return txtNumber.Font; }
            set { txtNumber.Font = value; }
        }

        /// <summary>
        /// コントロールのフラットスタイルを取得または設定します。
        /// </summary>
        [Description("コントロールのフラットスタイルを取得または設定します。")]
        public FlatStyleEx FlatStyle
        {
            get { return this.txtNumber.FlatStyle; }
            set { this.txtNumber.FlatStyle = value; }
        }


        /// <summary>
        /// 代替テキストの内容を設定します。
        /// </summary>
        [Description("代替テキストの内容を設定します。")]
        public NumberAlternateText AlternateText
        {
            get { return this.txtNumber.AlternateText; }
        }


        /// <summary>
        /// （移行用）表示フィールドの設定。
        /// </summary>
        [Description("（移行用）表示フィールドの設定。")]
        public NumberDisplayFieldCollection DisplayFields
        {
            get { return this.txtNumber.DisplayFields; }
        }


        /// <summary>
        /// （移行用）サイドボタンの設定。
        /// </summary>
        [Description("（移行用）サイドボタンの設定。")]
        public SideButtonCollection SideButtons
        {
            get { return this.txtNumber.SideButtons; }
        }


        /// <summary>
        /// ドロップダウンボタンの設定プロパティ。
        /// </summary>
        [Description("ドロップダウンボタンの設定プロパティ。")]
        public NumberDropDown DropDown
        {
            get { return this.txtNumber.DropDown; }
        }

        [Description("入力コントロールを取得します。")]
        public GcNumber InputNumberControl
        {
            // Gives direct access to the inner editor; changes made through it bypass the backing
            // fields that ucNumber_Load applies again when the control loads.
            get { return this.txtNumber; }
        }


        /// <summary>
        /// データチェック許可プロパティ
        /// </summary>
        [Description("データチェック許可プロパティ")]
        public bool AllowDataCheck
        {
            get { return _allowDataCheck; }
            set { _allowDataCheck = value; }
        }


        /// <summary>
        /// ヘルプIDプロパティ
        /// </summary>
        [Description("ヘルプIDプロパティ")]
        public string HelpId
        {
            get
            {
                return _helpId;
            }
            set
            {
                // Used by ucNumber_Load to look up help data and by picInfo_Click as the argument
                // for the help tool, so it must be set before the control loads.
                _helpId = value;
            }
        }

        /// <summary>
        /// 上下矢印キーでのスピン操作プロパティ
        /// </summary>
        [Category("Spin")]
        [Description("上下矢印キーでのスピン操作プロパティ")]
        public bool SpinOnKeys
        {
            get { return _spinOnKeys; }
            set
            {
                _spinOnKeys = value;
                this.txtNumber.Spin.SpinOnKeys = _spinOnKeys;
            }
        }


        /// <summary>
        /// スピン機能を使った値の増減をループさせるかどうか設定するプロパティ
        /// </summary>
        [Category("Spin")]
        [Description("スピン機能を使った値の増減をループさせるかどうか設定するプロパティ")]
        public bool SpinOnWrap
        {
            get { return _spinOnWrap; }
            set
            {
                _spinOnWrap = value;
                this.txtNumber.Spin.Wrap = _spinOnWrap;
            }
        }


        /// <summary>
        /// スピン機能を使った増減値を設定するプロパティ
        /// </summary>
        [Category("Spin")]
        [Description("スピン機能を使った増減値を設定するプロパティ")]
        public int SpinIncrement
        {
            get { return this.txtNumber.Spin.Increment; }
            // Affects only the editor's own spin; Spin_SpinUp and Spin_SpinDown, used by the side
            // SpinButton, still step by a fixed 1.
            set { this.txtNumber.Spin.Increment = value; }
        }

        /// <summary>
        /// マウスのホイールによって値の増減を行うかどうか設定します。
        /// </summary>
        [Category("Spin")]
        [Description("マウスのホイールによって値の増減を行うかどうか設定します。")]
        public bool SpinOnWheel
        {
            get
            {
                return spinOnWheel;
            }
            set
            {
                spinOnWheel = value;
                ((GrapeCity.Win.Editors.Spin)this.txtNumber.Spin).SpinOnWheel = spinOnWheel;
            }
        }

        /// <summary>
        /// スピンボタンの動作を設定するNumberSpinオブジェクトを取得します。
        /// </summary>
        [Category("Spin")]
        [Description("スピンボタンの動作を設定するNumberSpinオブジェクトを取得します。")]
        public NumberSpin Spin
        {
            get { return txtNumber.Spin; }
        }
        #endregion

        #region メソッド


        /// <summary>
        /// 初期ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucNumber_Load(object sender, EventArgs e)
        {
            // Runs when the control loads and applies most stored fields to the editor again, so
            // the editor matches them however they were set before loading.
            try
            {
                //入力必須
                if (Mandatory)
                {
                    // Mandatory fields start with the mandatory background; SetErrorState later
                    // swaps it for errorColor and back again.
                    this.txtNumber.BackColor = mandatoryColor;
                }
                else
                {
                    this.txtNumber.BackColor = this.BgColor;
                }

                // The lookup may return null; the condition below checks for null before reading
                // 内容.
                _helpModel = HelpData.GetTargetHelpData(HelpId);

                // && binds tighter than ||, so develop mode alone shows the icon, even with a null
                // model or empty content.
                if (_helpModel != null && NsConvert.toString(_helpModel.内容) != "" || HelpData.isDevelop)
                {
                    // The Visible checks keep the 30-pixel width swap from being applied twice
                    // when the icon is already in the wanted state.
                    if (!this.picInfo.Visible)
                    {
                        this.picInfo.Visible = true;
                        this.Width += 30;
                        this.txtNumber.Width -= 30;
                        // Centers the icon horizontally in the strip right of the editor and
                        // vertically in the control; for example, with Width 150, an editor 120
                        // wide and an icon 20 wide, x = 120 + (150 - 120 - 20) / 2 = 125.
                        this.picInfo.Location = new Point(this.txtNumber.Width + (this.Width - this.txtNumber.Width - this.picInfo.Width) / 2, (this.Height - this.picInfo.Height) / 2);
                        this.picInfo.BackgroundImage = IconManager.Instance.GetIcon(IconKey.INFO);
                        this.picInfo.Cursor = Cursors.Hand;
                    }
                }
                else
                {
                    if (this.picInfo.Visible)
                    {
                        this.picInfo.Visible = false;
                        this.txtNumber.Width += 30;
                        this.Width -= 30;
                    }
                }

                // Applies the stored format to the input fields and the display fields again
                // before SetFieldInfo recomputes lengths and limits from it.
                if (FieldFormat != null && FieldFormat != "")
                {
                    txtNumber.Fields.SetFields(FieldFormat);
                    txtNumber.DisplayFields.Clear();
                    txtNumber.DisplayFields.AddRange(FieldFormat);
                }

                if (this.InputValue != null)
                {
                    txtNumber.Value = InputValue;
                }

                // Runs after the format and value are in place, so lengths and limits come from
                // the final format.
                SetFieldInfo();

                this.txtNumber.RoundPattern = this.roundType;

                this.txtNumber.ForeColor = this.positiveForeColor;
                this.txtNumber.NegativeColor = this.negativeForeColor;
                this.ddlButton.Visible = this.calculator;
                if (this.PlaceHolderShow)
                {
                    this.txtNumber.PlaceHolder.Enable = this.PlaceHolderShow;
                    this.txtNumber.PlaceHolder.Text = this.PlaceHolderText;
                }
                this.txtNumber.MaxMinBehavior = this.InputOverBehavior;
                this.txtNumber.HighlightText = this.HighlightText;
                this.ddlButton.Enabled = !this.disable;
                this.txtNumber.Enabled = !this.disable;

                ToolTipSetting.SetToolTipSetting(toolTip);
                if (AllowToolTip)
                {
                    // The tooltip text comes from SetToolTipDateModel, so it reflects the lengths
                    // and limits that SetFieldInfo has just computed.
                    toolTip.SetToolTip(this.txtNumber, ToolTipSetting.GetToolTipMessage(ToolTipSetting.ControlType.NUMBER, SetToolTipDateModel(), ToolTipMessage));
                }

                this.Show();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        public Boolean DataCheck()
        {
            // Returns false only when the control is mandatory and the editor text is empty; every
            // other case returns true. Any earlier error or warning, including one set by a caller
            // through SetMessage, is cleared first.
            var result = true;

            // 初期エラー状態を解除
            SetErrorState(false);

            // 必須チェック
            if (this.Mandatory)
            {
                if (this.txtNumber.Text == "" || this.txtNumber.Text == string.Empty)
                {
                    // Reported as an error: the background becomes errorColor, errorState becomes
                    // true, and the label appears if ErrorMessageShow is true.
                    SetMessage("入力は必須です。", true);
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// エラーステートを設定する
        /// </summary>
        /// <param name="state">True：エラー有　False：なし</param>
        /// <param name="msg">エラー時に表示するメッセージ</param>
        private void SetErrorState(bool state, string msg = "")
        {
            //現在コントロールの大きさ
            Size oldSize = this.txtNumber.Size;
            // Width of the help icon strip, kept when the control shrinks back to the editor.
            int diffWidth = 0;
            // The editor's size is saved above and restored at the end, so whatever size changes
            // happen here or inside clsControls.SetErrorMessage, the inner editor keeps its own
            // size.
            if (state)
            {
                this.errorState = true;
                this.txtNumber.BackColor = this.errorColor;
                SetErrorMessage(msg);
            }
            else
            {
                this.errorState = false;
                // Normal background again: mandatoryColor for mandatory fields, otherwise bgColor.
                this.txtNumber.BackColor = this.mandatory ? this.mandatoryColor : this.BgColor;
                // A non-empty message with state false is the warning path used by SetMessage:
                // normal background and errorState false, but the text is still shown.
                if (msg != "")
                {
                    SetErrorMessage(msg);
                }
                else
                {
                    // With no message the control shrinks to the editor's height and keeps the
                    // icon strip only when picInfo is visible; for example, Width 150 with an
                    // editor 120 wide gives diffWidth 30 and leaves the width at 150.
                    diffWidth = this.picInfo.Visible ? this.Width - this.txtNumber.Width : 0;
                    this.Size = new Size(this.txtNumber.Width + diffWidth, this.txtNumber.Height);
                    this.Controls.Remove(errorMessage);
                    // A new label replaces the removed one, so the next message starts from an
                    // empty label.
                    errorMessage = new GcLabel(); //クリア
                }
            }
            this.txtNumber.Size = oldSize;
        }

        /// <summary>
        /// 画面で表示するメッセージを設定する
        /// </summary>
        /// <param name="message">エラーメッセージ：WARNING　：ok</param>
        /// <param name="error">True：ERROR　False：WARNING</param>

        public void SetMessage(string message, bool error = true)
        {
            //セットされているエラー項目をクリア。
            SetErrorState(false, error ? "" : message);

            // For an error, the first call has already cleared state and label, and this call sets
            // errorState, errorColor and the text; for a warning, the first call alone shows the
            // text, with errorState false.
            if (error)
            {
                SetErrorState(error, message);
            }
        }


        /// <summary>
        /// エラーメッセージをセットします。
        /// </summary>
        private void SetErrorMessage(string message)
        {

            if (ErrorMessageShow)
            {
                // clsControls.SetErrorMessage places and sizes the label, given this control, the
                // editor, the text and the font size, where 0 means the default size.
                clsControls.SetErrorMessage(errorMessage, this, this.InputNumberControl, message,errorMsgFontSize);
            }
        }

        /// <summary>
        /// フォントサイズを変える
        /// </summary>
        public void ChangeFont(float size)
        {
            // Keeps the current font family and style and changes only the size; the Font property
            // replaces the whole font instead.
            this.txtNumber.Font = new Font(this.txtNumber.Font.FontFamily, size, this.txtNumber.Font.Style);
        }

        /// <summary>
        /// Numberコントロールを渡す
        /// </summary>
        public GcNumber getInputArea()
        {
            return this.txtNumber;
        }

        /// <summary>
        /// GetFocusイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNumber_GetFocus(object sender, EventArgs e)
        {
            // txtNumber_Paint reads isFocused to choose the focus border.
            this.isFocused = true;
            if (placeHolderShow)
            {
                // The placeholder is switched off while the editor has focus and switched back on
                // in txtNumber_LostFocus.
                this.txtNumber.PlaceHolder.Enable = !placeHolderShow;
            }
            // Invalidate followed by Update repaints at once, so the border changes together with
            // focus.
            this.txtNumber.Invalidate();
            this.txtNumber.Update();

            // Raised after the internal state is updated, with this control as sender.
            this.UcNumber_GetFocus?.Invoke(this, e);
        }

        /// <summary>
        /// Exitイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNumber_LostFocus(object sender, EventArgs e)
        {
            // Steps run in order: focus flag and placeholder, then repaint, then DataCheck if
            // AllowDataCheck is true, and only then UcNumber_LostFocus, so handlers of that event
            // already see the new ErrorState.
            this.isFocused = false;

            if (placeHolderShow)
            {
                this.txtNumber.PlaceHolder.Enable = this.placeHolderShow;
            }
            this.txtNumber.Invalidate();
            this.txtNumber.Update();

            //データチェック処理実行要否
            if (AllowDataCheck)
            {
                //データチェック処理実行
                DataCheck();
            }

            this.UcNumber_LostFocus?.Invoke(this, e);
        }

        /// <summary>
        /// 枠線表示
        /// </summary>
        private void txtNumber_Paint(object sender, PaintEventArgs e)
        {
            // sender is the editor whose Paint event this handler is attached to.
            Control con = sender as Control;
            int tickness = 1; //太さ
            // The focus border uses secondaryColor and is drawn even when Border is false.
            if (this.isFocused)
            {
                using (Pen p = new Pen(this.secondaryColor, tickness))
                {
                    // Width - 1 and Height - 1 keep the 1-pixel rectangle inside the client area,
                    // so its right and bottom edges stay visible.
                    e.Graphics.DrawRectangle(p, 0, 0, con.Width - 1, con.Height - 1);
                }
            }
            else
            {
                if (Border)
                {
                    using (Pen p = new Pen(this.BorderColor, tickness))
                    {
                        e.Graphics.DrawRectangle(p, 0, 0, con.Width - 1, con.Height - 1);
                    }
                }
            }
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picInfo_Click(object sender, EventArgs e)
        {
            string helpFile = "";

            // In develop mode a click opens the external help tool with HelpId and waits for it to
            // exit; HelpIcon_Click is not raised on this path.
            if (HelpData.isDevelop)
            {
                //ファイルオープン
                string filePath = Path.Combine(Application.StartupPath, "HelpIconManager", "HelpIconManager.exe");
                if (!File.Exists(filePath))
                {
                    NsMessageBox.ShowCustomDialog(NsMessageBox.MainForm, "ヘルプアイコン管理ツールが存在しません。", "ヘルプアイコン管理ツールエラー", NsMessageBoxIcon.Exclamation, NsMessageButtons.OK);
                    return;
                }
                // 実行プログラムパス
                ExeLauncher.LaunchWaitForExit(filePath, false, HelpId);
                return;
            }

            // Only kind 3 uses a file path, built from 内容 relative to the application's startup
            // folder; kinds 1 and 2 use 内容 directly as message text or as the address to open.
            helpFile = _helpModel.ヘルプ表示区分 == "3" ? Path.Combine(Application.StartupPath, _helpModel.内容) : "";

            // Outside develop mode the icon is only shown when the model exists and has content,
            // so the model is not null here. Values other than 1, 2 and 3 open nothing, but
            // HelpIcon_Click below is still raised.
            switch (_helpModel.ヘルプ表示区分)
            {
                //1:インフォメーション
                case "1":
                    ucHelpMessageDisplay ucHelpMessageDisplay = new ucHelpMessageDisplay();
                    ucHelpMessageDisplay.ucHelpMessageDisplay_Show((Form)this.TopLevelControl, _helpModel.件名, _helpModel.内容);
                    break;
                //2:入力ページ
                case "2":
                    NsFunctions.OpenBrowser(_helpModel.内容);
                    break;
                //3:ヘルプファイル
                case "3":
                    // The extension is lowercased, so .HTML or .PDF match as well; any other
                    // extension opens in the system's default application.
                    switch (Path.GetExtension(_helpModel.内容).ToLower())
                    {
                        case ".html":
                        case ".htm":
                            NsFunctions.OpenBrowser(helpFile);
                            break;
                        case ".pdf":
                            NsFunctions.OpenPDF(helpFile);
                            break;
                        default:
                            NsFunctions.OpenWithDefaultApp(helpFile);
                            break;
                    }
                    break;
            }

            HelpIcon_Click?.Invoke(this, e);
        }

        /// <summary>
        /// Valueプロパティ変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNumber_ValueChanged(object sender, EventArgs e)
        {
            // Forwards the editor's value change with this control as sender.
            UcNumber_ValueChanged?.Invoke(this, e);
        }

        /// <summary>
        /// フォーカスセット
        /// </summary>
        public void SetForcus()
        {
            // Show runs first so that focus goes to a visible editor.
            this.Show();
            this.txtNumber.Focus();
        }

        /// <summary>
        /// テキスト全選択
        /// </summary>
        public void SetSelectALL()
        {
            this.txtNumber.SelectAll();
        }

        /// <summary>
        /// 表示フィールドの桁数を判定する
        /// </summary>
        private void SetFieldInfo()
        {
            //表示フィールドを設定した配列のリスト
            List<string> displayList = new List<string>();
            //値の取得用
            string max = "", min = "";
            //value格納用
            int positiveLen = 0;
            int negativeLen = 0;
            int cntPositive = 0;
            int cntMin = 0;
            int cntMax = 0;
            decimal dValue;
            decimal dMinValue;

            // flgFieldChanging guards against re-entry: the PositiveLength assignment below calls
            // back into this method, and that nested call must return at once instead of parsing
            // again.
            if (this.flgFieldChanging == true)
            {
                return;
            }
            else
            {
                this.flgFieldChanging = true;
            }

            // With a format, lengths and limits come from its pattern; without one, maxLength
            // comes from the digit counts of minValue and maxValue.
            if (NsConvert.toString(fieldFormat) != "")
            {
                // Example: ###,###,##0.00,,,-, splits into seven parts: ###, ###, ##0.00, an empty
                // string, another empty string, - and a final empty string, giving a Count of 7.
                displayList = fieldFormat.Split(',').ToList();

                //表示フィールドの配列が４つ以上あったら桁数を指定する。
                if (displayList.Count > 4)
                {
                    //「-」以降は整数で決められているので省く
                    displayList = displayList.Take(displayList.Count - 3).ToList();

                    string strParam = string.Concat(displayList);

                    // Each digit or # counts once and is copied to max with 0 turned into #, and
                    // the dot records how many digits came before it. The example gives
                    // cntPositive 11, positiveLen 9 and max #########.##.
                    foreach (var moji in strParam)
                    {
                        if (char.IsDigit(moji) || moji == '#')
                        {
                            cntPositive++;
                            //指定する桁数に0が入っていたら置き換える
                            max += moji == '0' ? '#' : moji;
                        }
                        else if (moji == '.')
                        {
                            max += moji;
                            //正の整数を求める。
                            positiveLen = cntPositive;
                        }
                    }
                    //正の整数がなかったら代入する
                    if (positiveLen == 0)
                    {
                        // With no dot, every counted digit is an integer digit; for example,
                        // ###,###,###,,,-, gives 9 integer digits and 0 decimals.
                        positiveLen = cntPositive;
                    }
                    //負の整数を求める
                    negativeLen = cntPositive - positiveLen;
                    //「#」を「9」に置き換える。
                    max = max.Replace('#', '9');
                    // Every # becomes 9, so the example max is 999999999.99, and its negation is
                    // the lowest value the pattern can show.
                    dValue = NsConvert.toDecimal(max);
                    dMinValue = -NsConvert.toDecimal(max);
                    // The pattern can only narrow the limits: maxValue takes the smaller of the
                    // two and minValue the larger, so the defaults become 999999999.99 and
                    // -999999999.99 in the example. Only the wrapper's fields change here.
                    this.maxValue = dValue >= this.maxValue ? this.maxValue : dValue;
                    this.minValue = dMinValue >= this.minValue ? dMinValue : this.minValue;
                    // A Positive sign raises a negative minimum to 0; a Negative sign lowers a
                    // positive maximum to 0.
                    switch (this.valueSign)
                    {
                        case ValueSignControl.Positive:
                            if (this.minValue < 0)
                            {
                                this.minValue = 0;
                            }
                            break;
                        case ValueSignControl.Negative:
                            if (this.maxValue > 0)
                            {
                                this.maxValue = 0;
                            }
                            break;
                    }

                    // Assigned through the property, whose nested SetFieldInfo call returns at
                    // once because the guard is still set.
                    this.PositiveLength = positiveLen;

                    // negativeLen is the number of digits after the dot, 2 in the example.
                    this._negativeLength = negativeLen;

                }
                else
                //表示フィールドの配列が３つ以内。書式設定が間違っている。
                {
                    // Four or fewer parts do not form a usable pattern: the stored format is
                    // cleared, the guard is released, and the method runs again so that the
                    // no-format branch sets maxLength.
                    this.fieldFormat = "";
                    flgFieldChanging = false;
                    this.SetFieldInfo();
                }
            }
            else
            {
                // Only digit characters are counted, so a sign or a dot is skipped; for example,
                // 9999999999999999999 has 19 digits and -999999999999999999 has 18, so maxLength
                // becomes 19.
                max = NsConvert.toString(this.maxValue);
                //最大値の桁数を判定
                foreach (var moji in max)
                {
                    if (char.IsDigit(moji))
                    {
                        cntMax++;
                    }
                }

                //最小値の桁数を判定
                min = NsConvert.toString(this.minValue);
                foreach (var moji in min)
                {
                    if (char.IsDigit(moji))
                    {
                        cntMin++;
                    }
                }

                // The larger digit count wins, and it is written to the field, not through
                // MaxLength, so this method is not re-entered.
                maxLength = cntMin > cntMax ? cntMin : cntMax;

                switch (this.valueSign)
                {
                    case ValueSignControl.Positive:
                        if (this.minValue < 0)
                        {
                            this.minValue = 0;
                        }
                        break;
                    case ValueSignControl.Negative:
                        if (this.maxValue > 0)
                        {
                            this.maxValue = 0;
                        }
                        break;
                }
            }

            // Reached on every path through this call, which frees the guard for the next property
            // change.
            flgFieldChanging = false;
        }

        /// <summary>
        /// ツールチップに渡す日付モデルを作成します。
        /// </summary>
        /// <returns></returns>
        private ToolTipDataModel SetToolTipDateModel()
        {
            // Collects the values the tooltip text is built from; 特殊文字制限 is always false for this
            // numeric control.
            return new ToolTipDataModel
            {
                //必須
                必須 = this.Mandatory,

                // 特殊文字制限
                特殊文字制限 = false,

                // 数字表示書式
                数字表示書式 = this.FieldFormat,

                //整数桁数
                整数桁数 = this.PositiveLength,

                //小数桁数
                小数桁数 = this.NegativeLength,

                //最大値
                最大値 = this.MaxValue,

                //最小値
                最小値 = this.MinValue,

                //符号状態
                符号状態 = this.ValueSign
            };
        }

        /// <summary>
        /// マウスが外れた時、ツールチップを非表示する
        /// </summary>
        /// <remarks>
        /// スピンの上で動かしてたらちらつくので強制的に消す
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNumber_MouseLeave(object sender, EventArgs e)
        {
            // Hides the tooltip for whichever control raised MouseLeave.
            this.toolTip.Hide((Control)sender);
        }


        private void Spin_SpinUp(object sender, EventArgs e)
        {
            // An empty editor counts as 0, so the first spin up from empty gives 1. The step is a
            // fixed 1 and the result is capped at the wrapper's maxValue; for example, 5 with
            // maxValue 5 stays 5.
            decimal currentValue = this.txtNumber.Value ?? 0;
            currentValue += 1;
            if (currentValue > maxValue)
            {
                currentValue = maxValue;
            }
            this.txtNumber.Value = currentValue;
        }

        private void Spin_SpinDown(object sender, EventArgs e)
        {
            // Mirror of Spin_SpinUp: empty counts as 0, the step is a fixed 1, and the result
            // never drops below minValue, so spinning down from empty with minValue 0 gives 0.
            decimal currentValue = this.txtNumber.Value ?? 0;
            currentValue -= 1;
            if (currentValue < minValue)
            {
                currentValue = minValue;
            }
            this.txtNumber.Value = currentValue;
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // base.Dispose still runs when disposing is false or components is null.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
