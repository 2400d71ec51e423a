/*
 * Shows a drop-down whose rows are controls stacked in a FlowLayoutPanel inside an auto-scrolling
 * Panel, hosted as one ToolStrip item. Setting TargetControl hooks the target's MouseEnter and
 * Click events, and either one calls ShowMenu. ShowMenu rescales the rows by
 * UserSetting.LayoutScaleFactor, caps the height at MaxMenuHeight, places the menu at ShowPivot
 * plus ShowOffset relative to the target, and starts a 100 ms timer. Each timer tick closes the
 * menu once the cursor has left both the target and the menu. The rounded region is applied
 * through BeginInvoke after opening, so it uses the final size.
 */
using System; using System.Collections.Generic; using System.Drawing; using System.IO; using System.Linq; using System.Net.Http; using System.Threading; using System.Threading.Tasks; using System.Windows.Forms; // implicit usings of the .NET 6 Windows Forms SDK
using System.ComponentModel;
using Galvetix.Common.User;

namespace Galvetix.Controls.Components.ContextMenu
{
    public class MouseHoverScrollableContextMenu : ToolStripDropDown
    {
        /* パブリック・プロパティ宣言部 */
        #region "プロパティ"

        #region "メニュー関連のプロパティ"
        /// <summary>
        /// メニュー本体の最大高さ
        /// </summary>
        [Category("Context Menu Settings")]
        public int MaxMenuHeight { get; set; } = 300;

        /// <summary>
        /// メニュー項目のフォント
        /// </summary>
        [Category("Context Menu Settings")]
        public Font MenuItemFont { get; set; } = new Font("メイリオ", 9f, FontStyle.Regular);

        /// <summary>
        /// メニュー項目のアイコンサイズ
        /// </summary>
        [Category("Context Menu Settings")]
        public Size MenuItemIconSize { get; set; } = new Size(22, 22);
        #endregion

        #region "保持プロパティ"
        /// <summary>
        /// マウスホバー時に見ているタイマー
        /// </summary>
        private System.Windows.Forms.Timer _mouseCheckTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Picks which point of the target's client area anchors the menu; Cursor uses the mouse
        /// position inside the target instead of a fixed point.
        /// </summary>
        [Browsable(true)]
        [Category("Context Menu Settings")]
        public ContextMenuPivot ShowPivot { get; set; } = ContextMenuPivot.BottomLeft;

        /// <summary>
        /// Passed unchanged to Show together with the screen point from GetRelationPoint.
        /// </summary>
        [Browsable(true)]
        [Category("Context Menu Settings")]
        public ToolStripDropDownDirection ShowDirection { get; set; } = ToolStripDropDownDirection.Default;

        // ShowPivotの値に応じた計算方法をディクショナリで定義して配列ではなく名前で引き当てられるように。
        private readonly Dictionary<ContextMenuPivot, Func<Size, Point>> _pivotPointFuncs = new()
        {
            { ContextMenuPivot.TopLeft, size => new Point(0, 0) },
            { ContextMenuPivot.TopCenter, size => new Point(size.Width / 2, 0) },
            { ContextMenuPivot.TopRight, size => new Point(size.Width, 0) },
            { ContextMenuPivot.MiddleLeft, size => new Point(0, size.Height / 2) },
            { ContextMenuPivot.MiddleCenter, size => new Point(size.Width / 2, size.Height / 2) },
            { ContextMenuPivot.MiddleRight, size => new Point(size.Width, size.Height / 2) },
            { ContextMenuPivot.BottomLeft, size => new Point(0, size.Height) },
            { ContextMenuPivot.BottomCenter, size => new Point(size.Width / 2, size.Height) },
            { ContextMenuPivot.BottomRight, size => new Point(size.Width, size.Height) },
        };
        #endregion

        
        public MouseHoverScrollableContextMenu()
        {
            InitializeComponent();
            Initialize();
        }
        /// <summary>
        /// Registers with the container before InitializeComponent and Initialize, so the designer
        /// tracks this component.
        /// </summary>
        public MouseHoverScrollableContextMenu(IContainer container)
        {
            // プロジェクトデザイナへ登録
            container.Add(this);                // コンポーネントをデザイナへ登録
            InitializeComponent();              // コンポーネントを初期化（プロパティエディタ表示）
            Initialize();                       // コンポーネントを初期化（コード）
        }

