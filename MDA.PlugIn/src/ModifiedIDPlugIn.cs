/*
 * Stamps the current user into the owning field of each row, once on BindNewRow when the row is
 * added and again on Posting when it is saved. Integer and MultiRef fields get
 * AppEnv.Current.UserID, VarChar fields get UserName, and fields of any other type are left
 * unchanged.
 */
namespace Welroren.MDA.PlugIn
{
	using System.Windows.Forms;
	using Welroren.MDA.Base;
	using Welroren.MDA.Utils;   
	
	/// <summary>
	/// 最后修改人/创建人/首次输入人挂件,目标字段/此挂件的所有者必须为文本或整型字段
	/// </summary>
	public class ModifiedIDPlugIn:BasePlugin_Field
	{

		public ModifiedIDPlugIn(MDField owner):base(owner)
		{
			
		}


		/// <summary>
		/// 激活
		/// </summary>
		protected override void Activate()
		{
			base.Activate();
			
			// Handlers are attached on activation and removed in Deactivate, which skips the
			// removal when Owner is null.
			base.Owner.Table.Posting += Table_Posting;
			base.Owner.Table.BindNewRow += Table_BindNewRow;
		}
		
		/// <summary>
		/// record save to database
		/// </summary>
		private void Table_Posting(object sender, TDataRowChangeArgs e)
		{
			// Posting overwrites the value on every save, so the field ends up holding whoever
			// saved last, while BindNewRow sets it only once, when the row is created.
			if (Owner.TDefine.FieldType == FieldType.Integer)
			{
				e.Row[Owner.TDefine.Field_Name] = AppEnv.Current.UserID;
				return;
			}
			if (Owner.TDefine.FieldType == FieldType.MultiRef)
			{
				e.Row[Owner.TDefine.Field_Name] = AppEnv.Current.UserID;
				return;
			}
			
			if (Owner.TDefine.FieldType == FieldType.VarChar)
			{
				e.Row[Owner.TDefine.Field_Name] = AppEnv.Current.UserName;
				return;
			}
		}

		
		/// <summary>
		/// 添加新记录时记录最先输入人
		/// </summary>
		private void Table_BindNewRow(object sender, TRowArgs e)
		{
			if (Owner.TDefine.FieldType == FieldType.Integer)
			{
				e.Row[Owner.TDefine.Field_Name] = AppEnv.Current.UserID;
				return;
			}
			if (Owner.TDefine.FieldType == FieldType.MultiRef)
			{
				e.Row[Owner.TDefine.Field_Name] = AppEnv.Current.UserID;
				return;
			}
			
			if (Owner.TDefine.FieldType == FieldType.VarChar)
			{
				e.Row[Owner.TDefine.Field_Name] = AppEnv.Current.UserName;
				return;
			}
		}

		void Table_BindAdding(object sender, TAddNewArgs e)
		{
		
		}
		
		void Table_BindEditing(object sender, TRowEditArgs e)
		{
		}
		
		private void Table_OnBeforeUpdateRecord(object sender, TableUpdateRecordContext e)
		{
	
		}

		/// <summary>
		/// 卸载
		/// </summary>
		protected override void Deactivate()
		{
			if (this.Owner != null)
			{
				this.Owner.Table.Posting -=Table_Posting;
				this.Owner.Table.BindNewRow -=Table_BindNewRow;
				this.Owner.Table.BindEditing -=Table_BindEditing ;
			}
			
			base.Deactivate();
		}	
	
	}
}
