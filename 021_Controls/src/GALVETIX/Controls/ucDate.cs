/*
 * Wraps a date editor (`datInputArea`) in a user control, together with an optional era-toggle
 * checkbox and an optional help icon, and passes most of its properties straight through to that
 * editor. Values come in through `Value`, `ValueYmd` or `ValueString`. They are filtered by
 * `NsCheck.IsDBDate` and stored in the editor, then read back as text shaped by `DateDisplayType`.
 * The setters for display type, era and format rebuild the editor's fields through
 * `SetDateFormat`. The era choice is shared through the static `YearDisplayTypeSetting`, whose
 * change event updates every live instance. `ucDate_Load` makes room for the help icon, applies
 * ranges, calendar, shortcuts and tooltip, and each loss of focus runs `DataCheck`, which reports
 * errors through `SetMessage` and `SetErrorState`. Space beside the editor is kept as 60 px for
 * the checkbox and 30 px for the icon, so the outer width and the editor width must move together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galvetix.Common;
using Galvetix.Common.Data;
using GrapeCity.Win.Editors;
using GrapeCity.Win.Buttons;
using Galvetix.Common.Function;

namespace Galvetix.Controls
{
    /// <summary>
    /// 入力項目、日付部品です。各項目の設定は初期ロード時に行われます。<br />
    /// OracleのYYYYMMDDの代替として使用する場合は<br />
    /// ValueYmdを使用して値を入出力して下さい。
    /// </summary>
    public partial class ucDate : UserControl
    {
        /// <summary>
        /// Set by the editor's focus handlers and read by `datInputArea_Paint` to choose the focus
        /// border over the normal one; it must change before the repaint is forced.
        /// </summary>
        public bool isFocused = false;           // 現在フォーカスがあるか
        /// <summary>
        /// Backing field for `Mandatory`; it chooses between the mandatory and default backgrounds,
        /// and `DataCheck` rejects an empty editor only while it is true.
        /// </summary>
        public bool mandatory = false;           // 必須入力フラグ
        /// <summary>
        /// Chooses which year/month/day pieces `SetDateFormat` joins and how `ValueYmd` and
        /// `ValueString` parse and format text.
        /// </summary>
        private DateDisplayType _dateDisplayType;    // 日付の表示設定
        /// <summary>
        /// Backing field for `Disable`; the editor's `Enabled` is always set to its inverse, both
        /// in the setter and again in `ucDate_Load`.
        /// </summary>
        private bool disable = false;            // 編集可否フラグ
        /// <summary>
        /// Written only by `SetErrorState` and exposed read-only through `ErrorState`.
        /// </summary>
        public bool errorState = false;          // エラー状態フラグ
        /// <summary>
        /// Read once in `ucDate_Load`; the drop-down calendar is switched on only when this is true
        /// and the display type is `YearMonth`.
        /// </summary>
        public bool allowCalendar = false;       // カレンダー表示有無フラグ
        public bool calendarZoom = false;        // カレンダー拡大復元フラグ

        /// <summary>
        /// `ucDate_Load` copies this field into the editor, so the editor ends up with whatever
        /// this field holds, even if `HighlightText` was never assigned.
        /// </summary>
        public GrapeCity.Win.Editors.HighlightText highlightText;

        /// <summary>
        /// Label handed to `clsControls.SetErrorMessage`; clearing an error removes it from
        /// `Controls` and swaps in a new instance, so the next error starts from an unused label.
        /// </summary>
        private GcLabel errorMessage = new GcLabel();
        /// <summary>
        /// Replaced in `ucDate_Load` by the lookup for `HelpId`; `icnHelp_Click` reads `ヘルプ表示区分`,
        /// `件名` and `内容` from it.
        /// </summary>
        private HelpDataModel _helpModel = new HelpDataModel();

        /// <summary>
        /// When true, the focus handlers hide the placeholder while the editor has focus and show
        /// it again when focus leaves.
        /// </summary>
        public bool placeHolderShow = false;

        /// <summary>
        /// Background for a mandatory field that is not in error; the `Mandatory` setter,
        /// `ucDate_Load` and the non-error path of `SetErrorState` apply it.
        /// </summary>
        private Color mandatoryColor = ColorTranslator.FromHtml("#E1E6F2");
        // エラー時の背景色
        private Color errorColor = ColorTranslator.FromHtml("#DA696B");
        // フォーカス時の枠線の色
        private Color secondaryColor = ColorTranslator.FromHtml("#2A4982");

        /// <summary>
        /// Forwarded unchanged to `clsControls.SetErrorMessage` each time an error message is
        /// shown.
        /// </summary>
        public int errorMsgFontSize = 0;

        /// <summary>
        /// `SetDateFormat` concatenates these three pieces and writes the result into `_Format`;
        /// with the defaults, `YearMonthDay` gives "yyyy年MM月dd日".
        /// </summary>
        private string _yearFormat = "yyyy年";
        private string _monthFormat = "MM月";
        private string _dayFormat = "dd日";
        private string _Format = "";

        /// <summary>
        /// Read in `ucDate_Load` when the tooltip text is built, so a value set after loading does
        /// not reach the tooltip through this class.
        /// </summary>
        public string toolTipMessage = "";
        public bool _allowToolTip = true;

        private string helpMessage = "";

        /// <summary>
        /// Background for a non-mandatory field; `BgColor`, `ucDate_Load` and the error-clearing
        /// path restore it.
        /// </summary>
        private Color bgColor = Color.White;
        private Color _backColor = Color.White;
        private Color foreColor = Color.Black;

        /// <summary>
        /// Each new instance starts from the shared era setting, so controls created later match
        /// the current application-wide choice.
        /// </summary>
        private YearDisplayType _yearDisplayType = YearDisplayTypeSetting.DisplayType;

        /// <summary>
        /// Used as the whole pattern, replacing the year/month/day pieces, when `_yearDisplayType`
        /// is `Custom`.
        /// </summary>
        private string _customFormat = "yyyy年 MM月 dd日";

        /// <summary>
        /// Used by `datInputArea_Paint` only while the editor is not focused; neither setter forces
        /// a repaint.
        /// </summary>
        private Color borderColor = Color.LightGray;
        private bool border = true;

        /// <summary>
        /// Gates `SetErrorMessage`; when false, an error still turns the background to the error
        /// color but no label is shown.
        /// </summary>
        public bool errorMessageShow = true;

        /// <summary>
        /// Pushed to the editor by `MaxDate` and `MinDate` and again in `ucDate_Load`, so a value
        /// assigned before loading still reaches the editor.
        /// </summary>
        public DateTime maxDate = new DateTime(9999, 12, 31, 0, 0, 0);
        public DateTime minDate = new DateTime(1800, 1, 2, 0, 0, 0);

        public string placeHolderText = "";

        //カスタムイベントハンドラ
        public event EventHandler HelpIcon_Click;

        //カスタムイベントハンドラ
        public event EventHandler YearDisplayTypeChange_Click;
        /// <summary>
        /// Raised from the editor's focus handlers with this control as the sender, after the focus
        /// flag, the placeholder and the repaint are handled.
        /// </summary>
        public event EventHandler UcDate_LostFocus;
        public event EventHandler UcDate_GetFocus;

        /// <summary>
        /// Forwarded from the editor's `ValueChanged` with the editor, not this control, as the
        /// sender.
        /// </summary>
        public event EventHandler UcDate_ValueChanged;

        /// <summary>
        /// When false, losing focus skips `DataCheck`, so `errorState` and the background stay as
        /// they were.
        /// </summary>
        private bool _allowDataCheck = true;
        /// <summary>
        /// Key passed to `HelpData.GetTargetHelpData` in `ucDate_Load`; it must be set before the
        /// control loads to pick the right help entry.
        /// </summary>
        private string _helpId = "";

        /// <summary>
        /// 日付を入力可能にするためのユーザーコントロール
        /// </summary>
        public ucDate()
        {
            // Must come first, because `datInputArea` and the other child controls are created
            // inside it.
            InitializeComponent();

            // Focus handlers are attached here rather than in `InitializeComponent`; `GotFocus`
            // and `LostFocus` drive the border, the placeholder and the data check.
            this.datInputArea.GotFocus += datInputArea_GetFocus;
            this.datInputArea.LostFocus += datInputArea_LostFocus;

            // A static event keeps a reference to this instance, so the `Disposed` handler below
            // removes the subscription and a disposed control stops reacting to shared era
            // changes.
            YearDisplayTypeSetting.DisplayType_hanged += YearDisplayTypeSetting_Changed;
            this.Disposed += (s, e) => YearDisplayTypeSetting.DisplayType_hanged -= YearDisplayTypeSetting_Changed;
        }

        private void YearDisplayTypeSetting_Changed(object sender, EventArgs e)
        {
            // Goes through the property rather than the field, so the format is rebuilt and the
            // checkbox is kept in step with the new era.
            this.YearDisplayType = YearDisplayTypeSetting.DisplayType;
        }

        /// <summary>
        /// 入力欄が必須であるかどうか<br />
        /// これはトゥールチップにも表示され、値を入れない限りの単項目エラーを表示させるプロパティになります
        /// </summary>
        [Description("コントロールを必須入力に設定します。")]
        public bool Mandatory
        {
            get
            {
                return this.mandatory;
            }
            set
            {
                this.mandatory = value;
                // Applied at once, so if the control is showing the error color, this replaces it
                // until the next `DataCheck`.
                this.datInputArea.BackColor = Mandatory ? mandatoryColor : bgColor;
            }
        }

        /// <summary>
        /// ツールチップメッセージ<br />
        /// 
        /// 設定されているとメッセージと一緒に表示される
        /// </summary>
        [Category("ToolTip"), Description("ツールチップメッセージ")]
        public string ToolTipMessage
        {
            get
            {
                return this.toolTipMessage;
            }
            set
            {
                this.toolTipMessage = value;
            }
        }

        /// <summary>
        /// ツールチップ表示/非表示プロパティ
        /// </summary>
        [Category("ToolTip"), Description("ツールチップ表示/非表示プロパティ")]
        public bool AllowToolTip
        {
            get
            {
                return this._allowToolTip;
            }
            set
            {
                this._allowToolTip = value;
            }
        }

        /// <summary>
        /// 和暦&西暦を変更するボタンを表示するか否かを設定する
        /// </summary>
        [Description("西暦和暦変更チェックボックス表示非表示を設定します。")]
        public bool AllowYearDisplayTypeChange
        {
            get
            {
                return this.chkYearDisplayChange.Visible;
            }

            set
            {
                // Returning when nothing changes keeps the 60 px width shift below from being
                // applied twice.
                if (this.chkYearDisplayChange.Visible == value)
                {
                    return;
                }

                if (value == true)
                {
                    // The editor is anchored left and right, so growing the control also stretches
                    // the editor; the subtraction undoes that stretch. For example, 120/120 on
                    // entry becomes outer 180 and editor 120, leaving 60 px for the checkbox.
                    this.Width += 60;
                    this.datInputArea.Width -= 60;
                }
                else
                {
                    this.Width -= 60;
                    this.datInputArea.Width += 60;
                }

                // Re-centres the help icon in the space to the right of the editor. With outer
                // 210, editor 120 and icon 15, x = 120 + (210 − 120 − 15) / 2 = 157 using integer
                // division, and y = (30 − 15) / 2 = 7.
                if (picInfo.Visible)
                {
                    this.picInfo.Location = new Point(this.datInputArea.Width + (this.Width - this.datInputArea.Width - this.picInfo.Width) / 2,
                                                  (this.Height - this.picInfo.Height) / 2);
                }

                // Set last, so the early-return check above compares against the state before this
                // change.
                this.chkYearDisplayChange.Visible = value;
            }
        }

        /// <summary>
        /// ヘルプメッセージを返すプロパティ
        /// </summary>
        public string HelpMessage
        {
            get
            {
                return helpMessage;
            }

            set
            {
                helpMessage = value;
            }
        }

        /// <summary>
        /// 内容としてObjectで編集されていない型はdatetimeにしてください<br />
        /// DatetimeかDBが認識できるnullを返すか、入れるようにしてください<br />
        /// 入っていない場合はnullが返されます
        /// </summary>
        public DateTime? Value
        {
            get
            {
                // Returns the editor's nullable value as it is; an empty editor gives null.
                return datInputArea.Value;
            }
            set
            {
                // Any value that `NsCheck.IsDBDate` rejects, including null, is stored as null
                // instead.
                datInputArea.Value = NsCheck.IsDBDate(value) ? value : null;
            }
        }

        /// <summary>
        /// OracleのYYYYMMDDが格納される場合にYYYYMMDD形式で返します<br />
        /// 値が無い場合は空文字が返されます
        /// </summary>
        [Description("YYYMMDDの形式で値を扱う")]
        public string ValueYmd
        {
            get
            {
                // Returns an empty string whenever the editor has no date that `IsDBDate` accepts.
                if (NsCheck.IsDBDate(datInputArea.Value) == false)
                {
                    return "";
                }

                // Always eight digits, whatever `DateDisplayType` is, unlike `ValueString`, which
                // trims to the displayed parts.
                return NsConvert.toDateTime(datInputArea.Value).ToString("yyyyMMdd");
            }
            set
            {
                DateTime result = new DateTime();

                // Which input is accepted depends on `DateDisplayType`: the text must have exactly
                // the length that type expects, and any other length falls through to the clear at
                // the end.
                switch (DateDisplayType)
                {
                    case DateDisplayType.YearMonthDay:

                        // The eight characters are split into "AAAA / BB / CC"; for example,
                        // "12345678" becomes "1234 / 56 / 78", which fails to parse.
                        if (NsConvert.toString(value).Length == 8)
                        {
                            // `DateTime.TryParse` uses the current culture to read this
                            // year/month/day text with spaced slashes.
                            if (DateTime.TryParse($"{NsConvert.toString(value).Substring(0, 4)} / {NsConvert.toString(value).Substring(4, 2)} / {NsConvert.toString(value).Substring(6, 2)}", out result))
                            {
                                // A string that parses but fails `IsDBDate` clears the editor.
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            // Returning here skips the final clear, so a string of the right
                            // length that does not parse leaves the previous value in place.
                            return;
                        }
                        break;
                    case DateDisplayType.YearMonth:

                        if (NsConvert.toString(value).Length == 6)
                        {
                            // Six characters are read as year and month and pinned to day 01, so
                            // the stored date is always the first of that month.
                            if (DateTime.TryParse((NsConvert.toString(value).Substring(0, 4) + " / " + NsConvert.toString(value).Substring(4, 2)) + " / 01", out result))
                            {
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            return;
                        }
                        break;
                    case DateDisplayType.MonthDay:

                        if (NsConvert.toString(value).Length == 4)
                        {
                            // The current year is filled in, so "0229" parses only when the
                            // current year is a leap year; in other years the old value stays.
                            if (DateTime.TryParse($"{System.DateTime.Now.Year} / {NsConvert.toString(value).Substring(0, 2)} / {NsConvert.toString(value).Substring(2, 2)}", out result))
                            {
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            return;
                        }
                        break;
                    case DateDisplayType.Year:

                        if (NsConvert.toString(value).Length == 4)
                        {
                            // Four characters are read as a year and pinned to January 1st.
                            if (DateTime.TryParse(value + " / 01 / 01", out result))
                            {
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            return;
                        }
                        break;
                    case DateDisplayType.month:

                        if (NsConvert.toString(value).Length == 2)
                        {
                            // The current year and day 01 are filled in around the two-character
                            // month.
                            if (DateTime.TryParse($"{System.DateTime.Now.Year} / {value} / 01", out result))
                            {
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            return;
                        }
                        break;
                    case DateDisplayType.day:

                        if (NsConvert.toString(value).Length == 2)
                        {
                            // The current year and January are filled in, so only day numbers 01
                            // to 31 can parse.
                            if (DateTime.TryParse($"{System.DateTime.Now.Year} / 01 / {value}", out result))
                            {
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            return;
                        }
                        break;
                }

                //全てに当てはまらなかった場合初期化
                datInputArea.Value = null;
            }
        }

        /// <summary>
        /// 日付の表示範囲に応じた形式で値を入出力します<br />
        /// 値が無い場合は空文字が返されます
        /// </summary>
        [Description("YYYMMDDの形式で値を扱う")]
        public string ValueString
        {
            get
            {
                // Formats the editor's date with the pattern of the current display type; for
                // example, `MonthDay` gives "MMdd", which drops the year.
                switch (DateDisplayType)
                {
                    case DateDisplayType.YearMonthDay:
                        if (NsCheck.IsDBDate(datInputArea.Value) == false)
                        {
                            return "";
                        }
                        // Same eight-digit form as `ValueYmd` for this display type.
                        return NsConvert.toDateTime(datInputArea.Value).ToString("yyyyMMdd");

                    case DateDisplayType.YearMonth:
                        if (NsCheck.IsDBDate(datInputArea.Value) == false)
                        {
                            return "";
                        }
                        return NsConvert.toDateTime(datInputArea.Value).ToString("yyyyMM");

                    case DateDisplayType.MonthDay:
                        if (NsCheck.IsDBDate(datInputArea.Value) == false)
                        {
                            return "";
                        }
                        // Writing this text back through the setter fills in the current year, so
                        // a stored year other than the current one is not kept on a round trip.
                        return NsConvert.toDateTime(datInputArea.Value).ToString("MMdd");

                    case DateDisplayType.Year:
                        if (NsCheck.IsDBDate(datInputArea.Value) == false)
                        {
                            return "";
                        }
                        return NsConvert.toDateTime(datInputArea.Value).ToString("yyyy");

                    case DateDisplayType.month:
                        if (NsCheck.IsDBDate(datInputArea.Value) == false)
                        {
                            return "";
                        }
                        return NsConvert.toDateTime(datInputArea.Value).ToString("MM");

                    case DateDisplayType.day:
                        if (NsCheck.IsDBDate(datInputArea.Value) == false)
                        {
                            return "";
                        }
                        return NsConvert.toDateTime(datInputArea.Value).ToString("dd");

                    default:
                        // An unrecognised display type gives an empty string even when the editor
                        // holds a date.
                        return "";
                }
            }
            set
            {
                DateTime result = new DateTime();

                // The parsing mirrors the `ValueYmd` setter case for case, so either property can
                // be used for writing; only the getters differ.
                switch (DateDisplayType)
                {
                    case DateDisplayType.YearMonthDay:

                        if (NsConvert.toString(value).Length == 8)
                        {
                            if (DateTime.TryParse($"{NsConvert.toString(value).Substring(0, 4)} / {NsConvert.toString(value).Substring(4, 2)} / {NsConvert.toString(value).Substring(6, 2)}", out result))
                            {
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            // As in `ValueYmd`, a string of the right length that does not parse
                            // leaves the current value in place instead of clearing it.
                            return;
                        }
                        break;

                    case DateDisplayType.YearMonth:

                        if (NsConvert.toString(value).Length == 6)
                        {
                            if (DateTime.TryParse((NsConvert.toString(value).Substring(0, 4) + " / " + NsConvert.toString(value).Substring(4, 2)) + " / 01", out result))
                            {
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            return;
                        }
                        break;

                    case DateDisplayType.MonthDay:

                        if (NsConvert.toString(value).Length == 4)
                        {
                            // The current year is filled in, so this pairs with the `MonthDay`
                            // getter that drops the year.
                            if (DateTime.TryParse($"{System.DateTime.Now.Year} / {NsConvert.toString(value).Substring(0, 2)} / {NsConvert.toString(value).Substring(2, 2)}", out result))
                            {
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            return;
                        }
                        break;

                    case DateDisplayType.Year:

                        if (NsConvert.toString(value).Length == 4)
                        {
                            if (DateTime.TryParse(value + " / 01 / 01", out result))
                            {
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            return;
                        }
                        break;

                    case DateDisplayType.month:

                        if (NsConvert.toString(value).Length == 2)
                        {
                            // Month text is placed between the current year and day 01.
                            if (DateTime.TryParse($"{System.DateTime.Now.Year} / {value} / 01", out result))
                            {
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            return;
                        }
                        break;

                    case DateDisplayType.day:

                        if (NsConvert.toString(value).Length == 2)
                        {
                            // Day text is placed in January of the current year.
                            if (DateTime.TryParse($"{System.DateTime.Now.Year} / 01 / {value}", out result))
                            {
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                                datInputArea.Value = NsCheck.IsDBDate(result) ? (DateTime?)result : null;
                            }
                            return;
                        }
                        break;
                }

                //全てに当てはまらなかった場合初期化
                datInputArea.Value = null;
            }
        }

        /// <summary>
        /// デフォルトの背景色プロパティ
        /// </summary>
        [Description("デフォルトの背景色を設定します。")]
        public Color BgColor
        {
            get
            {
                return bgColor;
            }

            set
            {
                bgColor = value;
                // Applied to the editor at once, even for a mandatory field, until a mandatory or
                // error path sets the color again.
                datInputArea.BackColor = bgColor;
            }
        }

        /// <summary>
        /// 入力欄の背景色を変更することができます
        /// </summary>
        [Description("入力欄の背景色を設定します。")]
        public Color DirectBgColor
        {
            get
            {
                // Returns the editor's actual color, which may be the mandatory or error color
                // rather than the last value set here.
                return this.datInputArea.BackColor;
            }
            set
            {
                this._backColor = value;
                datInputArea.BackColor = value;
            }
        }

        /// <summary>
        /// 入力欄の文字色
        /// </summary>
        public Color ForeColor
        {
            // Declared without `override`, so code that holds this control as a `Control` reaches
            // the base `ForeColor`, not this one.
            get
            {
                return foreColor;
            }

            set
            {
                foreColor = value;
                datInputArea.ForeColor = foreColor;
            }
        }

        /// <summary>
        /// 日付の入力欄の表示範囲を設定します
        /// </summary>
        [Category("表示設定"), Description("日付の表示範囲を設定します。カスタム書式には反映されません。Month：M,Day：dの場合に正常に反映されません。")]
        public DateDisplayType DateDisplayType
        {
            get
            {
                return _dateDisplayType;
            }
            set
            {
                // `SetDateFormat(true)` also resets the year piece from the era type, so a
                // `YearFormat` set earlier is lost; set `DateDisplayType` before `YearFormat`.
                _dateDisplayType = value;
                SetDateFormat(true);
            }
        }

        /// <summary>
        /// 年の西暦or和暦を変更できる
        /// </summary>
        [Category("表示設定"), Description("和暦/西暦を指定します。")]
        public YearDisplayType YearDisplayType
        {
            get
            {
                return _yearDisplayType;
            }
            set
            {
                _yearDisplayType = value;
                // Also writes the shared setting that new instances read at construction and that
                // existing ones watch through `DisplayType_hanged`.
                YearDisplayTypeSetting.DisplayType = value;
                // Rebuilds the fields and, for `Seireki` or `Wareki`, resets the year piece and
                // syncs the checkbox.
                SetDateFormat(true);
            }
        }

        /// <summary>
        /// 日付の年の書式を変更できます
        /// </summary>
        [Category("表示設定"), Description("年の書式を指定します。")]
        [TypeConverter(typeof(YearFormatConverter))]
        public string YearFormat
        {
            get
            {
                return _yearFormat;
            }
            set
            {
                _yearFormat = value;
                // Rebuilt without the era reset, so this custom year piece lasts until the next
                // change of display type or era.
                SetDateFormat();
            }
        }

        /// <summary>
        /// 日付の月の書式を変更できます
        /// </summary>
        [Category("表示設定"), Description("月の書式を指定します。")]
        [TypeConverter(typeof(MonthFormatConverter))]
        public string MonthFormat
        {
            get
            {
                return _monthFormat;
            }
            set
            {
                _monthFormat = value;
                // Rebuilds the fields so the new month piece shows at once; unlike the year piece,
                // it is not reset by era changes.
                SetDateFormat();
            }
        }

        /// <summary>
        /// 日付の日の書式を変更できるプロパティになります
        /// </summary>
        [Category("表示設定"), Description("日の書式を指定します。")]
        [TypeConverter(typeof(DayFormatConverter))]
        public string DayFormat
        {
            get
            {
                return _dayFormat;
            }
            set
            {
                _dayFormat = value;
                // Rebuilds the fields so the new day piece shows at once; era changes do not reset
                // it.
                SetDateFormat();
            }
        }

        /// <summary>
        /// カスタム書式を表示する際に使用する
        /// </summary>
        [Category("表示設定")]
        [Description("カスタム表示書式を設定します。YearDisplayTypeがCustomの際に書式が適用されます。")]
        public string CustomFormat
        {
            get
            {
                return _customFormat;
            }
            set
            {
                _customFormat = value;

                // Outside `Custom` mode the pattern is only stored; it takes effect when
                // `YearDisplayType` becomes `Custom`, because that setter rebuilds the fields.
                if (this._yearDisplayType == YearDisplayType.Custom)
                {
                    SetDateFormat();
                }
            }
        }

        /// <summary>
        /// 編集可否フラグ
        /// </summary>
        public bool Disable
        {
            get
            {
                return disable;
            }

            set
            {
                disable = value;
                // Passed to the editor as its inverse; `ucDate_Load` applies the same rule again.
                datInputArea.Enabled = !disable;
            }
        }

        /// <summary>
        /// 枠線の色
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }

            set
            {
                // No repaint is forced, so the new color appears on the next paint while
                // unfocused.
                borderColor = value;
            }
        }

        /// <summary>
        /// 枠線を表示するかどうか
        /// 
        /// 枠線の色によっては表示しないの方がいい場合がある
        /// </summary>
        public bool Border
        {
            get
            {
                return border;
            }

            set
            {
                // Checked in `datInputArea_Paint` only while the editor lacks focus; a focused
                // editor always gets the focus border.
                border = value;
            } 
        }

        /// <summary>
        /// データチェック後のエラーメッセージを表示するかどうか
        /// </summary>
        public bool ErrorMessageShow
        {
            get
            {
                return errorMessageShow;
            }

            set
            {
                errorMessageShow = value;
            }
        }

        /// <summary>
        /// エラーが起きているか
        /// </summary>
        public bool ErrorState
        {
            get
            {
                // There is no setter; `DataCheck` and `SetMessage` change this through
                // `SetErrorState`.
                return errorState;
            }
        }

        /// <summary>
        /// ドロップダウンカレンダー表示有無プロパティ<br />
        /// 
        /// 表示形式が「年月」の場合のみ表示されます。
        /// </summary>
        [Description("ドロップダウンカレンダー表示有無プロパティ　※表示形式が「年月」の場合のみ表示されます。")]
        public bool AllowCalendar
        {
            get
            {
                return allowCalendar;
            }

            set
            {
                // Takes effect only through `ucDate_Load`, which reads it once together with the
                // display type.
                allowCalendar = value;
            }
        }

        /// <summary>
        /// カレンダー拡大表示プロパティ<br />
        /// 
        /// ※カレンダーが年月の際に飲み表示されるようになったため廃止
        /// </summary>
        [Description("※カレンダーが年月の際に飲み表示されるようになったため廃止")]
        public bool CalendarZoom
        {
            get
            {
                return calendarZoom;
            }

            set
            {
                calendarZoom = value;
            }
        }

        /// <summary>
        /// 入力可能な最大値を設定する
        /// </summary>
        public DateTime MaxDate
        {
            get
            {
                return maxDate;
            }

            set
            {
                maxDate = value;
                // Also re-applied in `ucDate_Load` from the field.
                datInputArea.MaxValue = maxDate;
            }
        }

        /// <summary>
        /// 入力可能な最小値を設定する
        /// </summary>
        public DateTime MinDate
        {
            get
            {
                return minDate;
            }

            set
            {
                minDate = value;
                // Also re-applied in `ucDate_Load` from the field.
                datInputArea.MinValue = minDate;
            }
        }

        /// <summary>
        /// フォーカスを当てた際のテキストの選択方法
        /// </summary>
        public GrapeCity.Win.Editors.HighlightText HighlightText
        {
            get
            { return highlightText; }
            set
            {
                highlightText = value;
                // Pushed to the editor now and again at load, where it replaces the `All` setting
                // from `InitializeComponent`.
                this.datInputArea.HighlightText = highlightText;
            }
        }

        public char PromptChar
        {
            get
            {
                return this.datInputArea.PromptChar;
            }
            set
            {
                // Passed straight to the editor; `InitializeComponent` sets it to a space.
                this.datInputArea.PromptChar = value;
            }
        }

        /// <summary>
        /// コントロールを読み取り専用に設定します。
        /// </summary>
        [Description("コントロールの読み取り専用を設定します。")]
        public bool ReadOnly
        {
            get
            {
                return this.datInputArea.ReadOnly;
            }
            set
            {
                this.datInputArea.ReadOnly = value;
            }
        }

        /// <summary>
        /// プレースホルダーの表示設定
        /// </summary>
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
                // Later focus changes toggle the editor's placeholder again, as long as this flag
                // stays true.
                this.datInputArea.PlaceHolder.Enable = placeHolderShow;
            }
        }

        /// <summary>
        /// プレースホルダーの設定
        /// </summary>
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
                // Reads back through the property and hands the new text to the editor at once.
                this.datInputArea.PlaceHolder.Text = PlaceHolderText;
            }
        }

        /// <summary>
        /// 何年の入力がされているかを確認できる
        /// </summary>
        [Description("日付コントロールの年を取得します。")]
        public int Year
        {
            // Read from the editor's value through `NsConvert.toDateTime`; what an empty editor
            // yields depends on that conversion.
            get { return NsConvert.toDateTime(this.datInputArea.Value).Year; }
        }

        /// <summary>
        /// 何月の入力がされているかを確認できる
        /// </summary>
        [Description("日付コントロールの月を取得します。")]
        public int Month
        {
            // Same conversion as `Year`, taking the month part.
            get { return NsConvert.toDateTime(this.datInputArea.Value).Month; }
        }

        /// <summary>
        /// 何日の入力がされているかを確認できる
        /// </summary>
        [Description("日付コントロールの日を取得します。")]
        public int Day
        {
            // Same conversion as `Year`, taking the day part.
            get { return NsConvert.toDateTime(this.datInputArea.Value).Day; }
        }

        /// <summary>
        /// tableLayoutPanelの上など、親コントロールのフォントサイズに依存してしまう場合に設定します。<br />
        /// 0 が指定されているとデフォルトに従ってサイズ設定されます。
        /// </summary>
        [Description("tableLayoutPanelの上など、親コントロールのフォントサイズに依存してしまう場合に設定します。\n 0 が指定されているとデフォルトに従ってサイズ設定されます。")]
        public int ErrorMsgFontSize
        {
            get
            {
                return errorMsgFontSize;
            }

            set
            {
                errorMsgFontSize = value;
            }
        }

        /// <summary>
        /// フォントの設定
        /// </summary>
        [Description("入力欄のフォントを設定します。")]
        public Font Font
        {
            get
            {
                // Declared without `override`, so it is the editor's font, not the base
                // `UserControl` font, that this reads and writes.
                return this.datInputArea.Font;
            }
            set
            {
                this.datInputArea.Font = value;
            }
        }

        /// <summary>
        /// 和暦であるか否か
        /// </summary>
        [Description("和暦表記かを取得します。")]
        public bool IsWareki
        {
            get
            {
                // True only for `Wareki`; `Seireki` and `Custom` both give false.
                if (_yearDisplayType == YearDisplayType.Wareki)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        [Description("背景色を設定します。")]
        public Color ChkBackColor
        {
            get
            {
                return this.chkYearDisplayChange.BackColor;
            }
            set
            {
                // Applies to the era checkbox only, not to the editor or to this control.
                this.chkYearDisplayChange.BackColor = value;
            }
        }

        /// <summary>
        /// 代替テキストを設定することができます
        /// </summary>
        [Description("代替テキストを設定します。")]
        public DateAlternateText AlternateText
        {
            get
            {
                return this.datInputArea.AlternateText;
            }
        }

        /// <summary>
        /// テキストの配置を設定できます
        /// </summary>
        [Description("テキストの配置を設定します。")]
        public System.Drawing.ContentAlignment ContentAlignment
        {
            get
            {
                return this.datInputArea.ContentAlignment;
            }
            set
            {
                this.datInputArea.ContentAlignment = value;
            }
        }

        /// <summary>
        /// ドロップダウンを設定できます。
        /// </summary>
        [Description("ドロップダウンを設定します。※UC移行用")]
        public DateTimeDropDown DropDown
        {
            get
            {
                return this.datInputArea.DropDown;
            }
        }

        /// <summary>
        /// 編集モードを設定できます。
        /// </summary>
        [Description("編集モードを設定します。")]
        public EditMode EditMode
        {
            get
            {
                return this.datInputArea.EditMode;
            }
            set
            {
                this.datInputArea.EditMode = value;
            }
        }

        /// <summary>
        /// 自動フォーカス移動の有無を設定します
        /// </summary>
        [Description("自動フォーカス移動を設定します。")]
        public bool ExitOnLastChar
        {
            get
            {
                // Passed straight to the editor.
                return this.datInputArea.ExitOnLastChar;
            }
            set
            {
                this.datInputArea.ExitOnLastChar = value;
            }
        }

        /// <summary>
        /// 矢印キーによるフォーカス移動の有無を設定します
        /// </summary>
        [Description("矢印キーによるフォーカス移動を設定します。")]
        public ExitOnLeftRightKey ExitOnLeftRightKey
        {
            get
            {
                return this.datInputArea.ExitOnLeftRightKey;
            }
            set
            {
                this.datInputArea.ExitOnLeftRightKey = value;
            }
        }

        /// <summary>
        /// 各フィールドの入力モードを設定します
        /// </summary>
        [Description("各フィールドの入力モードを設定します。")]
        public FieldsEditMode FieldsEditMode
        {
            get
            {
                return this.datInputArea.FieldsEditMode;
            }
            set
            {
                this.datInputArea.FieldsEditMode = value;
            }
        }

        /// <summary>
        /// 入力範囲を設定します。
        /// </summary>
        [Description("入力範囲の設定します。")]
        public MaxMinBehavior MaxMinBehavior
        {
            get
            {
                return this.datInputArea.MaxMinBehavior;
            }
            set
            {
                this.datInputArea.MaxMinBehavior = value;
            }
        }

        /// <summary>
        /// 入力部分のコントロールを取得します。
        /// </summary>
        [Description("入力コントロールを取得します。")]
        public GcDate InputDateControl
        {
            get
            {
                // Returns the same editor instance as `getInputArea`, so callers can change it
                // directly, bypassing this control's own fields.
                return this.datInputArea;
            }
        }

        /// <summary>
        /// データチェック許可プロパティ<br />
        /// フォーカス喪失時のデータチェック有無を切り替えることができます
        /// </summary>
        [Description("データチェック許可プロパティ")]
        public bool AllowDataCheck
        {
            get
            {
                return this._allowDataCheck;
            }
            set
            {
                this._allowDataCheck = value;
            }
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
                _helpId = value;
            }
        }

        /// <summary>
        /// ロード時に行われる処理
        /// 
        /// ユーザーコントロールの基本設定が読みこまれます
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucDate_Load(object sender, EventArgs e)
        {
            // Extra width to take off when centring the icon while the 60 px checkbox area is also
            // present.
            int pictureBoxWidth = 0;

            try
            {
                // Applies the mandatory or default background before anything else, since no
                // setter may have run yet.
                this.datInputArea.BackColor = Mandatory ? mandatoryColor : bgColor;

                //ヘルプIDに対応するヘルプデータを取得する
                this._helpModel = HelpData.GetTargetHelpData(HelpId);

                //ヘルプアイコンの設定
                if ((this._helpModel != null && NsConvert.toString(this._helpModel.内容) != "") || (HelpData.isDevelop))
                {
                    // This guard keeps the 30 px shift from being applied twice when the icon is
                    // already visible.
                    if (!picInfo.Visible)
                    {
                        this.picInfo.Visible = true;
                        // Same anchor offset as for the checkbox: the control grows by 30 and the
                        // editor keeps its width, so 30 px are freed for the icon.
                        this.Width += 30;
                        this.datInputArea.Width -= 30;
                        if (chkYearDisplayChange.Visible)
                        {
                            pictureBoxWidth = 60;
                        }
                        // With the checkbox visible, outer 210, editor 120 and icon 15: x = 120 +
                        // (210 − 120 − 15 − 60) / 2 = 127, which puts the icon just right of the
                        // editor and left of the checkbox.
                        this.picInfo.Location = new Point(this.datInputArea.Width + (this.Width - this.datInputArea.Width - this.picInfo.Width - pictureBoxWidth) / 2,
                                              (this.Height - this.picInfo.Height) / 2);
                        this.picInfo.BackgroundImage = IconManager.Instance.GetIcon(IconKey.INFO);
                        this.picInfo.Cursor = System.Windows.Forms.Cursors.Hand;
                    }   
                }
                else if (picInfo.Visible)
                {
                    // When no help entry applies, an icon that is already showing is hidden and
                    // its 30 px go back to the editor.
                    this.picInfo.Visible = false;
                    this.datInputArea.Width += 30;
                    this.Width -= 30;
                }

                // Re-applies the range fields here because setters that ran before loading may not
                // have reached the editor.
                this.datInputArea.MaxValue = maxDate;
                this.datInputArea.MinValue = minDate;

                // The calendar opens only for `YearMonth`, matching the year-month calendar type
                // set in `InitializeComponent`.
                if (allowCalendar && this._dateDisplayType == DateDisplayType.YearMonth)
                {
                    this.datInputArea.DropDown.AllowDrop = true;
                    this.datInputArea.DropDown.AutoDropDown = true;
                    this.datInputArea.DropDownCalendar.ShowZoomButton = false;
                }

                if (this.PlaceHolderShow)
                {
                    // Copies the placeholder settings only when the flag is on; otherwise the
                    // editor keeps its own.
                    this.datInputArea.PlaceHolder.Enable = this.PlaceHolderShow;
                    this.datInputArea.PlaceHolder.Text = this.PlaceHolderText;
                }

                this.datInputArea.HighlightText = HighlightText;
                this.datInputArea.Enabled = !Disable;

                // Enter moves to the next control and Shift+Enter to the previous one, through
                // `gcShortcut1`.
                gcShortcut1.SetShortcuts(this.datInputArea, new GrapeCity.Win.Editors.ShortcutCollection(new System.Windows.Forms.Keys[] {
            System.Windows.Forms.Keys.Return,
            System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Return}, new object[] {
            this.gcShortcut1,
            this.gcShortcut1}, new string[] {
            "NextControl",
            "PreviousControl"}));

                //ツールチップの設定
                ToolTipSetting.SetToolTipSetting(toolTip);

                //ツールチップ表示有無
                if (AllowToolTip)
                {
                    // Built from a snapshot taken now by `SetToolTipDateModel`; within this class
                    // the tooltip text is set only here, so later changes to formats or
                    // `Mandatory` do not update it.
                    toolTip.SetToolTip(datInputArea, ToolTipSetting.GetToolTipMessage(ToolTipSetting.ControlType.DATE,
                        this.SetToolTipDateModel(),
                        this.ToolTipMessage));
                }

                base.Show();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// データの整合性を確認するプログラム<br />
        /// 
        /// SetError、単項目エラーを実行することもできます。
        /// </summary>
        public bool DataCheck()
        {
            // Clearing first means every check starts without an error, so a previous error goes
            // away even for a field that is not mandatory.
            bool rtn = true;
            SetErrorState(false);

            if (Mandatory) // 単項目エラー
            {
                // Only emptiness is checked; range limits are left to the editor's `MinValue` and
                // `MaxValue`.
                if (!this.datInputArea.Value.HasValue)
                {
                    // Uses the default `error = true`, which sets the error color, sets
                    // `errorState` and shows the label.
                    SetMessage("入力は必須です。");

                    rtn = false;
                }
            }

            // False only when the field is mandatory and empty.
            return rtn;
        }

        // エラーになった際の処理を軽減するための別関数
        private void SetErrorState(bool state, string msg = "")
        {
            // The editor's size is saved and restored at the end, because resizing this control or
            // placing the label can resize the anchored editor.
            var currentSize = this.datInputArea.Size;

            if (state)
            {
                errorState = true;
                // The error color replaces the background even when `ErrorMessageShow` is false.
                this.datInputArea.BackColor = errorColor;
                // エラーメッセージ付与
                SetErrorMessage(msg);
            }
            else
            {
                errorState = false;
                // Goes back to the mandatory or default background, whichever applies.
                this.datInputArea.BackColor = Mandatory ? mandatoryColor : BgColor;

                //エラーメッセージが空ではないなら
                if (msg != "")
                {
                    // A non-error message with error state off shows the label on the normal
                    // background.
                    SetErrorMessage(msg);
                }
                else
                {
                    // With both the checkbox and the icon visible and an editor 120 wide, the
                    // rebuilt size below is 210 by the editor's height.
                    int chkYearDisplayChangewidth = 0;
                    chkYearDisplayChangewidth += (chkYearDisplayChange.Visible ? 60 : 0);
                    chkYearDisplayChangewidth += (picInfo.Visible ? 30 : 0);

                    // The outer size is rebuilt from the input area, plus 60 px when the
                    // checkbox is visible and 30 px when the help icon is visible, and uses the input's height.
                    this.Size = new System.Drawing.Size(this.datInputArea.Width + chkYearDisplayChangewidth, this.datInputArea.Height);

                    //エラーメッセージlabel削除
                    this.Controls.Remove(errorMessage);

                    //エラーメッセージlabel再生成
                    errorMessage = new GcLabel();

                }
            }

            //コントロールのサイズを変えない
            this.datInputArea.Size = currentSize;
        }

        /// <summary>
        /// メッセージ出力メソッド
        /// </summary>
        /// <param name="message">表示したいメッセージ</param>
        /// <param name="error">エラー出力かどうか</param>
        public void SetMessage(string message, bool error = true)
        {
            // Always clears first; for an error, the clear passes an empty message so the old
            // label is removed before the new one is shown. `SetMessage("x", false)` stops here
            // and shows "x" without the error color.
            SetErrorState(false, error ? "" : message);

            if (error)
            {
                // The second pass sets the error color, `errorState` and the label for the given
                // message.
                SetErrorState(error, message);
            }
        }

        private void SetErrorMessage(string message)
        {
            if (this.ErrorMessageShow)
            {
                // Places the message label relative to the editor through `clsControls`, using
                // `errorMsgFontSize`.
                clsControls.SetErrorMessage(this.errorMessage,this, this.InputDateControl, message, this.errorMsgFontSize);
            }
        }

        /// <summary>
        /// 入力欄のフォントサイズを変更する
        /// </summary>
        /// <param name="size"></param>
        public void ChangeFont(float size)
        {
            // Keeps the current family and style and changes only the size.
            this.datInputArea.Font = new System.Drawing.Font(this.datInputArea.Font.FontFamily, size, this.datInputArea.Font.Style);
        }

        //GcDate型データを外部プログラムから取得する
        public GcDate getInputArea()
        {
            return datInputArea;
        }

        /// <summary>
        /// 表示書式を入力欄に設定する
        /// </summary>
        private void SetDateFormat(bool ChangeWareki = false, bool chkChaged = false)
        {
            //指定されている書式をインプットエリアに指定されているフィールドから削除する。
            datInputArea.DisplayFields.Clear();
            // Both the display and edit fields come from the same pattern, so what is shown and
            // what is typed stay aligned.
            datInputArea.Fields.Clear();

            // Only `Seireki` and `Wareki` reset the year piece and set the checkbox; `Custom`
            // leaves both alone.
            if(ChangeWareki) {
                switch(_yearDisplayType) {
                    case YearDisplayType.Seireki:
                        _yearFormat = "yyyy年";
                        // Setting `Checked` raises `CheckedChanged`, but `ChangeYearDisp` then
                        // finds the checkbox and era in agreement and returns.
                        this.chkYearDisplayChange.Checked = false;
                        break;

                    case YearDisplayType.Wareki:
                        // Era year piece; with the defaults, `YearMonthDay` becomes "ggg
                        // ee年MM月dd日".
                        _yearFormat = "ggg ee年";
                        this.chkYearDisplayChange.Checked = true;
                        break;

                    default:
                        break;
                }
            }
            switch (_yearDisplayType)
            {
                case YearDisplayType.Seireki:
                case YearDisplayType.Wareki:
                    switch (_dateDisplayType)
                    {
                        case DateDisplayType.YearMonthDay:
                            // With the default pieces this gives "yyyy年MM月dd日".
                            _Format = _yearFormat + _monthFormat + _dayFormat;
                            break;

                        case DateDisplayType.YearMonth:
                            _Format = _yearFormat + _monthFormat;
                            break;

                        case DateDisplayType.MonthDay:
                            // Drops the year piece, so the editor accepts only month and day.
                            _Format = _monthFormat + _dayFormat;
                            break;

                        case DateDisplayType.Year:
                            _Format = _yearFormat ?? "";
                            break;

                        case DateDisplayType.month:
                            _Format = _monthFormat ?? "";
                            break;

                        case DateDisplayType.day:
                            _Format = _dayFormat ?? "";
                            break;
                    }
                    break;

                case YearDisplayType.Custom:
                    // The custom pattern replaces the three pieces completely.
                    _Format = _customFormat;
                    break;
            }

            // The `?? ""` guard passes an empty pattern when `_Format` is null.
            datInputArea.DisplayFields.AddRange(_Format ?? "");
            datInputArea.Fields.AddRange(_Format ?? "");
        }

        /// <summary>
        /// 和暦と西暦の表示を切り替えるメソッド
        /// </summary>
        private void ChangeYearDisp()
        {
            // `result` keeps the era from before this call and is checked below to tell `Wareki`
            // apart from `Custom`.
            YearDisplayType result = YearDisplayType.Seireki;
            result = this.YearDisplayType;

            //変更なし
            if(chkYearDisplayChange.Checked && this.YearDisplayType == YearDisplayType.Wareki) {
                return;
            } else if(!chkYearDisplayChange.Checked && this.YearDisplayType == YearDisplayType.Seireki) {
                return;
            }

            // Checked switches to `Wareki` from either `Seireki` or `Custom`; unchecked goes back
            // to `Seireki` only from `Wareki`, so an unchecked box leaves `Custom` as it is.
            if(chkYearDisplayChange.Checked) {
                this.YearDisplayType = YearDisplayType.Wareki;
            } else if(result == YearDisplayType.Wareki) {
                this.YearDisplayType = YearDisplayType.Seireki;
            }
        }

        // 入力欄がフォーカスを得た際の処理
        private void datInputArea_GetFocus(object sender, EventArgs e)
        {
            // Set before the repaint so `datInputArea_Paint` draws the focus border.
            isFocused = true;

            if(placeHolderShow)
                this.datInputArea.PlaceHolder.Enable = !placeHolderShow;

            // `Invalidate` followed by `Update` paints at once, so the border changes without
            // waiting for the message queue.
            this.datInputArea.Invalidate();
            this.datInputArea.Update();


            if (UcDate_GetFocus != null)
            {
                UcDate_GetFocus(this, e);
            }
        }

        // 入力欄がフォーカスを失った際の処理
        private void datInputArea_LostFocus(object sender, EventArgs e)
        {
            // Cleared before the repaint so the normal border, or none, is drawn.
            isFocused = false;

            if(placeHolderShow)
                this.datInputArea.PlaceHolder.Enable = placeHolderShow;

            this.datInputArea.Invalidate();
            this.datInputArea.Update();

            // The check runs before `UcDate_LostFocus` is raised, so subscribers already see the
            // updated `ErrorState`.
            if (AllowDataCheck)
            {
                DataCheck();
            }

            if (UcDate_LostFocus != null)
            {
                UcDate_LostFocus(this, e);
            }
        }

        // borderの線を出すため
        private void datInputArea_Paint(object sender, PaintEventArgs e)
        {
            Control con = (Control)sender;
            int penSize = 1;

            // The focus border wins over `Border`, so a focused editor is outlined even when
            // `Border` is false.
            if (isFocused)
            {
                using (Pen pen = new Pen(secondaryColor, penSize))
                {
                    // Subtracting 1 keeps the right and bottom edges inside the client area; a
                    // 120×30 editor gets a rectangle from (0,0) to (119,29).
                    e.Graphics.DrawRectangle(pen, new Rectangle(0, 0, con.Width - 1, con.Height - 1));
                }
            }
            else if(Border)
            {
                using(Pen pen = new Pen(BorderColor,penSize))
                {
                    e.Graphics.DrawRectangle(pen, new Rectangle(0, 0, con.Width-1, con.Height-1));
                }
            }
        }

        /// <summary>
        /// ヘルプアイコンを押した時のイベント<br />
        /// この処理に対して、連携させたい処理を入力して下さい
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icnHelp_Click(object sender, EventArgs e)
        {
            string path = "";
            // In development mode the icon opens the management tool for this `HelpId` and returns
            // before `HelpIcon_Click` is raised.
            if(HelpData.isDevelop) // ヘルプアイコン管理ツールの立ち上げ
            {
                string helpIconManagerPath = System.IO.Path.Combine(Application.StartupPath, "HelpIconManager","HelpIconManager.exe");
                // If the tool is missing, an error dialog is shown and nothing else runs.
                if (!System.IO.File.Exists(helpIconManagerPath))
                {
                    NsMessageBox.ShowCustomDialog(NsMessageBox.MainForm, "ヘルプアイコン管理ツールが存在しません。", "ヘルプアイコン管理ツールエラー", Common.Enums.NsMessageBoxIcon.Error);
                    return;
                }
                ExeLauncher.LaunchWaitForExit(helpIconManagerPath, false, this.HelpId);
                return;
            }
            else
            {
                // A path under the startup folder is built only for kind "3"; the other kinds use
                // `内容` directly or not at all.
                path = this._helpModel.ヘルプ表示区分 == "3" ? System.IO.Path.Combine(Application.StartupPath, this._helpModel.内容) : "";

                // "1" shows `件名` and `内容` in a message display, "2" hands `内容` to the browser and
                // "3" opens a file; other values open nothing but still raise `HelpIcon_Click`.
                switch (this._helpModel.ヘルプ表示区分)
                {
                    case "1": // メッセージ表示
                        ucHelpMessageDisplay ucHelpMessageDisplay = new ucHelpMessageDisplay();

                        // Casts the top-level control to `Form`, so this expects the control to
                        // sit on a form.
                        ucHelpMessageDisplay.ucHelpMessageDisplay_Show((Form)this.TopLevelControl, this._helpModel.件名, this._helpModel.内容);

                        break;
                    case "2": // 外部ブラウザ表示
                        NsFunctions.OpenBrowser(this._helpModel.内容);
                        break;
                    case "3": // ファイル表示
                        // The extension is compared in lower case, so ".HTML" and ".Pdf" match
                        // too; any other extension opens with the default application.
                        switch (System.IO.Path.GetExtension(this._helpModel.内容).ToLower())
                        {
                            case ".html":
                            case ".htm":
                                NsFunctions.OpenBrowser(path);
                                break;
                            case ".pdf":
                                NsFunctions.OpenPDF(path);
                                break;
                            default:
                                NsFunctions.OpenWithDefaultApp(path);
                                break;
                        }
                        break;
                }
            }

            // Raised after the built-in help action, in every case except the development-mode
            // branch.
            if (HelpIcon_Click != null)
            {
                HelpIcon_Click(this, e);
            }
        }

        /// <summary>
        /// ユーザーコントロールにフォーカスを当てます
        /// </summary>
        public void SetFocus()
        {
            // Focusing the editor triggers `datInputArea_GetFocus`, which raises
            // `UcDate_GetFocus`.
            this.datInputArea.Focus();
        }

        /// <summary>
        /// ユーザーコントロールの入力内容を全選択するメソッド
        /// </summary>
        public void SetSelectALL()
        {
            this.datInputArea.SelectAll();
        }

        /// <summary>
        /// ユーザーコントロールの入力内容をクリアするメソッド
        /// </summary>
        public void Clear()
        {
            // Clears the editor itself; error state and colors stay until the next check.
            this.datInputArea.Clear();
        }

        private void datInputArea_ValueChanged_1(object sender, EventArgs e)
        {
            if (UcDate_ValueChanged != null)
            {
                // Forwards the editor as the sender rather than this control.
                UcDate_ValueChanged(sender, e);
            }
        }
        private void chkYearDisplayChange_Cliked(object sender, EventArgs e)
        {
            // After `ChangeYearDisp`, subscribers see the updated era, with the checkbox as the
            // sender.
            ChangeYearDisp();

            if (YearDisplayTypeChange_Click != null)
            {
                YearDisplayTypeChange_Click(sender, e);
            }
        }

        private void chkYearDisplayChange_CheckedChanged(object sender, EventArgs e)
        {
            // This also runs for checks made in code, such as `SetYearDisplayType` and
            // `SetDateFormat`; on a user click, one of the two handlers changes the era and the
            // other finds both in agreement and returns.
            ChangeYearDisp();
        }

        public void SetYearDisplayType(bool isWareki)
        {
            // Goes through `CheckedChanged`, so `true` while in `Seireki` switches to `Wareki`,
            // and `false` while in `Custom` changes nothing.
            this.chkYearDisplayChange.Checked = isWareki ? true : false;
        }

        //ツールチップに表示するデータを取得する
        private ToolTipDataModel SetToolTipDateModel()
        {
            // A snapshot of the current settings for the tooltip builder; `特殊文字制限` is fixed to
            // false for dates.
            ToolTipDataModel toolTipDataModel = new ToolTipDataModel();
            toolTipDataModel.必須 = this.Mandatory;
            toolTipDataModel.特殊文字制限 = false;
            toolTipDataModel.日付表示書式 = this.DateDisplayType;
            toolTipDataModel.日付表示書式_年 = this._yearFormat;
            toolTipDataModel.日付表示書式_月 = this._monthFormat;
            toolTipDataModel.日付表示書式_日 = this._dayFormat;
            toolTipDataModel.年表示書式 = this.YearDisplayType;
            toolTipDataModel.カスタム書式 = this.CustomFormat;

            return toolTipDataModel;
        }

        private void datInputArea_MouseLeave(object sender, EventArgs e)
        {
            // Hides the tooltip as soon as the pointer leaves the editor.
            toolTip.Hide((Control)sender);
        }
    }
}
