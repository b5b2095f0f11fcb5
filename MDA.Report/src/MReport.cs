/*
 * Drives form-bound printing with FastReport. Each static ReportService call opens a ReportManager
 * for one form, runs one design, preview or print action, then disposes the manager, which also
 * frees the report and the DataSet it registered. The manager picks a stored layout from the list
 * fetched for the form's Form_ID and the session's role IDs: the only layout, or the preferred
 * one. It then copies the form's data into a DataSet, cut down to the current record when the
 * layout asks for that, and loads the layout bytes into a lazily created MReport. Every action
 * goes through Init, so data is registered before any layout bytes are loaded.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
namespace Welroren.MDA.Report
{
	/// <summary>
	/// FastReport report that keeps a link to its manager, so the designer's save handlers can
	/// reach the current layout item through ReportMngr.
	/// </summary>
	public class MReport:FastReport.Report
	{
        public MReport()
        {
        }
        public MReport(ReportManager mngr)
        {
            _ReportMngr = mngr;
            // Runs the report in two passes when it is prepared.
            this.DoublePass = true;
        }
        private ReportManager _ReportMngr = null;
		private DataSet _Dataset;
		/// <summary>
		/// 当注册数据完成后存储数据集以便释放
		/// </summary>
		public DataSet Dataset
		{
			get{ return _Dataset;}
			private set{ _Dataset = value;}
		}
		public void RegisterDataEx(DataTable aTable,string Name)
		{
			// FastReport leaves registered sources disabled, so the source is switched on by name
			// right after registering; otherwise the layout could not bind to it.
			base.RegisterData(aTable,Name);
			this.GetDataSource(Name).Enabled = true;
		}
		public void RegisterDataEx(DataSet result)
		{
			// Kept so ReportManager.Dispose can dispose the set after the report; each table is
			// then enabled under its own TableName.
			this.Dataset = result;
			this.RegisterData(result);
			foreach(DataTable tmpTable in result.Tables)
				this.GetDataSource(tmpTable.TableName).Enabled = true;
		}
        public ReportManager ReportMngr
        {
            get { return _ReportMngr; }
            set { _ReportMngr = value; }
        }
    }
    /// <summary>
    /// 窗体打印业务实现（仅当前行窗体）版本：1.0
    /// </summary>
    public static class ReportService
    {
        /// <summary>
        /// Each method here builds a manager for this one call, and the using block disposes it on
        /// return, even if the action throws. That releases the report and its registered DataSet.
        /// </summary>
        public static void DesignNew(IBaseMDForm form, ReportFmtItem item)
        {
            using (ReportManager mngr = new ReportManager(form))
            {
                mngr.DesignNew(item);
            }
        }
        public static void DesignNew(IBaseMDForm form)
        {
            using (ReportManager mngr = new ReportManager(form))
            {
                mngr.DesignNew();
            }
        }
        public static void Design(IBaseMDForm form)
        {
            using (ReportManager mngr = new ReportManager(form))
            {
                mngr.Design();
            }
        }

        public static void Design(IBaseMDForm form, ReportFmtItem item)
        {
            using (ReportManager mngr = new ReportManager(form))
            {
                mngr.Design(item);
            }
        }

        public static void Preview(IBaseMDForm form)
        {
            using (ReportManager mngr = new ReportManager(form))
            {
                mngr.Preview();
            }
        }

        public static void Preview(IBaseMDForm form, ReportFmtItem item)
        {
            using (ReportManager mngr = new ReportManager(form))
            {
                mngr.Preview(item);
            }
        }
        public static void Print(IBaseMDForm form)
        {
            using (ReportManager mngr = new ReportManager(form))
            {
                mngr.Print();
            }
        }

        public static void Print(IBaseMDForm form, ReportFmtItem item)
        {
            using (ReportManager mngr = new ReportManager(form))
            {
                mngr.Print(item);
            }
        }
    }
    /// <summary>
    /// 界面数据报表管理
    /// </summary>
    public class ReportManager : IDisposable
    {
        /// <summary>
        /// Created by Init on first use and reused by later calls on the same manager; null until
        /// then, which Dispose checks for.
        /// </summary>
        public MReport report;
        private IBaseMDForm CurForm;
        /// <summary>
        /// Backing field for RptAccess, created on first access.
        /// </summary>
        private ReportFmtManage _rptAccess = null;
        private ReportFmtItem _DftReportFmt = null;
        private ReportFmtItem _CurReportFmt = null;
        [NonSerialized]
        private System.Collections.Generic.List<ReportFmtItem> _ReportFmts = null;
        public IBaseMDForm CurrentForm
        {
            get { return CurForm; }
        }
        internal ReportFmtManage RptAccess
        {
            get 
            {
                if (_rptAccess == null)
                    _rptAccess = new ReportFmtManage();
                return _rptAccess;
            }
        }
        /// <summary>
        /// 首选报表
        /// </summary>
        public ReportFmtItem DftReportFmt
        {
            get
            {
                if (_DftReportFmt == null)
                    _DftReportFmt = RptAccess.GetPrefer(CurForm.Define.Form_ID);
                return _DftReportFmt;
            }
            set
            {
                _DftReportFmt = value;
            }
        }
        /// <summary>
        /// 当前报表
        /// </summary>
        public ReportFmtItem CurReportFmt
        {
            get
            {
                if (_CurReportFmt == null)
                    _CurReportFmt = RptAccess.GetReportFmt(CurForm.Define.ID);
                return _CurReportFmt;
            }
            set
            {
                _CurReportFmt = value;
            }
        }
        public ReportManager(IBaseMDForm form)
		{
            CurForm = form;
		}
        public void DesignNew(ReportFmtItem item)
        {
            // Init runs first so report exists before Clear. Design then runs Init again, which
            // registers the form data anew on the cleared report. A new item has no ReportFmt
            // bytes, so LoadItem loads nothing and the designer opens empty.
            Init(item.PrintCurrentRow);
            report.Clear();
            CurReportFmt = item;
            this.Design(CurReportFmt);
        }
        public void DesignNew()
        {
            // ReportFmtID stays 0 and PrintCurrentRow false. The designer's save therefore goes
            // through Add rather than Update, and the whole data set is registered.
            ReportFmtItem item = new ReportFmtItem();
            item.ReportFmtTitle = "新报表";
            DesignNew(item);
        }
        public void Design(ReportFmtItem item)
        {
            // PreItem always returns true, so the designer is shown for every item passed in.
            if (this.PreItem(item))
            {
                CurReportFmt = item;
                InnerDesign(report);
            }
        }
        public void Design()
        {
            if (_ReportFmts == null)
                _ReportFmts = RptAccess.GetReportFmts(CurForm.Define.Form_ID);
            // One layout in the list is used directly. With several, the form's preferred one is
            // used, and design stops with a message if there is none. An empty list also stops
            // with a message.
            System.Collections.Generic.List<ReportFmtItem> lstReport = RptAccess.GetReportFmts(CurForm.Define.Form_ID, AppEnv.Current.Session.RoleIDs);
            if (lstReport.Count > 0)
            {   //1个可用
                if (lstReport.Count ==1)
                    CurReportFmt = lstReport[0];
                else
                {
                    CurReportFmt = GetDefaultItem();
                    if (CurReportFmt == null)
                    {
                        System.Windows.Forms.MessageBox.Show("此界面没有一个默认报表可设计。");
                        return;
                    }
                    
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("此界面没有报表可设计。");
                return;
            }
            Design(CurReportFmt);           
        }
        public bool PreItem(ReportFmtItem item)
        {
            // Data is registered before the layout bytes are loaded, and the result is always
            // true.
            Init(item.PrintCurrentRow);
            if (item != null)
            {
                LoadItem(item);
            }
            return true;
        }
       
        public void Print(ReportFmtItem item)
        {
            if (PreItem(item))
            {
                report.Print();
            }
        }     
        public void Preview(ReportFmtItem item)
        {
            if (PreItem(item))
            {
                report.Show();
            }
        }
        public void Preview()
        {
            System.Collections.Generic.List<ReportFmtItem> lstReport = RptAccess.GetReportFmts(CurForm.Define.Form_ID, AppEnv.Current.Session.RoleIDs);
            if (lstReport.Count > 0)
            {   //1个可用
                if (lstReport.Count ==1)
                    CurReportFmt = lstReport[0];
                else
                {
                    // Unlike Design and Print, a missing preferred layout is not an error here:
                    // the first layout in the list is previewed. For example, three layouts and no
                    // preferred one show the first.
                    CurReportFmt = GetDefaultItem();
                    if (CurReportFmt == null)
                        CurReportFmt = lstReport[0];
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(string.Format("界面{0}没有设计报表或者没有分配格式为当用户。",CurForm.Define));
                return;
            }
            Preview(CurReportFmt); 
        }
        public void Print()
        {
            // Same selection as Design(): a single layout is printed directly, while several need
            // a preferred one or printing stops with a message.
            System.Collections.Generic.List<ReportFmtItem> lstReport = RptAccess.GetReportFmts(CurForm.Define.Form_ID, AppEnv.Current.Session.RoleIDs);
            if (lstReport.Count > 0)
            {   //1个可用
                if (lstReport.Count == 1)
                    CurReportFmt = lstReport[0];
                else
                {
                    CurReportFmt = GetDefaultItem();
                    if (CurReportFmt == null)
                    {
                        System.Windows.Forms.MessageBox.Show("此界面没有一个默认报表可打印。");
                        return;
                    }

                }
            }
            else
            {   
                System.Windows.Forms.MessageBox.Show("此界面没有报表可打印。");
                return;
            }
            Print(CurReportFmt);
        }

        public void Dispose()
        {
            // The report is disposed before its stored DataSet; afterwards Dataset is only read as
            // a property.
            if (report != null)
                report.Dispose();
            if(report!= null && report.Dataset!= null)
                report.Dataset.Dispose();
        }
        /// <summary>
        /// 设计器初始化
        /// </summary>
        private void Init(bool LoadCurrentRow)
        {
            try
            {
                // Kept across calls, so each action after the first re-registers data on the same
                // report object.
                if (report == null)
                    report = new MReport(this);
                //注册数据，此时已经将当前行数据注册到报表
                RegistData(CurForm, LoadCurrentRow);
            }
            catch (Exception ex)
            {
                // The message is shown and the exception is rethrown, so the calling action stops.
                System.Windows.Forms.MessageBox.Show("初始化报表引擎失败！");
                throw ex;
            }
        }

        public void Add(ReportFmtItem item)
        {
            item.FormID = this.CurForm.Define.Form_ID;
            // The ID from RptAccess.Add is stored and the item becomes current. A later save from
            // the designer then sees a non-zero ReportFmtID and updates instead of adding again.
            item.ReportFmtID = RptAccess.Add(item);
            CurReportFmt = item;
        }

        public void Update(ReportFmtItem item)
        {
            RptAccess.Update(item);
        }

        protected internal void SetCurrentItem(bool isNew)
        {
            if (isNew)
            {
                CurReportFmt = new ReportFmtItem();
            }
            else
            {
                // Stamps the current item with the form definition's ID.
                CurReportFmt.FormID = CurForm.Define.ID;
            }
        }
        protected internal ReportFmtItem GetDefaultItem()
        {
            // Same lookup as DftReportFmt but not cached: the preferred layout is fetched again on
            // every call.
            return RptAccess.GetPrefer(CurForm.Define.Form_ID);
        }

        protected internal ReportFmtItem GetCurrentItem()
        {
            return CurReportFmt;
        }

        protected internal void LoadItem(ReportFmtItem item)
        {
            System.IO.MemoryStream stream;
            
            // Items without layout bytes are skipped, leaving the report as it was. FileName takes
            // the title, so the designer caption shows it.
            if(item != null)
                if(item.ReportFmt != null)
                {
                    stream = new System.IO.MemoryStream(item.ReportFmt);
                    report.Load(stream);
                    report.FileName = item.ReportFmtTitle;
                }
        }
        

        private void InnerDesign(MReport rpt)
        {
            // Modal: the call returns only once the designer closes, and the dialog is disposed
            // then.
            using (ReportDesigner designForm = new ReportDesigner(rpt))
            {
                designForm.ShowDialog();
            }
        }

        /// <summary>
        /// 将当前界面当前行数据加入报表数据源（主表）
        /// </summary>
        /// <param name="aForm"></param>
        internal void RegistData(IBaseMDForm aForm, bool LoadCurrentRow)
        {
            DataSet ds;
            if (LoadCurrentRow)     //打印当前行，只对在引擎生成的数据做过滤
            {
                // In current-row mode only the main table of this set is cut down; other tables
                // keep all their rows.
                ds = aForm.Entity.GetFormatData();
                string TableName = aForm.Entity.MTable.TableName;
                RecEventContext curRecord = aForm.Entity.MTable.CurrentRecord(false);
                DataRow curRow;
                if (curRecord != null)
                    curRow = curRecord.Row;
                else
                    curRow = null;
                // GetFormatData copies the main table's rows in their order: the current record's copy stands at its place
                int curIndex = curRow == null ? -1 : aForm.Entity.MTable.Rows.IndexOf(curRow), index = 0;
                // Each copied row whose position differs from curIndex is marked deleted, and
                // AcceptChanges then removes them. For example, three rows with the current record
                // at index 1 leave only the second copy. With no current record nothing is
                // deleted. If the row is not found, IndexOf gives -1 and every copy is deleted.
                foreach (DataRow tmpRow in ds.Tables[TableName].Rows)
                {
                    if (curRow != null)
                    {
                        if (index++ != curIndex)
                            tmpRow.Delete();
                    }
                }
                ds.Tables[TableName].AcceptChanges();
            }
            else
                ds = aForm.Entity.GetFormatData();

            // The DataSet overload also stores ds for disposal. The form's mdForm row, fetched by
            // the definition's ID, is added as FormDefine through the table overload and is not
            // stored.
            report.RegisterDataEx(ds);
            //注册界面信息
            report.RegisterDataEx(DBCacheService.FetchTable("mdForm", "*",
                new TWhereInfo("Form_ID", TWhereOperator.Equal, aForm.Define.ID)), "FormDefine");
        }
        public ReportFmtItem SaveSelect()
        {
            ReportFmtItem item = new ReportFmtItem();
            using (ReportSaveForm dialog = new ReportSaveForm())
            {
                // The title is set only when the dialog returns OK; otherwise the returned item
                // keeps a null title.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    item.ReportFmtTitle = dialog.ReportTitle;
                }
            }
            return item;
        }
    }
}
