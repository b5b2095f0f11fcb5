/*
 * Declares ID allocation by section, count and database, returning one Int32.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// ID分配访问接口
    /// </summary>
    public interface IIDAccessor
    {
        Int32 Fetch(Int32 SectionID, Int32 nums, Int32 DBID);
    }
}
