/*
 * View info for the multi-select editor; it adds nothing to the popup-edit view info it passes its
 * repository item to.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;

namespace Welroren.MDA.Forms {
    public class MultiSelectEditViewInfo : PopupBaseEditViewInfo {
        public MultiSelectEditViewInfo(MDRepositoryItemMultiSelectEdit item)
            : base(item) {
        }
    }
}
