/*
 * Colours rows by expression. On activation the plug-in takes the hosting MDTable and hooks
 * GettingColor on every field, or on the table itself when the table has no fields. Each handler
 * evaluates Condition and BackColor for the row and, when the condition holds, marks the colour
 * request as applied.
 */
namespace Welroren.MDA.PlugIn {
    using Welroren.MDA.Base;
    using Welroren.MDA.Utils;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// 字段变色挂件
    /// </summary>
    public class TableGetRowColorPlugin : BasePlugin_Object {
		        
        /// <summary>
        /// 记录对象
        /// </summary>
        MDTable table=null;
        MDTable Table {
            get {
                return this.table;
            }
            set {
                this.table = value;
            }
        }
        IExpr<object, IRecContext> backColor = null;

        /// <summary>
        /// 变色方法
        /// </summary>
        public IExpr<object, IRecContext> BackColor {
            get {
                return this.backColor;
            }
            set {
                this.backColor = value;
            }
        }
        IExpr<bool, IRecContext> condition = null;
        /// <summary>
        /// 变色条件
        /// </summary>
        public IExpr<bool, IRecContext> Condition {
            get {
                return this.condition;
            }
            set {
                this.condition = value;
            }
        }
        
        public TableGetRowColorPlugin(MDTable owner)
            : 
                base(owner) {
        }
        
        /// <summary>
        /// 激活
        /// </summary>
        protected override void Activate() {
            base.Activate();
            
            // When the host is not an MDTable, activation stops here: Table stays null and nothing
            // is hooked.
            Table=Hoster as MDTable;
            if(Table==null) return;
            
            DoConnect(true);
        }
        
        /// <summary>
        /// 绑定和断开
        /// </summary>
        /// <param name="IsMount"></param>
        private void DoConnect(bool IsMount) {
            
            // 首先全局禁用
            Table.GettingColor -= this.FOwner_GettingColor;
            
            // 逐字段禁用
            foreach (MDField field in Table.Fields) {
                field.GettingColor -= this.Field_GettingColor;
            }
            // Every handler is removed first, so remounting never stacks subscriptions. On mount,
            // either the table-level handler or the per-field handlers are attached, never both.
            if (IsMount) {
                if(Table.Fields.Count==0) Table.GettingColor += this.FOwner_GettingColor;
                else
                {
                	foreach (MDField field in Table.Fields)
                	{
                    	field.GettingColor += this.Field_GettingColor;
                	}
                }
            }
        }
        
        /// <summary>
        /// 卸载
        /// </summary>
        protected override void Deactivate() {
            DoConnect(false);
            base.Deactivate();
        }
        
        /// <summary>
        /// 控件获取颜色处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Field_GettingColor(object sender, TDataColorArgs e) {
            // Calls with no row, or with a colour already applied by an earlier handler, are
            // skipped.
            if ((e.Row == null) || e.Applied) {
                return;
            }
            IRecContext Context = new RecEventContext(e.Row);

            // 根据表达式得到新的颜色
			if(Condition!=null && !Condition.GetValue(sender,Context)) return;
			
			// A BackColor result that is not a Color leaves the colour unchanged but still sets
			// Applied, so later handlers will not colour this row. A false Condition leaves
			// Applied unset.
			object TargetBackColor=(BackColor==null?null:BackColor.GetValue(sender,Context));
            if (TargetBackColor is Color) e.BackColor = (Color)TargetBackColor;
			e.Applied = true;
		}
		
		/// <summary>
		/// 记录设定颜色
		/// </summary>
		
		private void FOwner_GettingColor(object sender,TDataColorArgs e)
		{
			// Same steps as the field handler, used when the table has no fields.
			if ((e.Row == null) || e.Applied) {
                return;
            }
            IRecContext Context = new RecEventContext(e.Row);
            
			// 根据表达式得到新的颜色
			if(Condition!=null && !Condition.GetValue(sender,Context)) return;
			
			object TargetBackColor=(BackColor==null?null:BackColor.GetValue(sender,Context));
            if (TargetBackColor is Color) e.BackColor = (Color)TargetBackColor;
			e.Applied = true;
		}
    }
}
