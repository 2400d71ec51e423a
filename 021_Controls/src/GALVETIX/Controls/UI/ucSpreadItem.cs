/*
 * Implements one draggable list row with a title, a drag handle, an option icon and a two-item
 * sort combo, and passes user actions to its container through three public events. A left press
 * on the row, the title or the handle raises the mouse-down event and then starts a Move drag-drop
 * that carries this control. The sort state is kept in a field and mirrored in the combo, each
 * side updating the other. DragBarShow sets the title, the combo visibility and both icons, so it
 * is called after construction.
 */
using System; using System.Collections.Generic; using System.IO; using System.Linq; using System.Net.Http; using System.Threading; using System.Threading.Tasks; // implicit usings of the .NET 6 Windows Forms SDK
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win;

namespace Galvetix.Controls.UI
{
    public partial class ucSpreadItem : UserControl
    {
        public event MouseEventHandler ucKjnListItem_MouseUp;
        public event MouseEventHandler ucKjnListItem_MouseDown;
        public event EventHandler ucKjnListItem_OptionClick;
        private Point mouseOffset;
        private bool isDragging = false;
        private Image picOptionType = IconManager.Instance.GetIcon(IconKey.DUSTBOX);
        private Color borderColor = Color.LightGray;
        private Control owner;
        private Control parent;
        private bool sortShow = true;
        private FarPoint.Win.Spread.Model.SortIndicator columnSortState = FarPoint.Win.Spread.Model.SortIndicator.None;

        public ucSpreadItem()
        {
            InitializeComponent();
        }
        public Image PicOptionType
        {
            get { return picOptionType; }
            set { picOptionType = value; }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        public string LblTitle
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// Hides or shows the sort combo immediately; DragBarShow applies the stored value again.
        /// </summary>
        public bool SortShow
        {
            get { return sortShow; }
            set
            {
                sortShow = value;
                ddlSort.Visible = sortShow;
            }
        }
        public FarPoint.Win.Spread.Model.SortIndicator ColumnSortState
        {
            get
            {
                return columnSortState;
            }
            // Maps the state onto the combo: None clears the selection (index -1), Ascending
            // selects the first item and Descending the second; any other value leaves the combo
            // unchanged.
            set
            {
                columnSortState = value;
                switch (columnSortState)
                {
                    case FarPoint.Win.Spread.Model.SortIndicator.None:
                        // Changing the index raises SelectedIndexChanged, whose handler calls this
                        // setter again with the same state, so field and combo stay in step.
                        ddlSort.SelectedIndex = -1;
                        break;
                    case FarPoint.Win.Spread.Model.SortIndicator.Ascending:
                        ddlSort.SelectedIndex = 0;
                        break;
                    case FarPoint.Win.Spread.Model.SortIndicator.Descending:
                        ddlSort.SelectedIndex = 1;
                        break;
                    default:
                        break;
                }
            }
        }


        public void DragBarShow(string title)
        {
            lblTitle.Text = title;
            ddlSort.Visible = this.SortShow;
            picDrag.BackgroundImage = IconManager.Instance.GetIcon(IconKey.DRAG_INDICTOR);
            picOption.BackgroundImage = IconManager.Instance.GetIcon(IconKey.DUSTBOX);
        }

        /// <summary>
        /// Does the same as the one-argument overload, and also keeps the given owner and parent
        /// controls in fields.
        /// </summary>
        public void DragBarShow(string title, Control listOwner, Control listParent)
        {
            lblTitle.Text = title;
            ddlSort.Visible = this.SortShow;
            owner = listOwner;
            parent = listParent;
            picDrag.BackgroundImage = IconManager.Instance.GetIcon(IconKey.DRAG_INDICTOR);
            picOption.BackgroundImage = IconManager.Instance.GetIcon(IconKey.DUSTBOX);
        }

        private void DraggableControl_MouseDown(object sender, MouseEventArgs e)
        {
            // 左クリック
            if (e.Button == MouseButtons.Left)
            {
                // スプレッドパネルがドラッグ
                ucKjnListItem_MouseDown?.Invoke(this, e);
                // The event is raised before this call because DoDragDrop runs a modal loop and
                // returns only when the drag ends. The data object is this control, so a drop
                // target can read the dragged row from it.
                this.DoDragDrop(this, DragDropEffects.Move);
            }
        }

        private void DraggableControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                Left += e.X - mouseOffset.X;
                Top += e.Y - mouseOffset.Y;
                Update();
            }
        }


        private void DraggableControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                isDragging = false;
                ucKjnListItem_MouseUp?.Invoke(this, e);
            }
        }

        /// <summary>
        /// Forwards the option-icon click with this row as sender, so one handler can serve many
        /// rows.
        /// </summary>
        private void picOption_Click(object sender, EventArgs e)
        {
            ucKjnListItem_OptionClick?.Invoke(this, e);
        }

        /// <summary>
        /// Converts a combo selection back into a sort state; for example, choosing the second item
        /// gives Descending. Indexes other than -1, 0 and 1 are ignored.
        /// </summary>
        private void ddlSort_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (ddlSort.SelectedIndex)
            {
                case -1:
                    ColumnSortState = FarPoint.Win.Spread.Model.SortIndicator.None;
                    break;
                case 0:
                    ColumnSortState = FarPoint.Win.Spread.Model.SortIndicator.Ascending;
                    break;
                case 1:
                    ColumnSortState = FarPoint.Win.Spread.Model.SortIndicator.Descending;
                    break;
                default:
                    break;
            }
        }
    }
}