        #endregion


        #region "メニューの初期化"


        /// <summary>
        /// スクロール対象のパネル
        /// </summary>
        private Panel _scrollPanel;

        /// <summary>
        /// スクロール対象のレイアウト
        /// </summary>
        private FlowLayoutPanel _layout;

        /// <summary>
        /// Builds the fixed structure: one ToolStripControlHost wraps _scrollPanel, and
        /// _scrollPanel wraps _layout; AddItem puts rows into _layout, not into Items.
        /// </summary>
        private void Initialize()
        {
            Renderer = new RoundedContextMenuRenderer();

            // ディフォルトで設定されるmin/max size は強制的に小ささくしてしまうために無効化する
            AutoSize = false;

            // ドロップダウンメニュー外側をパディングを０にする
            Padding = Padding.Empty;

            // スクロールパネルの初期化
            _scrollPanel = new Panel() { AutoScroll = true, Padding = Padding.Empty, Margin = Padding.Empty };

            // レイアウトの初期化
            _layout = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoSize = true,
                Dock = DockStyle.None
            };

            // _layout is undocked and auto-sized, so it grows to fit its rows; when it is taller
            // than _scrollPanel, AutoScroll lets the panel scroll.
            _scrollPanel.Controls.Add(_layout);

            // ホストをToolStripItemとして扱うための設定
            var host = new ToolStripControlHost(_scrollPanel) { Padding = Padding.Empty, Margin = Padding.Empty, AutoSize = false };
            Items.Add(host);

            // Only wires the tick handler; ShowMenu starts the timer and a tick that finds the
            // cursor outside stops it.
            CreateTimer();
        }

        /// <summary>
        /// メニューアイテムを追加
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(CustomContextMenuItem item)
        {
            _layout.Controls.Add(item);
            // Handlers that were subscribed before AddItem run first, and then the menu closes.
            item.Click += (_, _) => { this.Close(); };
        }

        public void ClearItems()
        {
            // The menu keeps its old size until the next ShowMenu calls ApplyHeightLimit again.
            _layout.Controls.Clear();
        }

        protected override void OnOpening(CancelEventArgs e)
        {
            base.OnOpening(e);
            RoundedContextMenuRenderer.PrepareStripLayout(this);

            // 角丸化＆背景などの最終レイアウトは “次のメッセージループ” に遅延
            if (IsHandleCreated)
            {
                // Queued behind the current message so the opening layout has finished before the
                // region is computed.
                BeginInvoke(new Action(ApplyRegionSafe));
            }
            else
            {
                // With no handle yet, the region is applied once HandleCreated fires.
                HandleCreated += OnHandleCreatedOnce;
            }
        }

        private void OnHandleCreatedOnce(object? sender, EventArgs e)
        {
            // Unsubscribes before queuing, so this handler runs once for each opening that lacked
            // a handle.
            HandleCreated -= OnHandleCreatedOnce;
            BeginInvoke(new Action(ApplyRegionSafe));
        }

        private void ApplyRegionSafe()
        {
            // ここで初めてサイズ確定させて角丸を適用
            PerformLayout();
            // The PerformLayout just above fixes the size first, so the region is built from the
            // final bounds.
            RoundedContextMenuRenderer.ApplyRegion(this);
        }

        #endregion

        #region "メニューの開始"
        /// <summary>
        /// ターゲットコントロール
        /// アタッチされている。
        /// </summary>
        private Control? _target;

