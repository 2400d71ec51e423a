/*
 * Extends an appearance style with a bookmark-selection border that is created on first access and
 * carried over when another style of the same type is copied in.
 */
namespace DevExpress.XtraReports.Web
{
    using System.Web.UI.WebControls;

    using DevExpress.Web;
    using System.Web.UI;
    using DevExpress.XtraReports;
    using System.ComponentModel;

    public class ReportViewerStyle : AppearanceStyle
    {
        Border bookmarkSelectionBorder;

        [
        SRCategory(SRCategories.Bookmarks)
        , NotifyParentProperty(true)
        , PersistenceMode(PersistenceMode.InnerProperty)
        ,DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public Border BookmarkSelectionBorder
        {
            get
            {
                if (bookmarkSelectionBorder == null)
                {
                    bookmarkSelectionBorder = new Border();
                }

                return bookmarkSelectionBorder;
            }
        }

        public override void CopyFrom(Style style)
        {
            base.CopyFrom (style);
            // Other Style types get only the base copy; a ReportViewerStyle source also has its
            // border passed to Assign on this style's own border, and reading either getter
            // creates that border if it is still null.
            ReportViewerStyle st = style as ReportViewerStyle;
            if (st != null)
            {
                this.BookmarkSelectionBorder.Assign(st.BookmarkSelectionBorder);
            }
        }
    }
}
