/*
 * Plug-in for a range field whose text lists codes of a referenced table, such as "A01,B03:B07".
 * Activate picks the code column and finds a partner field in the same table whose KeyFieldName
 * names this column. Seeking opens a multi-select picker and appends the picked codes. Relationing
 * opens the referenced table's form filtered by the range. Changed looks up the matching records
 * and writes their lookup values, comma-joined, into the partner field, or writes "全部" when the
 * range is empty.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;   
using System.Text;

namespace Welroren.MDA.PlugIn
{
	/// <summary>
	/// 有范围性质的挂件
	/// </summary>
	public class ClientComnRangePlugIn:BasePlugin_Field
	{

		/// <summary>
		/// 范围字段名
		/// </summary>
		protected string fieldName = string.Empty;
		
		/// <summary>
		/// 完整的范围字段
		/// </summary>
		private MDField relaField = null;

		/// <summary>
		/// 默认的
		/// </summary>
		/// <param name="owner"></param>
		public ClientComnRangePlugIn(MDField owner):base(owner)
		{
            
            base.Owner.RaiseLookup = false;
		}
		
		/// <summary>
		/// 激活
		/// </summary>
		protected override void Activate()
		{
			base.Activate();
			// Picked rows are read by the reference field's name, or by the owner's own column
			// name when no reference field exists.
			if (Owner.TDefine.RefField != null)
				fieldName = Owner.TDefine.RefField.Name;
			else
				fieldName = Owner.ColumnName;
			relaField = null;
			
			// The first matching field becomes the partner; if none matches, Changed returns early
			// and BindNewRow is not hooked.
			foreach(MDField field in Owner.Table.Fields)
			{
				if (TStringHelper.Equal(field.KeyFieldName, Owner.ColumnName))
				{
					relaField = field;
					break;
				}
			}
			//过滤范围修改事件, 自己内部解析数据
			DoConnect(true);			

		}


		/// <summary>
		/// 卸载
		/// </summary>
		protected override void Deactivate()
		{
			//过滤范围修改事件
			DoConnect(false);
			
			base.Deactivate();	
		}		
		
		/// <summary>
		/// 绑定和断开
		/// </summary>
		private void DoConnect(bool active)
		{
			if(active)
			{
				// Seeking is hooked only when a reference table exists, since its handler reads
				// RefTable without a null check.
				if( Owner.TDefine.RefTable != null )
					Owner.Seeking += new EventHandler<TFieldSeekArgs>(RangeField_Seeking);
				Owner.Changed += new EventHandler<TFieldChangeArgs>(RangeField_Changed);
				Owner.Relationing+=new EventHandler<TFieldRelationArgs>(RangeField_Relationing);
				if(relaField!=null)
				{
					relaField.OnlyHelpUpdatable = true;
					Owner.Table.BindNewRow+=Table_BindNewRow;
				}
			}
			else
			{
				Owner.Seeking -= new EventHandler<TFieldSeekArgs>(RangeField_Seeking);
				Owner.Changed -= new EventHandler<TFieldChangeArgs>(RangeField_Changed);
				Owner.Relationing -= new EventHandler<TFieldRelationArgs>(RangeField_Relationing);
				if (relaField != null)
				{
					relaField.OnlyHelpUpdatable = false;
					Owner.Table.BindNewRow -= Table_BindNewRow;
				}
			}
		}
		
		
		
		/// <summary>
		/// 选择字段值
		/// </summary>
		private void RangeField_Seeking(object sender, TFieldSeekArgs e)
		{
			if (e.IsDone)	return;
			
			//获取记录条件
			FormDefine define=Owner.TDefine.RefTable.GetSelectForm();
			if(define==null) return;
			
			ISeekForm seek = FormService.BuildSeekForm(define);
			((IBaseMDForm)seek).Entity.Open(Owner.GetRefCondition(e.Row,true));
			
			// New codes are appended to the current text, so picking extends the range instead of
			// replacing it.
			StringBuilder newRangeStr = new StringBuilder(Owner.AsString(e.Row));
			//格式化数据
			seek.MultiSelect = true;
			//过滤器选择
			if (((IBaseMDForm)seek).ShowForm())
			{
				if(seek.SelectedRows.Length<=0) return;

				if(newRangeStr.Length>0 && newRangeStr[newRangeStr.Length-1]!=',')
					newRangeStr.Append(',');

				//生成字符串
				if(seek.SelectedRows.Length==2)
					newRangeStr.AppendFormat("{0}:{1}" ,seek.SelectedRows[0][fieldName],seek.SelectedRows[1][fieldName]);
				else
				{
					// Example: current text "A01" with picks B, C and D gives "A01,B,C,D".
					bool first=true;
					foreach(DataRow row in seek.SelectedRows)
					{
						if(!first)newRangeStr.Append(",");else first=false;
						
						newRangeStr.Append(row[fieldName]);
					}
				}
				
				// 将值写入数据源
				Owner.AssignNoLookup(e.Row,newRangeStr.ToString());
			}
			// IsDone is set even when the picker is cancelled, but not when the select form is
			// missing or nothing was picked, since those cases return above.
			e.IsDone=true;
		}


		/// <summary>
		/// 点击范围字段时
		/// </summary>
		private void RangeField_Relationing(object sender,TFieldRelationArgs e)
		{
			if (Owner.TDefine.RefField == null) return;
			TValueWhereItem RangeValue=RangeControl.RangeStrToQryValue(Owner.TDefine.RefField.Field_Name,Owner.AsString(e.Row));

			// 解析范围数据为where条件
			TWhereInfo where = new TWhereInfo();
			
			where.AndComplexField(Owner.TDefine.RefField.Field_Name,RangeValue);

			// 跳转到目标窗体
			TableDefine td=Owner.TDefine.RefTable;
			FormDefine fd=td==null?null:td.RefForm;
			if(fd!=null)
			{
				IBaseMDForm mdForm=FormService.Build(fd,true,null);
				mdForm.Entity.Open(where);
				mdForm.ShowForm();
			}
		}
		
		private void Table_BindNewRow(object sender, TRowArgs e)
		{
            if (Owner.IsNull(e.Row)) relaField.AssignNoLookup(e.Row, "全部");
		}
		
		private void RangeField_Changed(object sender, TFieldChangeArgs e)
		{
			if(relaField==null)	return;
            
            
			if(Owner.IsNull(e.Row)) relaField.AssignNoLookup(e.Row, "全部");
			else
			{
				if (Owner.TDefine.RefField == null) return;
				TValueWhereItem RangeValue=RangeControl.RangeStrToQryValue(Owner.TDefine.RefField.Field_Name,Owner.AsString(e.Row));
				
				// 解析范围数据为where条件
				TWhereInfo where = new TWhereInfo();
				
				where.AndComplexField(Owner.TDefine.RefField.Field_Name,RangeValue);

				// 指定排序
				TOrderByInfo orderby=new TOrderByInfo();
				orderby.Add(Owner.TDefine.RefField.Field_Name,false);
				where.OrderBy=orderby;
	
				DataTable rt=DataService.GetTable(Owner.TDefine.RefTable,where);
				
				// 截取
				StringBuilder RecNames=new StringBuilder();
				foreach(DataRow dr in rt.Rows)
				{
					string str=TConvert.ToString(dr[relaField.LookupFieldName]);
					
					// Each value is added with a leading comma. Before adding, the loop checks
					// whether the text plus the value plus two characters would pass the partner's
					// StoreLen; if so, it appends " …" and stops. Example: StoreLen 10, text
					// ",AB,CD" (6) and next value "EFG" gives 6+3+2=11 > 10, so the text ends
					// ",AB,CD …".
					if(RecNames.Length+str.Length+2 > relaField.TDefine.StoreLen)
					{
						// 超长了
						RecNames.Append(" …");
						break;
					}
					RecNames.AppendFormat(",{0}",str);
				}
				
                
				// Substring(1) drops the leading comma; with no rows, the partner is set to an
				// empty string.
				relaField.AssignNoLookup(e.Row,RecNames.Length>0?RecNames.ToString().Substring(1):string.Empty);

            }
		}

	}
	
}