        /// <summary>
        /// マウスホバー対象コントロール
        /// </summary>
        [Browsable(true)]
        [Category("Context Menu Settings")]
        [Description("マウスホバーでメニューを表示する対象コントロール")]
        public Control? TargetControl
        {
            get => _target;
            set
            {
                // The same control returns early; otherwise the handlers move from the old target
                // to the new one, and null only detaches.
                if (_target == value) return;

                // 旧アタッチを解除
                DetachTarget(_target);
                // 新アタッチ
                _target = value;
                AttachTarget(_target);
            }
        }

        private void AttachTarget(Control? ctrl)
        {
            if (ctrl == null) return;
            ctrl.MouseEnter += Control_MouseEnter;
            ctrl.Click += Control_Click;
        }

        private void DetachTarget(Control? ctrl)
        {
            if (ctrl == null) return;
            ctrl.MouseEnter -= Control_MouseEnter;
            ctrl.Click -= Control_Click;
        }

        /// <summary>
        /// コントロールにマウスが入った時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Control_MouseEnter(object? sender, EventArgs e)
        {
            // Public so other code can forward a mouse-enter; any Control sender opens the menu,
            // but ShowMenu still needs _target to be set.
            if (sender is Control)
            {
                ShowMenu();
            }
        }

        private void Control_Click(object? sender, EventArgs e)
        {
            // A click while the menu is open does nothing, so the menu is not shown or
            // repositioned twice.
            if (!Visible)
            {
                ShowMenu();
            }
        }

        /// <summary>
        /// マウスホバー時に見ているタイマーを作成
        /// </summary>
        private void CreateTimer()
        {
            // デザインモードの場合は作らない
            if (IsInDesignMode()) return;

            _mouseCheckTimer.Interval = 100; // 100msごとにチェック
            // The timer is not started here; it runs only between ShowMenu and a tick that finds
            // the cursor outside.
            _mouseCheckTimer.Tick += MouseCheckTimer_Tick;
        }

        /// <summary>
        /// Added in the target's client coordinates before converting to screen; for example,
        /// BottomLeft on a 120×30 target with offset (4,2) gives client point (4,32).
        /// </summary>
        [Browsable(true)]
        [Category("Context Menu Settings")]
        public Point ShowOffset { get; set; }

        private Point GetPivotPoint(ContextMenuPivot pivot, Size parentSize)
        {
            if (pivot == ContextMenuPivot.Cursor)
            {
                // Gives the cursor position in the target's client coordinates, or (0,0) when
                // there is no target.
                return _target?.PointToClient(Cursor.Position) ?? Point.Empty;
            }

            // Integer division rounds down: BottomCenter on a 121×30 target gives (60,30); a pivot
            // without an entry falls back to (0,0).
            return _pivotPointFuncs.TryGetValue(pivot, out var func) ? func(parentSize) : Point.Empty;
        }

        /// <summary>
        /// メニューを指定した座標に表示する
        /// </summary>
        public void ShowMenu()
        {
            // Without a target nothing is scaled or shown.
            if (_target != null)
            {
                // A new font is built on every show, for example 9pt × 1.5 = 13.5pt; the icon size
                // is truncated, so 22 × 1.5 gives 33×33.
                this.Font = new Font(MenuItemFont.FontFamily, MenuItemFont.Size * UserSetting.LayoutScaleFactor, MenuItemFont.Style);
                this.ImageScalingSize = new Size((int)(MenuItemIconSize.Width * UserSetting.LayoutScaleFactor)
                                               , (int)(MenuItemIconSize.Height * UserSetting.LayoutScaleFactor));

                // 各アイテムのスケーリング調整
                foreach (var row in _layout.Controls.OfType<CustomContextMenuItem>())
                {
                    row.Font = this.Font;
                    // Rows take only the width of ImageScalingSize as their square icon size.
                    row.IconSize = this.ImageScalingSize.Width;
                    // The 5 px gap is scaled and truncated: with a factor of 1.5 it becomes 7.
                    row.IconTextSpacing = (int)(5f * UserSetting.LayoutScaleFactor);
                    row.ApplyStyle();
                }

                // 高さ制限を適用
                ApplyHeightLimit();

                // メニューを表示する座標を計算して表示
                Show(GetRelationPoint(), ShowDirection);
                
                // マウスホバー時に見ているタイマーを開始
                _mouseCheckTimer.Start();
            }
        }

