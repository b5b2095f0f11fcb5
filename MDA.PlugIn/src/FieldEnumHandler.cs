/*
 * Attaches an enum definition to a field. Build creates the plugin from the field's definition,
 * and Activate hooks Seeking and Relationing. On Seeking, an enum pick form filtered by the row's
 * reference condition writes the chosen code or title into the field. On Relationing, the enum
 * edit form opens with its records filtered to this enum's ID.
 */
using System;
using System.Data;
using Welroren.MDA.UI;
using Welroren.MDA.Base;
using Welroren.MDA.Grid;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    ///<summary>
    /// 客户端枚举编辑及检索插件
    ///</summary>
	public class FieldEnumHandler : BasePlugin_Field 
	{
        /// <summary>
        /// 枚举定义
        /// </summary>
		public EnumDefine Define
		{
			get;
			set;
		}
        /// <summary>
        /// 枚举编码
        /// </summary>
		public string Enum_No
		{
			get;
			set;
		}
        /// <summary>
        /// 是否多个枚举编码
        /// </summary>
		public bool IsFlags
		{
			get;
			set;
		}
        /// <summary>
        /// 输入为文本
        /// </summary>
		public bool IsProcessText
		{
			get;
			set;
		}

		public FieldEnumHandler(MDField sender) : 
			base(sender)
		{
		}

		/// <summary>
		/// Returns null when the field has no enum, so callers must check the result.
		/// </summary>
		public static FieldEnumHandler Build (MDField sender)
		{
			if (sender.TDefine.Enum == null)
                return null;//未定义枚举

			FieldEnumHandler plugIn = new FieldEnumHandler(sender);
			plugIn.Owner = sender;
			plugIn.Define = sender.TDefine.Enum;
			plugIn.IsProcessText = sender.TDefine.IsNeedEnumProcessText ;
			plugIn.IsFlags = sender.TDefine.Enum.IsFlags;
            return plugIn;
		}
		protected override void Activate()
		{
			base.Activate();
			Owner.Seeking += Owner_Seeking;
            Owner.Relationing += Owner_Relationing;
		}

	    void Owner_Relationing(object sender, TFieldRelationArgs e)
		{
            // Skips the event if another handler already dealt with it, and marks it done
            // afterwards.
            if (e.IsDone)
                return;
            TWhereInfo where = new TWhereInfo();
            where.AddField("Enum_id", TWhereOperator.woEqual, Define.ID);
            IBaseMDForm tbEditForm = FormService.Build("mdEnum.Edit", true, false);
			tbEditForm.Entity.Open(where);
            tbEditForm.ShowForm();
            e.IsDone = true;
		}

		protected override void Deactivate()
		{
			Owner.Seeking -= Owner_Seeking;
            Owner.Relationing -= Owner_Relationing;
			base.Deactivate();
		}

		private void Owner_Seeking(object sender, TFieldSeekArgs e)
		{
			DataRow row = e.Row;
			MDEnumSeekForm frm = MDEnumSeekForm.GetEnumSeekForm(Define, Owner.GetRefCondition(row, true), IsFlags);
            if (frm.ShowModal())
            {
                // With IsProcessText the enum code is written; otherwise the title is. When
                // IsAppend is set, the title is appended: the current "A" plus title "B" gives
                // "A,B", and an empty value gives "B".
                if (IsProcessText)
					Owner.EditValue(e.Source, row, frm.GetEnumCode());
				else
				{
                    if (!Define.IsAppend)
					    Owner.EditValue(e.Source, row, frm.GetEnumTitle());
                    else
					{
						string s = TConvert.ToString(row[Owner]);
						Owner.EditValue(e.Source, row, (s != null && s.Length > 0) ? (s + "," + frm.GetEnumTitle()) :
                            frm.GetEnumTitle());
					}
				}
            }
		}
	}
}
