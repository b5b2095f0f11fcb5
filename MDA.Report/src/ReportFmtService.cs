/*
 * Static entry point that forwards each report-format call to a single ReportFmtManage instance.
 * That instance is created on first use and kept in a static field.
 */
using System.Collections.Generic;

namespace Welroren.MDA.Report
{
    public static class ReportFmtService
    {
        private static ReportFmtManage _ReportFmtMngr;
        /// <summary>
        /// The manager is created the first time this property is read. Every later call reuses the
        /// same instance.
        /// </summary>
        public static ReportFmtManage ReportFmtMngr
        {
            get
            {
                if (_ReportFmtMngr == null)
                {
                    _ReportFmtMngr = new ReportFmtManage();
                }
                return _ReportFmtMngr;
            }
        }

        public static ReportFmtItem GetReportFmt(int ReportFmtID)
        {
            return ReportFmtMngr.GetReportFmt(ReportFmtID);
        }

        /// <summary>
        /// Returns the ID of the saved format. Like the manager's Add, it also sets the current
        /// user's preference.
        /// </summary>
        public static int Add(ReportFmtItem item)
        {
            return ReportFmtMngr.Add(item);
        }

        public static void Update(ReportFmtItem item)
        {
            ReportFmtMngr.Update(item);
        }

        public static System.Collections.Generic.List<ReportFmtItem> GetReportFmts(int FormID)
        {
            return ReportFmtMngr.GetReportFmts(FormID);
        }

        public static System.Collections.Generic.List<ReportFmtItem> GetReportFmts(int FormID, int[] RoleIDs)
        {
            // The role IDs are passed through unchanged to the manager.
            return ReportFmtMngr.GetReportFmts(FormID, RoleIDs);
        }
    }
}
