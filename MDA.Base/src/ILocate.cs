/*
 * Declares positioning on a record, given a table name and a locate string.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 记录定位接口
    /// </summary>
    public interface ILocate
    {
        void Locate(String LocateTable, String LocateStr);
    }
}
