/*
 * Serializable refresh info for a shared provider table; the record count, largest timestamp and
 * time all go straight to RecordRefreshInfo.
 */
using System;
using System.ComponentModel.Design;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
 


namespace Welroren.MDA.Base
{
    [Serializable]
    public class ShareProviderTableInfo: RecordRefreshInfo
    {
        public ShareProviderTableInfo(int RecCount, long MaxTimestamp, DateTime Time)
            : base(RecCount, MaxTimestamp, Time)
        {
        }

    }
}