        /// <summary>
        /// Uses the smaller of the rows' preferred height and MaxMenuHeight: a preferred height of
        /// 450 with the default 300 gives a 300-high scrolling panel, and 180 gives 180.
        /// </summary>
        private void ApplyHeightLimit()
        {
            // Forces layout so PreferredSize reflects the rows just rescaled in ShowMenu.
            _layout.PerformLayout();
            int preferredHeight = _layout.PreferredSize.Height;
            int height = Math.Min(preferredHeight, MaxMenuHeight);

            // Scrollable Panelだけ高さを制限 ⇒ 幅はぴたりにサイズ変更しているため自動フィット（調整不可）
            _scrollPanel.Height = height;

            // ContextMenuのサイズをレイアウトの幅と制限後の高さに合わせる
            Size = new Size(_layout.PreferredSize.Width, height);
        }

        /// <summary>
        /// コントロールとの相対位置を取得
        /// ピボット位置にオフセットを加えたスクリーン座標が返ってくる。
        /// メニューはこれを基準として表示する。
        /// カスタマイズが欲しければここからとることで実現可能
        /// </summary>
        /// <returns></returns>
        private Point GetRelationPoint()
        {
            if (_target == null) return Point.Empty;

            Point pivotPoint = GetPivotPoint(ShowPivot, _target.Size);
            PerformLayout();

            // The pivot point plus the offset is converted from target client coordinates to
            // screen coordinates for Show.
            return _target.PointToScreen(new Point(pivotPoint.X + ShowOffset.X, pivotPoint.Y + ShowOffset.Y));
        }

        private bool IsInDesignMode()
        {
            // Checks both the license usage mode and the Site flag, so a component that is not
            // sited is still caught at design time.
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime || (Site?.DesignMode == true);
        }

        /// <summary>
        /// コントロール領域内にいるか
        /// </summary>
        /// <returns></returns>
        private bool IsInsideControl()
        {
            if (_target == null) return false;

            Point cursorPos = Cursor.Position;
            // The target's bounds are built in screen coordinates so they can be compared with
            // Cursor.Position.
            var controlRect = new Rectangle(_target.PointToScreen(Point.Empty), _target.Size);

            // ターゲットコンポーネント領域内にいるか
            if (controlRect.Contains(cursorPos))
            {
                return true;
            }

            // ターゲットコンポーネント領域外でも、ContextMenu領域にいればOK
            if (this.Bounds.Contains(cursorPos))
            {
                // Moving from the target into the menu keeps it open, but a gap created by
                // ShowOffset lies outside both areas, so a tick while crossing it closes the menu.
                return true;
            }

            return false;
        }

        private void MouseCheckTimer_Tick(object? sender, EventArgs e)
        {
            // While the target is unset or disabled, ticks neither close the menu nor stop the
            // timer.
            if (_target == null || !_target.Enabled) return;

            if (!IsInsideControl())
            {
                // The timer is stopped before closing, and the next ShowMenu restarts it.
                _mouseCheckTimer.Stop();
                this.Close();
            }
        }
        #endregion


        #region "Dispose"
        /// <summary>
        /// Disposes the designer container created in InitializeComponent, then lets the base
        /// drop-down release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region "Windows Form デザイナーで生成されたコード"
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// プロパティエディタ表示用の初期化処理
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Cursor is handled directly in GetPivotPoint; the other nine values each have an entry in
        /// _pivotPointFuncs.
        /// </summary>
        public enum ContextMenuPivot
        {
            TopLeft,
            TopCenter,
            TopRight,
            MiddleLeft,
            MiddleCenter,
            MiddleRight,
            BottomLeft,
            BottomCenter,
            BottomRight,
            Cursor
        }
        #endregion

    }

}
