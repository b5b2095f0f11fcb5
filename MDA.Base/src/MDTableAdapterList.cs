/*
 * Holds an entity server's table adapters by name. A lookup that misses can fall back to the
 * server's table definitions and retry under the name the definition reports.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 实体表格适配器列表
    /// </summary>
    public class MDTableAdapterList : NamedChildList<EntityServerBase, MDTableAdapter, Int32>
    {
        /// <summary>
        /// 构建实体表格适配器列表
        /// </summary>
        /// <param name="owner"></param>
        public MDTableAdapterList(EntityServerBase owner)
            : base(owner)
        { }

        protected override MDTableAdapter ITemByName(string ItemName, bool NeedExists)
        {
            // The direct lookup uses false, so a miss goes on to the definition check instead of
            // stopping here.
            MDTableAdapter Adapter = base.ITemByName(ItemName, false);
            if (Adapter != null) return Adapter;
            EntityTableDefine t = Parent.Define.Tables[ItemName, NeedExists];
            if (t != null)
                return base.ITemByName(t.Name, NeedExists);
            return null;
        }
    }
}
