/*
 * Gives each new row a sequence number one above the largest number among the other visible rows.
 * Rows keep their numbers after a deletion.
 */
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 顺序号插件: 新行取当前可见各行 (明细表即同一主记录下的各行) 中最大的顺序号加一;
    /// 与行号插件不同, 删除行后不重排
    /// </summary>
    public class ClientSeqNoPlugin : BasePlugin_Field
    {
        public ClientSeqNoPlugin(MDField owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            Owner.Table.TableNewRow -= Table_TableNewRow;
            Owner.Table.TableNewRow += Table_TableNewRow;
        }

        protected override void Deactivate()
        {
            Owner.Table.TableNewRow -= Table_TableNewRow;
            base.Deactivate();
        }

        private void Table_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            int last = 0;
            // The new row is skipped while scanning. Visible values 1, 3 and 2 give last = 3, so
            // the new row gets 4. With no other rows, it gets 1.
            foreach (DataRowView view in Owner.Table.DefaultSource)
                if (view.Row != e.Row)
                    last = System.Math.Max(last, TConvert.ToInt(view.Row[Owner]));
            Owner.AssignNoTrig(e.Row, last + 1);
        }
    }
}
