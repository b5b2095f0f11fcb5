/*
 * Implements the IExportData contract for XML export, but every call to Export throws
 * NotSupportedException instead of writing any output.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

using Welroren.MDA.Base;
using Welroren.MDA;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class ExportDataToXML : IExportData
    {

        #region IExportData 成员

        public bool Export(DataExportArgs ExportArgs)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
