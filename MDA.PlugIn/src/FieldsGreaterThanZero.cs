/*
 * Table checker that flags numeric fields whose value is not greater than zero. A single field
 * event checks only that field; any other context checks every trigger field on the row.
 */
using System.Data;


using Welroren.MDA.UI;
using Welroren.MDA.Grid;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;


namespace Welroren.MDA.PlugIn
{
    ///<summary>
    /// 客户端表结果集检查器,数值必须大于零
    ///</summary>
	public class FieldsGreaterThanZero: BaseTableClientExecutor
	{
		public FieldsGreaterThanZero(MDTable owner) : 
				base(owner)
		{
		}


		protected override bool RunTask(object sender, System.Data.DataRow row, IRecContext e)
		{
			if (e is FieldEventContext)
			{
				// Returns true only when an error was set.
				return RunFieldTask((MDField)sender, row, (FieldEventContext)e, true);
			}
			else
			{
				foreach (string fieldName in TriggerFieldList)
				{
					MDField field = (MDField)Owner.Columns[fieldName];
                    FieldEventContext c = new FieldEventContext(row, field, row[field]);
					// The whole-row pass reports true whatever the individual field results are.
					RunFieldTask(field, row, c,false);
				}
				return true;
			}

		}


        protected bool RunFieldTask(MDField field, DataRow row, FieldEventContext e,bool IsFieldTrigFalse)
        {
            // Non-numeric fields are never flagged.
            if (!field.IsNumeric())
            {
                return false;
            }//如果不是数值字段
            else
            {
                double fieldValue = TConvert.ToDouble(e.ThisField.Value);
                // For example, 0.5 passes, while 0 or -3 sets the error "<Caption>必须大于零".
                if (fieldValue > 0)
                {
                    return false;
                }
                else
                {
                    string error = string.Format("{0}必须大于零", field.Caption);
                    SetError(e, row, error,IsFieldTrigFalse);
                    return true;
                }
            }
        }
	}

}
