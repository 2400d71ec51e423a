/*
 * Draws a rounded button with an optional icon and title, coloring its border, background, icon
 * and text from four state color sets that each hold Normal, Hover, Selected and Disable colors.
 * Style presets fill those sets, and changes to a set, to Enabled or to the border flag all go
 * through ActiveChanged, which paints the resting or disabled look. Hover is detected by checking
 * the cursor position on each Application.Idle tick, and the press and release handlers paint the
 * Selected and Hover colors. Child controls forward their mouse and click events to the button
 * itself, and Enter, Space or PerformClick simulate a timed press and release that ends in Click.
 */
using GrapeCity.Win.Buttons;
using GrapeCity.Win.Common;
using GrapeCity.Win.Editors; using GrapeCity.Win.PlusPak;
using Galvetix.Common;
using Galvetix.Controls.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace Galvetix.Controls
{
	/// <summary>
	/// 　|
	/// /&lt;　登録された色を適用するユーザーコントロールです。<br/>
	/// /|￣￣￣￣|<br/>
	/// ￣￣￣￣￣<br/>
	/// </summary>
	public partial class ucButton : UserControl, IButtonControl
	{
		#region デザインモードフラグ
		/// <summary>
		/// LicenseManager reports design time even inside the constructor, before Site is assigned;
		/// Site.DesignMode covers the later calls.
		/// </summary>
		private bool _isDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime || (Site != null && Site.DesignMode);
		#endregion

		// ==========================
		//   Debug
		// ==========================
		private bool _debugDisable = true;
		/// <summary>
		/// In design mode this flag replaces Enabled in ActiveChanged, the IconKey setter and the
		/// hover check, so true shows the enabled look and false previews the disabled look. At run
		/// time Enabled is used instead.
		/// </summary>
		[Category("ucButton Debug"), Description("デザイン上で無効状態の見た目を確認するためのデバッグ用プロパティ。実行時には無視されます。")]
		public bool DebugDisable
		{
			get => _debugDisable;
			set
			{
				_debugDisable = value;
				ActiveChanged();
			}
		}

		/// <summary>
		/// When false, the press handlers skip the Selected colors and the release handler skips
		/// its repaint, so the button keeps whatever look it already had.
		/// </summary>
		[Category("ucButton"), Description("押下時の見た目を変化させるかを設定。各カラーセットのPushedを無し(BackSpaseなどで削除)にするでも可。")]
		public bool Pushable { get; set; } = true;

		[Category("ucButton")]
		public Keys Shortcut { get; set; } = default;

		// ==========================
		//   Style
		// ==========================
		public enum ButtonStyle
		{ 
			Normal,
			Blue,
			Green,
			Red,
			TextOnly,
			Control,
			Custom,
		};
		private ButtonStyle btnStyle;
		/// <summary>
		/// The setter runs ChangeButtonBtnStyle at once and overwrites the four color sets, so any
		/// set values assigned before it are lost.
		/// </summary>
		[Category("ucButton ColorSet"), Description("ボタンの表示スタイルを設定。Designer.csでの代入順に注意。\"ApplyStyle\"としてDesigner.csでカラーセットより上に来るようにしているだけ。")]
		public ButtonStyle ApplyStyle
		{
			get => btnStyle;
			set
			{
				btnStyle = value;
				ChangeButtonBtnStyle();
			}
		}
		/// <summary>
		/// Each preset writes fixed styles into all four sets. TextOnly turns the border off, calls
		/// Initialize on the border, background and title sets, fills only the states listed, and
		/// leaves the icon set as it is. Custom has no case, so the sets stay untouched while the
		/// repaint and layout still run.
		/// </summary>
		private void ChangeButtonBtnStyle()
		{
			switch (ApplyStyle)
			{
				case ButtonStyle.Normal:
					BtnBorder = true;
					BorderColorSet.SetBorderStyle(BackStyle.White);
					BackColorSet.SetBackStyle(BackStyle.White);
					IconColorSet.SetIconStyle(ContentStyle.Blue);
					TitleColorSet.SetIconStyle(ContentStyle.Black);
					break;
				case ButtonStyle.Blue:
					BtnBorder = true;
					BorderColorSet.SetBorderStyle(BackStyle.Blue);
					BackColorSet.SetBackStyle(BackStyle.Blue);
					IconColorSet.SetIconStyle(ContentStyle.White);
					TitleColorSet.SetTextStyle(ContentStyle.White);
					break;
				case ButtonStyle.Green:
					BtnBorder = true;
					BorderColorSet.SetBorderStyle(BackStyle.Green);
					BackColorSet.SetBackStyle(BackStyle.Green);
					IconColorSet.SetIconStyle(ContentStyle.White);
					TitleColorSet.SetTextStyle(ContentStyle.White);
					break;
				case ButtonStyle.Red:
					BtnBorder = true;
					BorderColorSet.SetBorderStyle(BackStyle.Red);
					BackColorSet.SetBackStyle(BackStyle.Red);
					IconColorSet.SetIconStyle(ContentStyle.White);
					TitleColorSet.SetTextStyle(ContentStyle.White);
					break;
				case ButtonStyle.TextOnly:
					BtnBorder = false;
					BorderColorSet.Initialize();
					BorderColorSet.Normal = Color.Transparent;
					BackColorSet.Initialize();
					BackColorSet.Normal = Color.Transparent;
					TitleColorSet.Initialize();
					TitleColorSet.Normal = ColorCommon.primaryColor;
					TitleColorSet.Hover = ColorCommon.secondaryColor400;
					TitleColorSet.Selected = Color.Black;
					break;
				case ButtonStyle.Control:
					BtnBorder = true;
					BorderColorSet.SetBorderStyle(BackStyle.Control);
					BackColorSet.SetBackStyle(BackStyle.Control);
					IconColorSet.SetIconStyle(ContentStyle.Blue);
					TitleColorSet.SetTextStyle(ContentStyle.Black);
					break;
			}
			// Colors are applied first and layout second, so a style change also re-centers the
			// icon and title.
			ActiveChanged();
			AlignContent();
		}

		[Category("ucButton Icon"), Description("アイコンを使用するかどうかを設定。")]
		public bool EnableIcon
		{
			get => enableIcon;
			set
			{
				enableIcon = value;
				// Showing or hiding the icon changes where the title starts, so layout runs again.
				pbIcon.Visible = enableIcon;
				AlignContent();
				Invalidate();
			}
		}
		private bool enableIcon;

		[Category("ucButton Title"), Description("タイトルを使用するかどうかを設定。")]
		public bool EnableTitle
		{
			get => enableTitle;
			set
			{
				enableTitle = value;
				// Hiding the title leaves its last bounds in place, because AlignContent only
				// moves the label while it is enabled.
				lblTitle.Visible = enableTitle;
				AlignContent();
				Invalidate();
			}
		}
		private bool enableTitle = true;

		[Category("ucButton"), Description("中の要素の余白を設定。")]
		public Padding ContentMargin
		{
			get => contentMargin;
			set
			{
				contentMargin = value;
				AlignContent();
				Invalidate();
			}
		}
		/// <summary>
		/// The Left and Right margins pad the icon and title horizontally. The vertical margin
		/// shrinks the title height and shifts both elements down by Top.
		/// </summary>
		private Padding contentMargin = new Padding(3, 0, 3, 0);

		[Category("ucButton"), Description("アイコンとタイトル間のスペースを設定。(タイトルのフォントがサイズによって自動縮小する関係で変化分かりにくいです)")]
		public int IconTextSpace
		{
			get => iconTextSpace;
			set
			{
				iconTextSpace = value;
				AlignContent();
				Invalidate();
			}
		}
		private int iconTextSpace;

		[Category("ucButton Back"), Description("背景枠線の有無を設定。")]
		public bool BtnBorder
		{
			get => btnBorder;
			set
			{
				btnBorder = value;
				ActiveChanged();
			}
		}
		private bool btnBorder = true;


		#region アイコン設定
		[Category("ucButton Icon")]
		[Description("アイコンを設定。")]
		public IconKey IconKey
		{
			get => iconKey;
			set
			{
				iconKey = value;
				// A zero key means no icon, so setting IconKey always overrides an earlier
				// EnableIcon value.
				EnableIcon = (uint)iconKey == 0 ? false : true;
				// The Disable color is used while disabled, or Normal if Disable is empty. The
				// same fallback is used throughout the file.
				if (_isDesignMode ? DebugDisable : Enabled)
				{
					pbIcon.BackgroundImage = IconManager.Instance.GetIcon(iconKey, IconColorSet.Normal);
				}
				else
				{
					pbIcon.BackgroundImage = IconManager.Instance.GetIcon(iconKey, !IconColorSet.Disable.IsEmpty ? IconColorSet.Disable : IconColorSet.Normal);
				}
				Invalidate();
			}
		}
		private IconKey iconKey;

		[Category("ucButton Icon")]
		[Description("アイコンのサイズを設定。")]
		public Size IconSize 
		{ 
			// There is no backing field; the size lives on the picture box and feeds the offset
			// used by AlignContent.
			get => pbIcon.Size;
			set
			{
				pbIcon.Size = value;
				AlignContent();
				Invalidate();
			}
		}
		#endregion

		#region タイトル
		[Category("ucButton Title")]
		[Description("タイトルの文字サイズを設定。")]
		public Font TitleFont { get => lblTitle.Font;
			set
			{ 
				lblTitle.Font = value;
				AlignContent();
				Invalidate();
			}
		}

		[Category("ucButton Title")]
		[Description("タイトルの表示テキストを設定")]
		public string Title
		{
			get => title;
			set
			{
				title = value;
				// The label shows the stored string as is, then layout runs so the width is
				// recomputed for the new text.
				lblTitle.Text = title;
				AlignContent();
				Invalidate();
			}
		}
		private string title = "テキスト";

		[Category("ucButton Title")]
		public bool AutoShrink
		{
			get => lblTitle.AutoShrink;
			set
			{
				lblTitle.AutoShrink = value;
				AlignContent();
				Invalidate();
			}
		}

		[Category("ucButton Title")]
		public TextHAlign TitleHAlign
		{
			get => lblTitle.TextHAlign;
			// Alignment is passed straight to the label and does not trigger a relayout.
			set => lblTitle.TextHAlign = value;
		}

		[Category("ucButton Title")]
		public TextVAlign TitleVAlign
		{
			get => lblTitle.TextVAlign;
			set => lblTitle.TextVAlign = value;
		}
		#endregion

		#region 色設定

		#region 背景色
		/// <summary>
		/// Content serialization makes the designer write the set's members instead of replacing
		/// the object. The setter moves the PropertyChanged subscription from the old set to the
		/// new one, so only the current set triggers repaints.
		/// </summary>
		[Category("ucButton ColorSet"), Description("背景のカラーセットを設定。ucButtonでは、Normal以外でなし(BackSpaseで削除)にすると代わりにNormalを適用します。")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StateColorSet BackColorSet
		{
			get => backColorSet;
			set
			{
				if (backColorSet != null) { backColorSet.PropertyChanged -= ucButton_ColorSetChanged; }
				backColorSet = value;
				if (backColorSet != null) { backColorSet.PropertyChanged += ucButton_ColorSetChanged; }
			}
		}
		private StateColorSet backColorSet = new StateColorSet();
		#endregion

		#region 背景枠線色
		[Category("ucButton ColorSet"), Description("背景枠線のカラーセットを設定。ucButtonでは、Normal以外でなし(BackSpaseで削除)にすると代わりにNormalを適用します。")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StateColorSet BorderColorSet
		{
			get => borderColorSet;
			set
			{
				if (borderColorSet != null) { borderColorSet.PropertyChanged -= ucButton_ColorSetChanged; }
				borderColorSet = value;
				if (borderColorSet != null) { borderColorSet.PropertyChanged += ucButton_ColorSetChanged; }
			}
		}
		private StateColorSet borderColorSet = new StateColorSet();
		#endregion

		#region アイコン色
		[Category("ucButton ColorSet"), Description("アイコンのカラーセットを設定。ucButtonでは、Normal以外でなし(BackSpaseで削除)にすると代わりにNormalを適用します。")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StateColorSet IconColorSet
		{
			get => iconColorSet;
			set
			{
				if (iconColorSet != null) { iconColorSet.PropertyChanged -= ucButton_ColorSetChanged; }
				iconColorSet = value;
				if (iconColorSet != null) { iconColorSet.PropertyChanged += ucButton_ColorSetChanged; }
			}
		}
		private StateColorSet iconColorSet = new StateColorSet();
		#endregion

		#region 文字色
		[Category("ucButton ColorSet"), Description("タイトルのカラーセットを設定。ucButtonでは、Normal以外でなし(BackSpaseで削除)にすると代わりにNormalを適用します。")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StateColorSet TitleColorSet
		{
			get => titleColorSet;
			set
			{
				if (titleColorSet != null) { titleColorSet.PropertyChanged -= ucButton_ColorSetChanged; }
				titleColorSet = value;
				if (titleColorSet != null) { titleColorSet.PropertyChanged += ucButton_ColorSetChanged; }
			}
		}
		private StateColorSet titleColorSet = new StateColorSet();
		#endregion

		/// <summary>
		/// Any single color edit in any of the four sets repaints the resting or disabled look
		/// through ActiveChanged.
		/// </summary>
		private void ucButton_ColorSetChanged(object sender, PropertyChangedEventArgs e)
		{
			ActiveChanged();
		}
		#endregion

		// ==========================
		//   ToolTip
		// ==========================
		[Category("ToolTip"), Description("ツールチップのメッセージを設定します。")]
		public string ToolTipMessage
		{
			// Only direct children get the tip. In the designer layout that is just the background
			// panel, which fills the control.
			get => toolTipMessage;
			set
			{
				toolTipMessage = value;
				foreach (Control control in Controls)
					toolTip.SetToolTip(control, NsConvert.toString(toolTipMessage));
			}
		}
		/// <summary>
		/// The message is stored here and also pushed to the tooltip on each assignment.
		/// </summary>
		public string toolTipMessage = "";

		[DefaultValue(false)]
		public new bool TabStop
		{
			get => base.TabStop;
			set
			{
				base.TabStop = value;
				// Selectable follows TabStop, so the button can take focus, and react to Enter and
				// Space, only while TabStop is on.
				SetStyle(ControlStyles.Selectable, base.TabStop);
			}
		}

		// ==========================
		//   Default Function
		// ==========================

		public ucButton()
		{
			InitializeComponent();

			// New controls start out neither tab stops nor selectable, which matches the
			// DefaultValue(false) on TabStop.
			if (!IsHandleCreated)
			{
				base.TabStop = false;
				base.SetStyle(ControlStyles.Selectable, false);
			}

			if (ApplyStyle == ButtonStyle.Custom)
			{
				BorderColorSet.Initialize();
				BackColorSet.Initialize();
				IconColorSet.Initialize();
				TitleColorSet.Initialize();
			}

			// 色セットのハンドラ
			BackColorSet.PropertyChanged += ucButton_ColorSetChanged;
			BorderColorSet.PropertyChanged += ucButton_ColorSetChanged;
			IconColorSet.PropertyChanged += ucButton_ColorSetChanged;
			TitleColorSet.PropertyChanged += ucButton_ColorSetChanged;

			// フォームのアイドルイベントをフック（常時ホバーチェックのため）
			Application.Idle += Application_Idle;
			Disposed += (s, e) => Application.Idle -= Application_Idle;

			// 自分のイベント
			EnabledChanged += ucButton_EnabledChanged;
			MouseDown += ucButton_MouseDown;
			MouseUp += ucButton_MouseUp;

			// This must run after InitializeComponent, because the child controls are created
			// there.
			RegisterEventsToChildren();
		}

		// ==========================
		//   コンテキストメニューイベント登録
		// ==========================
		protected override void OnHandleCreated(EventArgs e)
		{
			// Once a handle exists the preset is applied again, so for every style except Custom
			// the color sets take their preset values at this point.
			base.OnHandleCreated(e);
			ChangeButtonBtnStyle();
		}
		protected override void OnContextMenuStripChanged(EventArgs e)
		{
			base.OnContextMenuStripChanged(e);
			// Removing before adding keeps a single subscription when the same strip is assigned
			// again.
			if (ContextMenuStrip is IMouseEnteredComponent cmenuStrip)
			{
				this.MouseEnter -= cmenuStrip.Control_MouseEnter; // 重複防止
				this.MouseEnter += cmenuStrip.Control_MouseEnter;
			}
		}
		// ==========================
		//   子コントロールのイベント登録
		// ==========================
		private void RegisterEventsToChildren()
		{
			// The list holds one entry whose action wires the six forwarding handlers. Each direct
			// child is passed to RegisterEventsToAll together with that list.
			List<(string, Action<Control>)> handler = new List<(string, Action<Control>)>
			{
				("", (Control c) =>
				{
					c.Click += Child_Click;
					c.MouseEnter += Child_MouseEnter;
					c.MouseHover += Child_MouseHover;
					c.MouseLeave += Child_MouseLeave;
					c.MouseUp += Child_MouseUp;
					c.MouseDown += Child_MouseDown;
				}),
			};
			foreach(Control control in Controls)
				control.RegisterEventsToAll(handler);
		}

		// ==========================
		//   レイアウト調整
		// ==========================
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The background panel docks to Fill, so resizing changes its size and the icon and
			// title must be positioned again.
			AlignContent();
		}

		#region 内部処理

		// ==========================
		//   内部処理
		// ==========================
		#region ActiveChange
		private void ucButton_EnabledChanged(object sender, EventArgs e)
		{
			ActiveChanged();
		}
		private bool IsMouseInsideSelf()
		{
			// The cursor is read in screen coordinates and converted to client coordinates before
			// the bounds test.
			Point clientPos = this.PointToClient(Cursor.Position);
			return this.ClientRectangle.Contains(clientPos);
		}
		#endregion
		#region Activeになったときのスタイル変更
		/// <summary>
		/// Remembers the hover look last applied, so the idle check repaints only when the cursor
		/// crosses the control's edge.
		/// </summary>
		private bool isInControl = false;
		private void ApplyEnterStyle()
		{
			if (Enabled)
			{
				isInControl = true;
				// The Hover color is used when set, or Normal otherwise, for all four parts.
				// Nothing changes while the button is disabled.
				pnBack.BorderColor = !BorderColorSet.Hover.IsEmpty ? BorderColorSet.Hover : BorderColorSet.Normal;
				pnBack.BackColor = !BackColorSet.Hover.IsEmpty ? BackColorSet.Hover : BackColorSet.Normal;
				pbIcon.BackgroundImage = IconManager.Instance.GetIcon(IconKey, !IconColorSet.Hover.IsEmpty ? IconColorSet.Hover : IconColorSet.Normal);
				lblTitle.ForeColor = !TitleColorSet.Hover.IsEmpty ? TitleColorSet.Hover : TitleColorSet.Normal;
			}
		}
		private void ApplyLeaveStyle()
		{
			if(Enabled)
			{
				isInControl = false;
				// A focused button keeps its Hover border after the mouse leaves, so focus stays
				// visible.
				pnBack.BorderColor = Focused ?BorderColorSet.Hover : BorderColorSet.Normal;
				pnBack.BackColor = BackColorSet.Normal;
				pbIcon.BackgroundImage = IconManager.Instance.GetIcon(IconKey, IconColorSet.Normal);
				lblTitle.ForeColor = TitleColorSet.Normal;
			}
		}
		#endregion
		#region 外部からでも設定してマウス状態を更新
		private void Application_Idle(object sender, EventArgs e)
		{
			CheckMouseHoverState();
		}
		private void CheckMouseHoverState()
		{
			// The same enabled test as ActiveChanged, so a disabled button never shows hover.
			if (!(_isDesignMode ? DebugDisable : Enabled))
				return;
			if (!IsRelatedActiveForm()) 
				return;

			Point clientPos = this.PointToClient(Cursor.Position);
			// This local shadows the field. The local is the current cursor test, and
			// this.isInControl is the state last painted.
			bool isInControl = this.ClientRectangle.Contains(clientPos);
			
			// While the context menu is open, the hover look is kept even though the cursor sits
			// over the menu and not the button.
			if((this.ContextMenuStrip as ToolStripDropDown)?.Visible ?? false)
			{
				if(!this.isInControl)
					ApplyEnterStyle();
				return;
			}
			// Only a change of state repaints. For example, inside with the field false applies
			// enter, outside with the field true applies leave, and the other two cases do
			// nothing.
			if (isInControl && !this.isInControl)
				ApplyEnterStyle();
			else if (!isInControl && this.isInControl)
				ApplyLeaveStyle();
		}
		private bool IsRelatedActiveForm()
		{
			Form activeForm = Form.ActiveForm;
			// Hover is tracked only while this control's own form is active. FindForm returning
			// null never matches a non-null active form.
			if (activeForm == null) return false;

			Form myForm = this.FindForm();
			if (activeForm == myForm) return true;
			else return false;
		}
		#endregion
		#region プッシュスタイル
		/// <summary>
		/// Presses on child controls reach here through Child_MouseDown, so the pushed look appears
		/// wherever on the button the press lands.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(Enabled && Pushable)
			{
				pnBack.BorderColor = !BorderColorSet.Selected.IsEmpty ? BorderColorSet.Selected : BorderColorSet.Normal;
				pnBack.BackColor = !BackColorSet.Selected.IsEmpty ? BackColorSet.Selected : BackColorSet.Normal;
				pbIcon.BackgroundImage = IconManager.Instance.GetIcon(IconKey, !IconColorSet.Selected.IsEmpty ? IconColorSet.Selected : IconColorSet.Normal);
				lblTitle.ForeColor = !TitleColorSet.Selected.IsEmpty ? TitleColorSet.Selected : TitleColorSet.Normal;
			}
			base.OnMouseDown(e);
		}
		/// <summary>
		/// PerformClick also calls this with empty arguments, so it uses no mouse data.
		/// </summary>
		private void ucButton_MouseDown(object sender, EventArgs e)
		{
			if (Enabled && Pushable)
			{
				pnBack.BorderColor = !BorderColorSet.Selected.IsEmpty ? BorderColorSet.Selected : BorderColorSet.Normal;
				pnBack.BackColor = !BackColorSet.Selected.IsEmpty ? BackColorSet.Selected : BackColorSet.Normal;
				pbIcon.BackgroundImage = IconManager.Instance.GetIcon(IconKey, !IconColorSet.Selected.IsEmpty ? IconColorSet.Selected : IconColorSet.Normal);
				lblTitle.ForeColor = !TitleColorSet.Selected.IsEmpty ? TitleColorSet.Selected : TitleColorSet.Normal;
			}
		
		}
		private void ucButton_MouseUp(object sender, EventArgs e)
		{
			// PointToClient in IsMouseInsideSelf needs a live handle, so a disposed or unrealized
			// control returns early.
			if (IsDisposed || !IsHandleCreated) return;
			if (Enabled && Pushable)
			{
				// A release over the button, or on a focused button, shows Hover; otherwise the
				// Normal colors come back.
				if (IsMouseInsideSelf() || this.Focused)
				{
					pnBack.BorderColor = !BorderColorSet.Hover.IsEmpty ? BorderColorSet.Hover : BorderColorSet.Normal;
					pnBack.BackColor = !BackColorSet.Hover.IsEmpty ? BackColorSet.Hover : BackColorSet.Normal;
					pbIcon.BackgroundImage = IconManager.Instance.GetIcon(IconKey, !IconColorSet.Hover.IsEmpty ? IconColorSet.Hover : IconColorSet.Normal);
					lblTitle.ForeColor = !TitleColorSet.Hover.IsEmpty ? TitleColorSet.Hover : TitleColorSet.Normal;
				}
				else
				{
					pnBack.BorderColor = BorderColorSet.Normal;
					pnBack.BackColor = BackColorSet.Normal;
					pbIcon.BackgroundImage = IconManager.Instance.GetIcon(IconKey, IconColorSet.Normal);
					lblTitle.ForeColor = TitleColorSet.Normal;
				}
			}
		}
		#endregion
		#region 子の各イベントを親に飛ばすやつ
		/// <summary>
		/// The children cover the whole surface, so without forwarding the button's own Click and
		/// mouse events would never fire. Forwarded MouseEventArgs keep coordinates relative to the
		/// child that received them.
		/// </summary>
		private void Child_Click(object sender, EventArgs e)
		{
			this.OnClick(e);
		}
		private void Child_MouseEnter(object sender, EventArgs e)
		{
			this.OnMouseEnter(e);
		}

		private void Child_MouseHover(object sender, EventArgs e)
		{
			this.OnMouseHover(e);
		}

		private void Child_MouseLeave(object sender, EventArgs e)
		{
			this.OnMouseLeave(e);
		}
		private void Child_MouseUp(object sender, MouseEventArgs e)
		{
			this.OnMouseUp(e);
		}

		private void Child_MouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}
		#endregion
		#region 表示更新
		private void ActiveChanged()
		{
			// For the enabled look, Normal colors are used and the border is transparent when
			// BtnBorder is off. For the disabled look, each part uses Disable and falls back to
			// Normal when Disable is empty.
			if (_isDesignMode ? DebugDisable : Enabled)
			{
				pnBack.BorderColor = btnBorder ? BorderColorSet.Normal : Color.Transparent;
				pnBack.BackColor = BackColorSet.Normal;
				pbIcon.BackgroundImage = IconManager.Instance.GetIcon(iconKey, IconColorSet.Normal);
				lblTitle.ForeColor = TitleColorSet.Normal;
			}
			else
			{
				if (btnBorder)
				{
					pnBack.BorderColor = !BorderColorSet.Disable.IsEmpty ? BorderColorSet.Disable : BorderColorSet.Normal;
				}
				else
				{
					pnBack.BorderColor = Color.Transparent;
				}
				pnBack.BackColor = !BackColorSet.Disable.IsEmpty ? BackColorSet.Disable : BackColorSet.Normal;
				pbIcon.BackgroundImage = IconManager.Instance.GetIcon(iconKey, !IconColorSet.Disable.IsEmpty ? IconColorSet.Disable : IconColorSet.Normal);
				lblTitle.ForeColor = !TitleColorSet.Disable.IsEmpty ? TitleColorSet.Disable : TitleColorSet.Normal;
			}
			Invalidate();
		}
		#endregion
		#region アイコン、テキスト配置
		/// <summary>
		/// With the default 80x30 size, a margin of 3,0,3,0, a 20x20 icon and a space of 0, the
		/// icon goes to (3, 5) and offsetLeft becomes 23. The title is then 80-(23+0+3)=54 wide and
		/// 30-0-2=28 high, placed at left 23 and top (30-28)/2+0+2=3. Without the icon it is 74
		/// wide at left 3.
		/// </summary>
		private void AlignContent()
		{
			int offsetLeft = ContentMargin.Left;
			if(EnableIcon)
            {
				offsetLeft += pbIcon.Width;
				pbIcon.Left = pnBack.Left + ContentMargin.Left;
				pbIcon.Top = (pnBack.Height - pbIcon.Height - ContentMargin.Vertical) / 2 + ContentMargin.Top;
			}
			if(EnableTitle)
            {
				lblTitle.Width = pnBack.Width - (offsetLeft + IconTextSpace + ContentMargin.Right);
				lblTitle.Height = pnBack.Height - ContentMargin.Vertical - 2;
				lblTitle.Left = pnBack.Left + offsetLeft;
				lblTitle.Top = (pnBack.Height - lblTitle.Height) / 2 + ContentMargin.Top + 2;
			}
		}
		#endregion
		#region IButtonControl
		/// <summary>
		/// Public so a menu can restore the leave look when it closes.
		/// </summary>
		public void OnMenuDeactivated(object sender, EventArgs e)
		{
			ApplyLeaveStyle();
		}
		private DialogResult _dialogResult;
		public DialogResult DialogResult
		{
			get => _dialogResult;
			set => _dialogResult = value;
		}

		/// <summary>
		/// A form calls this when the button becomes or stops being its default button, so the
		/// default button shows the hover look.
		/// </summary>
		public void NotifyDefault(bool value)
		{
			if (value)
				ApplyEnterStyle();
			else
				ApplyLeaveStyle();
		}

		private bool isKeyClick = false;
		/// <summary>
		/// Returns at once and raises Click about 100 ms later on the UI thread, so callers must
		/// not expect Click to have run on return. Refresh paints the pushed look right away,
		/// because the wait happens off the UI thread. After it, Invoke runs the release, Click and
		/// leave look in that order.
		/// </summary>
		public void PerformClick()
		{
			if (!Enabled) return;
			ucButton_MouseDown(this, System.EventArgs.Empty);
			Refresh();
			Task.Run(async() =>
			{
				await Task.Delay(100);
				if (IsHandleCreated && !IsDisposed)
				{
					this.Invoke(new Action(() =>
					{
						ucButton_MouseUp(this, System.EventArgs.Empty);
						this.OnClick(EventArgs.Empty);
						isKeyClick = true;
						ApplyLeaveStyle();
					}));
				}
			});
		}

		/// <summary>
		/// The 0xFFFF mask strips modifier bits, so Shift+Enter or Ctrl+Space also match. The key
		/// is handled only when TabStop is on, and returning true consumes it.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (!Enabled) return false;

			// ---- 採用プロパティがあるときだけ拾う ----
			if (((int)keyData & 0xFFFF) == (int)Keys.Enter ||
				((int)keyData & 0xFFFF) == (int)Keys.Space)
			{
				if (TabStop)
				{
					PerformClick();
					return true;
				}
			}
			return base.ProcessDialogKey(keyData);
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Focus is shown by the Hover border alone; the background, icon and title keep their
			// Normal colors.
			if (Enabled && TabStop)
			{
				pnBack.BorderColor = !BorderColorSet.Hover.IsEmpty ? BorderColorSet.Hover : BorderColorSet.Normal;
				pnBack.BackColor = BackColorSet.Normal;
				pbIcon.BackgroundImage = IconManager.Instance.GetIcon(IconKey, IconColorSet.Normal);
				lblTitle.ForeColor = TitleColorSet.Normal;
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			isKeyClick = false;
			if (Enabled)
			{
				// On losing focus the look follows the cursor: hover if the cursor is still
				// inside, leave otherwise.
				if (IsMouseInsideSelf())
					ApplyEnterStyle();
				else
					ApplyLeaveStyle();
			}
		}
        protected override void WndProc(ref Message m)
        {
            // One window message is dropped before default processing whenever the context menu
            // strip implements IMouseEnteredComponent. Every other message goes to the base
            // handler.
            if(ContextMenuStrip is IMouseEnteredComponent && m.Msg == 0x007B)
			{
				return;
			}
            base.WndProc(ref m);
        }
		#endregion
		#endregion
	}
}
