/*
 * Builds the parameter set a client passes when fetching table data. Each constructor hands the
 * table and its properties to the base as input-output parameters. The first two then set the fill
 * type, paging, sorting, filter and selected fields a fetch reads. The third only sets the owner
 * and resets the cancel and done flags.
 */
using System;
using System.Linq;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 实体获取数据方法需要的参数，供客户端数据获取时使用
    /// </summary>
    public class EntityFetchClientContext : EntityFetchContext
    {
        /// <summary>
        /// 供客户端使用
        /// </summary>
        /// <param name="owner">所属的表</param>
        /// <param name="recInfo">记录分页信息</param>
        /// <param name="SortInfo">排序信息</param>
        /// <param name="qryInfo">查询条件</param>
        /// <param name="SelectFields">选择的字段</param>
        public EntityFetchClientContext(MDTable owner, TRecordPageInfo recInfo, TOrderByInfo SortInfo, TWhereInfo qryInfo, String SelectFields)
            : base(owner, owner.GetProps(), ParamDirection.InputOutput)
        {
            // Every fetch built by these constructors requests the full data kind rather than a
            // partial fill.
            this.FillType = MDTableFetchDataType.All;
            this.RecordInfo = recInfo;
            this.SortInfo = SortInfo;
            this.WhereInfo = qryInfo;
            this.SelectFields = SelectFields;
        }

        public EntityFetchClientContext(MDTable owner, string SelectFields, TWhereInfo qryInfo)
            : base(owner, owner.GetProps(), ParamDirection.InputOutput)
        {
            this.FillType = MDTableFetchDataType.All;
            this.SelectFields = SelectFields;
            // This overload starts at the first page with an empty sort order, so callers supply
            // only the filter and the field list.
            this.RecordInfo = new TRecordPageInfo(TPageKind.First);
            this.SortInfo = new TOrderByInfo();
            this.WhereInfo = qryInfo;
        }

        public EntityFetchClientContext(MDTable sender)
            : base(sender, sender.GetProps(), ParamDirection.InputOutput)
        {
            //初始化参数默认设置
            this.Owner = sender;
            this.Cancel = false;
            this.IsDone = false;
        }
    }
}
