/*
 * Base parameter editor for plugin parameters that reference a field of another table. TextSeeking
 * opens a seek dialog and copies the picked rows into the parameter. TextChanged checks typed text
 * against the referenced table and saves what matches. Relating opens the referenced table's form
 * filtered by the current text. All three build their filter through GetWhereInfo. Subclasses
 * steer the behaviour through virtual hooks: the selection mode, the referenced field and an
 * optional extra SQL expression.
 */
using System;
using System.Data;
using System.Text;
using Welroren.MDA.Utils;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
	public abstract class PluginParamEditorBase : IPluginParamEditor
	{

		/// <summary>
		/// Returning true makes TextSeeking, TextChanged and GetWhereInfo treat the parameter text
		/// as a comma-separated list of values.
		/// </summary>
		protected virtual bool IsMultiSelect(PluginParamEditorContext e)
		{
			return false;
		}

		protected virtual TableDefine GetRefTable(PluginParamEditorContext e)
		{
			return e.ParamDefine.RefTable;
		}

		protected virtual FieldDefine GetRefField(PluginParamEditorContext e)
		{
			return e.ParamDefine.RefField;
		}

		protected virtual IExpr<string, PluginParamEditorContext> GetRefWhereExpr(PluginParamEditorContext e)
		{
			// Returns the singleton of the configured RefWhereClass as an expression; returns null
			// when no class is set, and GetWhereInfo then adds no SQL.
			return (e.ParamDefine.RefWhereClass != null) ? (IExpr<string, PluginParamEditorContext>)e.ParamDefine.RefWhereClass.GetSingleton(true) : null;
		}

		public virtual void TextSeeking(object sender, PluginParamEditorContext e)
		{
			// 获取被引用的字段
			FieldDefine FieldDefine = GetRefField(e);
			if (FieldDefine == null) return;
			// 获取被引用的表
			TableDefine TableDefine = FieldDefine.Table;
			// 获取被引用的帮助选择界面
			FormDefine formDefine = TableDefine.GetSelectForm();
			if (formDefine == null)
				throw new MDAException("表{0}没有定义帮助界面！", TableDefine);
			// 哪些记录可以选择
			TWhereInfo whereInfo = this.GetWhereInfo(sender, e, false);
			// 进行帮助
			ISeekForm dialog = FormService.BuildSeekForm(formDefine);
			dialog.Entity.Open(whereInfo, true);
			dialog.SetSeekText(FieldDefine.Field_Name, e.ParamText);
			// Array parameters always allow picking several rows, whatever IsMultiSelect returns.
			dialog.MultiSelect = (e.ParamDefine.IsArray || this.IsMultiSelect(e));
			if (((IBaseMDForm)dialog).ShowForm())
			{
				// 把查询界面的内容复合到参数控件
				if (e.ParamDefine.IsArray) // 数组
				{
					DataRow Row = null;
					// The first selected row overwrites the current parameter and each further row
					// is added as a new parameter. For example, picking A, B and C gives parameter
					// A plus new parameters B and C. If no rows are picked, nothing is saved.
					for (int i = 0; i < dialog.SelectedRows.Length; i++)
					{
						Row = dialog.SelectedRows[i];
						string value = TConvert.ToString(Row[FieldDefine.Field_Name]);
						if (i == 0)
							e.SaveParam(value, value);
						else
							e.SaveNewParam(value, value);
					}
				}
				else
				{
					DataRow[] Rows = dialog.SelectedRows;
					if (Rows.Length >= 1)
					{
						string Value = TConvert.ToString(Rows[0][FieldDefine.Field_Name]);
						if (!this.IsMultiSelect(e))
						{
							e.SaveParam(Value, Value);
						}
						else
						{
							// The existing contents are kept and every picked value is appended
							// with commas, so "A" plus picks B and C becomes "A,B,C". Duplicates
							// are not removed.
							StringBuilder sbText = new StringBuilder();
							StringBuilder sbValue = new StringBuilder();
							sbText.Append(e.ParamValue);
							sbValue.Append(e.ParamText);
							foreach (DataRow t in Rows)
							{
								if (sbText.Length > 0) sbText.Append(",");
								if (sbValue.Length > 0) sbValue.Append(",");
								sbText.Append(TConvert.ToString(t[FieldDefine.Field_Name]));
								sbValue.Append(TConvert.ToString(t[FieldDefine.Field_Name]));
							}
							e.SaveParam(sbValue.ToString(), sbText.ToString());
						}
					}
				}
			}
		}

		protected TWhereInfo GetWhereInfo(object sender, PluginParamEditorContext e, bool IsCheck)
		{
			FieldDefine FieldDefine = GetRefField(e);
			if (FieldDefine == null) return null;
			TableDefine TableDefine = FieldDefine.Table;
			TWhereInfo whereInfo = new TWhereInfo();
			if (IsCheck)
			{
				// Checking single-select text uses an Equals match on the whole text. Multi-select
				// text is split and matched with In.
				if (!this.IsMultiSelect(e))
				{
					whereInfo.AddField(FieldDefine.Field_Name, TWhereOperator.Equals, e.ParamText);
				}
				else
				{
					// RemoveEmptyEntries drops blank pieces, so "A,,B," yields A and B. Text made
					// only of commas adds no field condition at all.
					string[] value = e.ParamText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					if (value.Length >= 1)
						whereInfo.AddField(FieldDefine.Field_Name, TWhereOperator.In, value);
				}
			}
			IExpr<string, PluginParamEditorContext> RefWhereExpr = GetRefWhereExpr(e);  
			// The expression receives the sender and the context, so its SQL can depend on the
			// editor's current state. An empty result adds nothing to the filter.
			string whereInfoString = (RefWhereExpr != null) ? RefWhereExpr.GetValue(sender, e) : string.Empty;
			if (!string.IsNullOrEmpty(whereInfoString)) {
				whereInfo.AddSql(whereInfoString);
			}
			return whereInfo;
		}

		public virtual void TextChanged(object sender, PluginParamEditorContext e)
		{
			// Empty text returns at once, without a query and without saving.
			if (string.IsNullOrEmpty(e.ParamText)) return;
			FieldDefine FieldDefine = GetRefField(e);
			if (FieldDefine == null)
			{
				// Without a referenced field, the text is saved as-is and no lookup is made.
				e.SaveParam(e.ParamText, e.ParamValue);
				return;
			}
			TableDefine TableDefine = FieldDefine.Table;
			TWhereInfo whereInfo = this.GetWhereInfo(sender, e, true);
			DataTable Result = DataService.GetTable(TableDefine.Table_Name, whereInfo);
			if (!this.IsMultiSelect(e))
			{
				// In single-select mode, the first matching row's value is saved for both
				// arguments. When no row matches, TrigFalse is called with the text, table title
				// and field title as format arguments {0}, {1} and {2}.
				if (Result.Rows.Count > 0)
				{
					e.SaveParam(TConvert.ToString(Result.Rows[0][FieldDefine.Field_Name]), TConvert.ToString(Result.Rows[0][FieldDefine.Field_Name]));
				}
				else
				{
					TUtility.TrigFalse("{1} 中不存在 {2}值为{0} 的记录 或者不合适在此输入，请检查！", e.ParamText, TableDefine.Title, FieldDefine.Field_Title);
				}
			}
			else
			{
				// The result is rebuilt only from rows the query returned, so typed entries that
				// match nothing are dropped. For example, "A,X" where only A exists saves "A".
				StringBuilder sbText = new StringBuilder();
				StringBuilder sbValue = new StringBuilder();
				foreach (DataRow t in Result.Rows)
				{
					if (sbText.Length > 0) sbText.Append(",");
					if (sbValue.Length > 0) sbValue.Append(",");
					sbText.Append(TConvert.ToString(t[FieldDefine.Field_Name]));
					sbValue.Append(TConvert.ToString(t[FieldDefine.Field_Name]));
				}
				e.SaveParam(sbValue.ToString(), sbText.ToString());
			}
		}

		public virtual bool TextChanging(object sender, PluginParamEditorContext e)
		{
			return true;
		}

		public virtual bool Relating(object sender, PluginParamEditorContext e)
		{
			// Uses the reference form of RefTable, not of the field's table. Without such a form
			// it returns true and opens nothing.
			FormDefine formDefine = (e.ParamDefine.RefTable != null) ? e.ParamDefine.RefTable.GetRefForm() : null;
			if (formDefine == null) return true;
			TWhereInfo whereInfo = (formDefine != null) ? this.GetWhereInfo(sender, e, true) : null;
			IBaseMDForm Form = FormService.Build(formDefine, true, true);
			Form.Entity.Open(whereInfo, false);
			// The form is shown modally, so the method returns true only after the user closes it.
			Form.ShowForm(TFormStyle.Modal);
			return true;
		}
	}
}
