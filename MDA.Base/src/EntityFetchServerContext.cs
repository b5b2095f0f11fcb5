/*
 * Builds the fetch parameters used on the server side for a table adapter. The first two
 * constructors mirror the client ones: they pass the adapter's properties to the base as
 * input-output parameters and set fill type, paging, sort, filter and field list. The third builds
 * from received parameter context data instead. It only sets the owner and resets the cancel and
 * done flags.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Welroren.MDA.Utils;


namespace Welroren.MDA.Base
{
    /// <summary>
    /// 实体中TTLable类的获取数据方法需要的参数，支持服务器端数据获取时使用
    /// </summary>
    public class EntityFetchServerContext : EntityFetchContext
    {

        /// <summary>
        /// 供服务端使用
        /// </summary>
        /// <param name="owner">所属的表适配器</param>
        /// <param name="recInfo">记录分页信息</param>
        /// <param name="SortInfo">排序信息</param>
        /// <param name="qryInfo">查询条件</param>
        /// <param name="SelectFields">选择的字段</param>
        public EntityFetchServerContext(MDTableAdapter owner, TRecordPageInfo recInfo, TOrderByInfo SortInfo, TWhereInfo qryInfo, String SelectFields)
            : base(owner, owner.GetProps(), ParamDirection.InputOutput)
        {
            this.FillType = MDTableFetchDataType.All;
            this.RecordInfo = recInfo;
            this.SortInfo = SortInfo;
            this.WhereInfo = qryInfo;
            this.SelectFields = SelectFields;
        }

        public EntityFetchServerContext(MDTableAdapter owner, string SelectFields, TWhereInfo qryInfo)
            : base(owner, owner.GetProps(), ParamDirection.InputOutput)
        {
            this.FillType = MDTableFetchDataType.All;
            // Without explicit paging and sort, the fetch starts at the first page with an empty
            // ordering.
            this.RecordInfo = new TRecordPageInfo(TPageKind.First);
            this.SortInfo = new TOrderByInfo();
            this.WhereInfo = qryInfo;
            this.SelectFields = SelectFields;
        }


        /// <summary>
        /// 根据参数上下文数据初始化，供服务器端使用
        /// </summary>
        public EntityFetchServerContext(MDTableAdapter sender, ParamContextData e)
            : base(sender, e, ParamDirection.InputOutput)
        {
            //初始化参数默认设置
            this.Owner = sender;
            // The status flags are reset here so the context starts neither cancelled nor done.
            // This constructor does not assign paging, sort, filter or fields.
            this.Cancel = false;
            this.IsDone = false;
        }
    }


}
