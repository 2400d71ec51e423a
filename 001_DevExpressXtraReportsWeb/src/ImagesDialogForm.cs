/*
 * Dialog-form image settings: the inherited image set, built from the given skin owner, plus one
 * close-button image.
 */
namespace DevExpress.XtraReports.Web {
    using DevExpress.Web;
    using DevExpress.Web.Internal;
    using System.ComponentModel;
    using System.Web.UI;

    public class ImagesDialogForm : ImagesBase {
        public ImagesDialogForm(ISkinOwner skinOwner) : base(skinOwner) {
            // Created once here; the private setter means callers work with this one instance and
            // cannot replace it.
            CloseButtonImage = new HeaderButtonImageProperties();
        }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [AutoFormatEnable]
        public HeaderButtonImageProperties CloseButtonImage { get; private set; }
    }
}
