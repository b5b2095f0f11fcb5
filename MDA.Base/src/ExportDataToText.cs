/*
 * Serializable IExportData implementation whose Export throws NotImplementedException for every
 * call, producing no text output.
 */
namespace Welroren.MDA.Base
{
    using System;
    using System.Windows.Forms;
    using System.ServiceModel;
    using Welroren.MDA.Utils;

    [Serializable]
    public class ExportDataToText : IExportData
    {
        #region IExportData 成员

        public bool Export(DataExportArgs ExportArgs)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
