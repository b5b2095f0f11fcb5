/*
 * Loads, saves and manages stored layouts of a form's editing controls. A layout is one blob: each
 * control that supports formatting writes its state to a stream, the bytes are keyed by the
 * control's EditID, and the dictionary is serialized and compressed; loading reverses these steps.
 * The default layout is chosen from the user's preference, then a role assignment, then any stored
 * layout of the form, and is cached for ten minutes. Saving and managing build the mdFormView_Edit
 * form filtered by Form_ID and keep it in ManageForm, which LoadFormFormat later reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using DevExpress.XtraTreeList;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// Create on 2009/11/9, 管理界面格式的管理器
    /// </summary>
    public class FormviewManager
    {
        /// <summary>
        /// Key is this prefix plus the form ID, e.g. form 12 gives mdFormView.Format__12.
        /// </summary>
        private const string CachePrefix = "mdFormView.Format__";
        private IBaseMDForm ownerForm = null;
        public IBaseMDForm OwnerForm
        {
            get { return ownerForm; }
        }
        /// <summary>
        /// Set by SaveFormFormat and ManageFormFormat; LoadFormFormat reads its current record, so
        /// one of them must run first.
        /// </summary>
        private IBaseMDForm ManageForm = null;
        public bool HasFormat(int FormID)
        {
            // Runs the full lookup, so a true result also fills the cache for a later
            // LoadDefaultFormat.
            return DoGetDefaultFormat(FormID) != null;
        }
        public void LoadDefaultFormat(IBaseMDForm aForm)
        {
            byte[] buff = DoGetDefaultFormat(aForm.Define.Form_ID);
            LoadFormat(aForm, buff);
        }

        /// <summary>
        /// Create on 2010/6/27, 获取界面格式
        /// </summary>
        /// <param name="FormID"></param>
        /// <returns></returns>
        private byte[] DoGetDefaultFormat(int FormID)
        {
            string key = string.Format("{0}{1}", CachePrefix, FormID);
            byte[] buff = MemCacheService.GetObject(false, key) as byte[];
            if (buff == null)
            {
                TWhereInfo Where = new TWhereInfo();
                Where.AddField("Form_ID", TWhereOperator.Equal, FormID);
                Where.AddField("User_ID", TWhereOperator.Equal, AppEnv.Current.UserID);

                DataTable dt = DataService.GetTable("mymda_FormViewPrefer", "FormView_ID", Where);
                int FormView_ID = 0;
                // Only the first row is used; a missing or zero ID falls through to role
                // assignments.
                if (dt.Rows.Count > 0) FormView_ID = TConvert.ToInt(dt.Rows[0][0]);

                if (FormView_ID == 0)
                {
                    Where = new TWhereInfo();
                    Where.AddField("Form_ID", TWhereOperator.Equal, FormID);
                    // Matches any of the session's roles; with several assignments the first
                    // returned row wins.
                    Where.AddField("Role_ID", TWhereOperator.In, AppEnv.Current.Session.RoleIDs);
                    dt = DataService.GetTable("mymda_FormViewAssign", "FormView_ID", Where);
                    FormView_ID = 0;
                    if (dt.Rows.Count > 0) FormView_ID = TConvert.ToInt(dt.Rows[0][0]);
                }

                Where = new TWhereInfo();
                Where.AddField("Form_ID", TWhereOperator.Equal, FormID);
                // With no ID from either step, the filter is on Form_ID alone and the first stored
                // layout is taken.
                if (FormView_ID != 0) Where.AddField("FormView_ID", TWhereOperator.Equal, FormView_ID);
                dt = DataService.GetTable("mdFormView", "Format", Where);
                if (dt.Rows.Count > 0)
                    buff = TConvert.ToBinary(dt.Rows[0]["Format"]);

                // Only a found layout is cached, with absolute 10-minute expiry; a form without
                // one is queried on every call.
                if (buff != null)
                    // Create on 2009/12/30, 界面格式缓存10分钟
                    MemCacheService.Add(false, key, buff, 10, MemCacheItemOption.AbsoluteExpiration);
            }
            return buff;
        }

        /// <summary>
        /// 载入界面的格式
        /// </summary>
        /// <param name="aForm"></param>
        public void LoadFormFormat(IBaseMDForm aForm)
        {
            if (aForm == null) return;
            // Takes Format from the manage form's current record, then sets that form's
            // DialogResult to OK.
            byte[] buff = TConvert.ToBinary(ManageForm.Entity.MTable.DefaultSource.Row["Format"]);
            LoadFormat(aForm, buff);
            ManageForm.AsForm.DialogResult = DialogResult.OK;
        }

        private void LoadFormat(IBaseMDForm aForm, byte[] buff)
        {
            if (buff == null) return;
            // Decompress, then deserialize: the reverse of GetFormViewFormat.
            byte[] a = TZip.Decompress2Bytes(buff);
            Dictionary<int, byte[]> controls = (Dictionary<int, byte[]>)TUtility.DeserializeBin(a);
            foreach (IEditWrapper item in aForm.EditWrappers)
            {
                if (item.EditItem is ISupportFormat && (item.EditItem as ISupportFormat).CanSaveFormat)
                {
                    using (Stream stream = GetControlFormatStream(item, controls))
                    {
                        // Controls without an entry, such as ones added after the layout was
                        // saved, keep their current state.
                        if (stream == null) continue;
                        (item.EditItem as ISupportFormat).LoadFormatToStream(stream);
                    }
                }
            }
        }

        private System.IO.Stream GetControlFormatStream(IEditWrapper item, Dictionary<int, byte[]> controls)
        {
            byte[] buff = null;
            if (controls == null) return null;
            if (!controls.TryGetValue(item.EditID, out buff)) return null;
            if (buff == null) return null;
            return new MemoryStream(buff);
        }

        /// <summary>
        /// Create on 2010/3/1, 保存界面格式,设置isSaveAs则另存新格式
        /// </summary>
        public void SaveFormFormat(IBaseMDForm aForm, bool isSaveAs)
        {
            // Both fields are replaced on each call, and the manage form is built and queried
            // before the ownership check.
            ownerForm = aForm;
            ManageForm = GetFormatForm(aForm.Define.Form_ID);

            //所有权不是自己的，不能修改其界面格式
            if (aForm.Define.App_ID != AppEnv.Current.App_ID)
            {
                //Create on 2010/6/27, 如果软件所属权与界面定义不吻合，则不允许保存格式
                HintService.HintInfo(String.Format("界面{0}属于其他软件，不能修改其界面格式！", aForm.Define));
                // A form owned by another App_ID only gets a hint; nothing is written.
                ManageForm.AsForm.Dispose();
                return;
            }

            RecEventContext r = ManageForm.Entity.MTable.CurrentRecord(false);
            byte[] buff;
            //保存界面格式
            if (!isSaveAs && r != null)
            {
                // In design mode the record is overwritten and marked native.
                if (AppConst.DesignOn)
                { //修改
                    buff = GetFormViewFormat(aForm);
                    r["Format"].Value = buff;
                    r["FormatSize"].Value = buff.Length;
                    r["Modified_Time"].Value = DateTime.Now;
                    if (r["IsNative"].AsBool != AppConst.DesignOn) r["IsNative"].Value = AppConst.DesignOn;
                    ManageForm.Entity.ApplyUpdate();
                }
                else if (!AppConst.DesignOn)
                {//如果是使用状态下
                    // Outside design mode a native record is refused with a warning; others are
                    // overwritten and stay non-native.
                    if (r["IsNative"].AsBool)
                    {
                        //必须另存一个。如果没定义自定格式，那公用的话将影响他人格式。因此不允许在使用状态下修改内置格式
                        MessageService.ShowWarning("不能修改内置的界面格式，请选择另存新格式！");
                    }
                    else
                    {
                        buff = GetFormViewFormat(aForm);
                        r["Format"].Value = buff;
                        r["FormatSize"].Value = buff.Length;
                        r["Modified_Time"].Value = DateTime.Now;
                        r["IsNative"].Value = false;
                        ManageForm.Entity.ApplyUpdate();
                    }
                }
            }
            else
            {
                // Reached on save-as or when there is no current record; the new record is stored
                // only if the dialog closes with OK.
                DataRow newRow = null;
                newRow = ManageForm.Entity.MTable.NewRow(true);
                newRow["FormView_Title"] = aForm.Define.Form_Title + " new";
                newRow["Form_ID"] = aForm.Define.Form_ID;
                newRow["Modified_Time"] = DateTime.Now;
                buff = GetFormViewFormat(aForm);
                newRow["Format"] = buff;
                // FormatSize holds the compressed blob length.
                newRow["FormatSize"] = buff.Length;
                if (AppConst.DesignOn) newRow["IsNative"] = true; else newRow["IsNative"] = false;
                ManageForm.Entity.MTable.Rows.Add(newRow);
                if (ManageForm.AsForm.ShowDialog() == DialogResult.OK)
                {
                    ManageForm.Entity.ApplyUpdate();
                }
            }
            // Every path past the ownership check disposes the manage form here.
            ManageForm.AsForm.Dispose();
        }

        private static byte[] GetFormViewFormat(IBaseMDForm aForm)
        {
            // Keyed by EditID, so two wrappers sharing an ID keep only the later one's bytes.
            Dictionary<int, byte[]> controls = new Dictionary<int, byte[]>();
            foreach (IEditWrapper item in aForm.EditWrappers)
            {
                if (item.EditItem is ISupportFormat && (item.EditItem as ISupportFormat).CanSaveFormat)
                    using (MemoryStream stream = new MemoryStream())
                    {
                        (item.EditItem as ISupportFormat).SaveFormatToStream(stream);
                        controls[item.EditID] = stream.ToArray();
                    }
            }
            return TZip.Compress2Bytes(TUtility.SerializeBin(controls));
        }

        //管理记录的格式
        public void ManageFormFormat(IBaseMDForm aForm)
        {
            ownerForm = aForm;
            ManageForm = GetFormatForm(aForm.Define.Form_ID);
            ManageForm.ShowForm();
        }

        private IBaseMDForm GetFormatForm(int formID)
        {
            IBaseMDForm g = FormService.Build("mdFormView_Edit", true, true, null);
            TWhereInfo where = new TWhereInfo();
            where.AddField("Form_ID", TWhereOperator.Equal, formID);
            // The fixed filter restricts the entity to this form's layouts before ReQuery loads
            // them.
            g.Entity.MTable.FixQryInfo = where;
            g.Entity.MTable.ReQuery();
            return g;
        }
    }
}
