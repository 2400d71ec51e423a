/*
 * A component that pops up a CustomContextMenuForm beside a parent control when the mouse enters
 * it and hides it once the cursor leaves both. Setting ParentControl ties the parent's MouseEnter
 * and MouseLeave to Show and Hide, and an ICustomContextMenuClient parent is also linked back and
 * subscribed to the menu's Deactivate. Show raises Opening, which starts a 100 ms timer, places
 * the menu from ParentPivot, ContextAnchor and AnchorOffset inside the screen's working area, then
 * raises Opened. Hide and the timer both close the menu only when the cursor is over neither the
 * parent nor the menu. Most other properties pass straight through to the menu form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galvetix.Controls
{
    public class MouseHoverCustomContextMenuStrip : Component
    {
        private Control _parentControl;
        private Form _owner;
        private EventHandler _onParentMouseEnter;
        private EventHandler _onParentMouseLeave;
        private IContainer components;

        private CustomContextMenuForm menu = new CustomContextMenuForm();

        [Browsable(true), Category("Context Menu Location")]
        public ContextMenuPivot ParentPivot { get; set; } = ContextMenuPivot.BottomLeft;

        [Browsable(true), Category("Context Menu Location")]
        public DropDownMenuDirection ContextAnchor { get; set; } = DropDownMenuDirection.BelowRight;

        /// <summary>
        /// Each pivot maps the parent's size to a point in its client coordinates; for a 120×40
        /// parent, BottomCenter gives (60, 40). Cursor has no entry and is handled in
        /// GetPivotPoint.
        /// </summary>
        private readonly Dictionary<ContextMenuPivot, Func<Size, Point>> _pivotPointFuncs
            = new Dictionary<ContextMenuPivot, Func<Size, Point>>()
        {
            { ContextMenuPivot.TopLeft,      size => new Point(0, 0) },
            { ContextMenuPivot.TopCenter,    size => new Point(size.Width / 2, 0) },
            { ContextMenuPivot.TopRight,     size => new Point(size.Width, 0) },
            { ContextMenuPivot.MiddleLeft,   size => new Point(0, size.Height / 2) },
            { ContextMenuPivot.MiddleCenter, size => new Point(size.Width / 2, size.Height / 2) },
            { ContextMenuPivot.MiddleRight,  size => new Point(size.Width, size.Height / 2) },
            { ContextMenuPivot.BottomLeft,   size => new Point(0, size.Height) },
            { ContextMenuPivot.BottomCenter, size => new Point(size.Width / 2, size.Height) },
            { ContextMenuPivot.BottomRight,  size => new Point(size) },
        };

        private System.Windows.Forms.Timer _mouseCheckTimer = new System.Windows.Forms.Timer();

        public MouseHoverCustomContextMenuStrip()
        {
            InitializeComponent();
            Initialize();
        }
        /// <summary>
        /// Adding itself to the container lets the container dispose this component along with the
        /// form.
        /// </summary>
        public MouseHoverCustomContextMenuStrip(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
            Initialize();
        }

        private void Initialize()
        {
            // In design mode the timer gets neither an interval nor a Tick handler, so it does
            // nothing at design time.
            if (IsInDesignMode())
                return;

            _mouseCheckTimer.Interval = 100;
            _mouseCheckTimer.Tick += MouseCheckTimer_Tick;
            _mouseCheckTimer.Stop();
        }

        [Browsable(true), Category("Context Menu")]
        public Control ParentControl
        {
            get => _parentControl;
            set
            {
                // The stored delegates are removed because new lambdas are created on each
                // assignment and only the same instances can be unsubscribed.
                if (_parentControl != null)
                {
                    _parentControl.MouseEnter -= _onParentMouseEnter;
                    _parentControl.MouseLeave -= _onParentMouseLeave;

                    if (_parentControl is ICustomContextMenuClient oldClient)
                    {
                        oldClient.CustomContextMenuStrip = null;
                        menu.Deactivate -= oldClient.OnMenuDeactivated;
                    }
                }

                _parentControl = value;

                if (_parentControl != null)
                {
                    _onParentMouseEnter = (s, e) => Show();
                    _onParentMouseLeave = (s, e) => Hide();

                    _parentControl.MouseEnter += _onParentMouseEnter;
                    _parentControl.MouseLeave += _onParentMouseLeave;

                    if (_parentControl is ICustomContextMenuClient client)
                    {
                        client.CustomContextMenuStrip = this;
                        menu.Deactivate += client.OnMenuDeactivated;
                    }
                }
            }
        }

        [Browsable(false)]
        public CustomContextMenuItemCollection Items => menu.Items;

        [Category("Context Menu")]
        public int RowSpace
        {
            get => menu.RowSpace;
            set => menu.RowSpace = value;
        }
        [Category("Context Menu")]
        public int MaxContentHeight
        {
            get => menu.MaxContentHeight;
            set => menu.MaxContentHeight = value;
        }

        [Category("Context Menu Item")]
        public Font ItemFont
        {
            get => menu.ItemFont;
            set => menu.ItemFont = value;
        }

        [Category("Context Menu Item")]
        public int IconSize
        {
            get => menu.IconSize;
            set => menu.IconSize = value;
        }

        [Category("Context Menu Item")]
        public int IconTextSpace
        {
            get => menu.IconTextSpace;
            set => menu.IconTextSpace = value;
        }

        [Category("Context Menu Item")]
        public Padding ItemPadding
        {
            get => menu.ItemPadding;
            set => menu.ItemPadding = value;
        }

        [Category("Context Menu Item")]
        public Padding TitlePadding
        {
            get => menu.TitlePadding;
            set => menu.TitlePadding = value;
        }

        [Category("Context Menu Color")]
        public Color MenuBackColor
        {
            get => menu.BackgroundColor;
            set => menu.BackgroundColor = value;
        }
        [Category("Context Menu Color")]
        public Color MenuSelectedColor
        {
            get => menu.SelectedRowColor;
            set => menu.SelectedRowColor = value;
        }

        [Browsable(true), Category("Context Menu Location")]
        public Point AnchorOffset { get; set; }
        private Point ScreenOffset { get; set; }
        private Point GetPivotPoint(ContextMenuPivot pivot, Size parentSize)
        {
            if (pivot == ContextMenuPivot.Cursor)
            {
                return _parentControl != null ? _parentControl.PointToClient(Cursor.Position) : Point.Empty;
            }
            if (_pivotPointFuncs.TryGetValue(pivot, out var func))
            {
                return func(parentSize);
            }
            return Point.Empty;
        }

        public bool Visible => menu.Visible;
        public bool MenuActived => menu == Form.ActiveForm;

        /// <summary>
        /// Returning early when the menu is already visible keeps a second MouseEnter from raising
        /// Opening again. Owner is reset on each show to the parent's current form.
        /// </summary>
        public void Show()
        {
            if (menu == null || menu.Visible) return;
            var cancelArgs = new CancelEventArgs();
            OnOpening(cancelArgs);
            if (cancelArgs.Cancel) return;

            _owner = _parentControl?.FindForm();
            menu.Owner = _owner;

            menu.ShowAt(GetRelationPoint());

            OnOpened();
        }
        /// <summary>
        /// Returns true when the menu is hidden or was already hidden, and false when the cursor is
        /// still over the parent or menu or a Closing handler cancels. Focus goes back to the
        /// parent and its form is activated after the menu hides.
        /// </summary>
        public bool Hide()
        {
            if (menu != null && !menu.Visible) return true;
            bool hide = !IsInsideControl();
            if (hide)
            {
                var cancelArgs = new CancelEventArgs();
                OnClosing(cancelArgs);
                if (cancelArgs.Cancel) return !hide;

                menu?.Hide();
                ParentControl?.Focus();
                _owner?.Activate();
                OnClosed();
            }
            return hide;
        }
        /// <summary>
        /// The parent's screen rectangle is built from its client origin and Size; without a parent
        /// it reports outside.
        /// </summary>
        private bool IsInsideControl()
        {
            if (_parentControl == null || menu == null) return false;
            Point cursorPos = Cursor.Position;
            Rectangle parentBounds = new Rectangle(_parentControl.PointToScreen(Point.Empty), _parentControl.Size);

            bool inMenu = menu.Bounds.Contains(cursorPos);
            bool inParent = parentBounds.Contains(cursorPos);
            return inParent || inMenu;
        }
        /// <summary>
        /// Example: a 120×40 parent at screen (100, 200) with pivot BottomLeft gives target (100,
        /// 240); a 150×90 menu anchored AboveRight is offset by (0, −90) to (100, 150). If the
        /// working area ended at x = 1900 and the target were at x = 1800, X would be pulled back
        /// to 1750.
        /// </summary>
        private Point GetRelationPoint()
        {
            if (_parentControl == null) return Point.Empty;

            Point parentPoint = GetPivotPoint(ParentPivot, _parentControl.Size);
            Point targetPoint = _parentControl.PointToScreen(parentPoint);

            // Layout runs first so GetMenuSize reflects the current items.
            menu?.PerformLayout();
            Size menuSize = menu?.GetMenuSize() ?? Size.Empty;

            Point anchorOffset = ContextAnchor switch
            {
                DropDownMenuDirection.AboveLeft => new Point(-menuSize.Width, -menuSize.Height),
                DropDownMenuDirection.AboveRight => new Point(0, -menuSize.Height),
                DropDownMenuDirection.BelowLeft => new Point(-menuSize.Width, 0),
                DropDownMenuDirection.BelowRight => new Point(0, 0),
                DropDownMenuDirection.Top => new Point(-menuSize.Width / 2, -menuSize.Height),
                DropDownMenuDirection.Left => new Point(-menuSize.Width, -menuSize.Height / 2),
                DropDownMenuDirection.Bottom => new Point(-menuSize.Width / 2, 0),
                DropDownMenuDirection.Right => new Point(0, -menuSize.Height / 2),
                _ => new Point(0, 0),
            };

            Point position = new Point(
                targetPoint.X + anchorOffset.X + AnchorOffset.X,
                targetPoint.Y + anchorOffset.Y + AnchorOffset.Y
            );
            var screen = Screen.FromControl(_parentControl);
            var screenBounds = screen.WorkingArea;

            // Right and bottom are clamped before left and top, so a menu larger than the working
            // area is pinned to its left and top edges.
            if (position.X + menuSize.Width > screenBounds.Right)
                position.X = screenBounds.Right - menuSize.Width;
            if (position.X < screenBounds.Left)
                position.X = screenBounds.Left;
            if (position.Y + menuSize.Height > screenBounds.Bottom)
                position.Y = screenBounds.Bottom - menuSize.Height;
            if (position.Y < screenBounds.Top)
                position.Y = screenBounds.Top;

            return position;
        }
        /// <summary>
        /// Tries the listed directions in order and returns the first whose menu rectangle fits
        /// entirely in the working area, falling back to BelowRight. The rectangles start from the
        /// parent's corners, not from ParentPivot; Right and Left align the menu's top with the
        /// parent's top.
        /// </summary>
        private DropDownMenuDirection GetAutoDirection(Size menuSize)
        {
            if (_parentControl == null)
                return DropDownMenuDirection.BelowRight;

            Rectangle workingArea = Screen.FromControl(_parentControl).WorkingArea;
            Point parentOrigin = _parentControl.PointToScreen(Point.Empty);
            Size parentSize = _parentControl.Size;

            DropDownMenuDirection[] order =
            [
                DropDownMenuDirection.BelowRight,// 右下
                DropDownMenuDirection.BelowLeft, // 左下
                DropDownMenuDirection.AboveRight,// 右上
                DropDownMenuDirection.AboveLeft, // 左上
                DropDownMenuDirection.Right,    
                DropDownMenuDirection.Left     
            ];

            foreach (var dir in order)
            {
                Rectangle rect = dir switch
                {
                    DropDownMenuDirection.BelowRight => new Rectangle(parentOrigin.X + parentSize.Width, parentOrigin.Y + parentSize.Height, menuSize.Width, menuSize.Height),
                    DropDownMenuDirection.BelowLeft => new Rectangle(parentOrigin.X - menuSize.Width, parentOrigin.Y + parentSize.Height, menuSize.Width, menuSize.Height),
                    DropDownMenuDirection.AboveRight => new Rectangle(parentOrigin.X + parentSize.Width, parentOrigin.Y - menuSize.Height, menuSize.Width, menuSize.Height),
                    DropDownMenuDirection.AboveLeft => new Rectangle(parentOrigin.X - menuSize.Width, parentOrigin.Y - menuSize.Height, menuSize.Width, menuSize.Height),
                    DropDownMenuDirection.Right => new Rectangle(parentOrigin.X + parentSize.Width, parentOrigin.Y, menuSize.Width, menuSize.Height),
                    DropDownMenuDirection.Left => new Rectangle(parentOrigin.X - menuSize.Width, parentOrigin.Y, menuSize.Width, menuSize.Height),
                    _ => Rectangle.Empty
                };

                if (workingArea.Contains(rect))
                    return dir;
            }
            return DropDownMenuDirection.BelowRight;
        }

        private bool IsInDesignMode()
        {
            // LicenseManager covers the constructor, which runs before Site is assigned; the Site
            // check covers later calls.
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime || (Site?.DesignMode ?? false);
        }

        public event EventHandler<CancelEventArgs> Opening;
        private void OnOpening(CancelEventArgs e)
        {
            // The timer starts before the Opening handlers run.
            _mouseCheckTimer.Start();

            Opening?.Invoke(this, e);
        }
        public event EventHandler Opened;
        private void OnOpened()
        {
            Opened?.Invoke(this, EventArgs.Empty);
        }
        public event CancelEventHandler Closing;
        protected virtual void OnClosing(CancelEventArgs e)
        {
            Closing?.Invoke(this, e);
        }
        public event EventHandler Closed;
        protected virtual void OnClosed()
        {
            _mouseCheckTimer.Stop();
            Closed?.Invoke(this, EventArgs.Empty);
        }
        public event EventHandler<ToolStripItemClickedEventArgs> ItemClicked;
        private void OnItemClicked(ToolStripItemClickedEventArgs e)
        {
            ItemClicked?.Invoke(this, e);
        }

        /// <summary>
        /// While the parent is disabled the tick leaves the menu open. The tick hides the form
        /// directly, so Closing and Closed are not raised on this path.
        /// </summary>
        private void MouseCheckTimer_Tick(object sender, EventArgs e)
        {
            if (_parentControl == null || menu == null) return;
            if (!_parentControl.Enabled) return;

            if (!IsInsideControl())
            {
                menu?.Hide();
                _mouseCheckTimer.Stop();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // A menu disposed while open never gets its close handling: the timer stops here.
            if (disposing) _mouseCheckTimer.Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        /// <summary>
        /// Cursor uses the cursor's position over the parent instead of a fixed point on its edges.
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
            Cursor,
        }
        /// <summary>
        /// Top, Left, Bottom and Right centre the menu on the target point along one axis; Top, for
        /// example, shifts it left by half its width and up by its full height.
        /// </summary>
        public enum DropDownMenuDirection
        {
            AboveLeft,
            AboveRight,
            BelowLeft,
            BelowRight,
            Top,
            Left,
            Bottom,
            Right,
        }
    }
}
