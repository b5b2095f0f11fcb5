/*
 * Filters on the ID of a table named by an earlier parameter of the same plugin type. GetTableName
 * scans the plugin's parameters, up to and including the current one, for the first one typed
 * TableName or EntityTableName, then reads that parameter's value from the context. GetValue
 * resolves the resulting name through TableDefine.GetByName. If any step comes up empty,
 * FalseRefWhere is returned.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 生成参数的查询条件，条件为 根据前一个参数的名字形参加查询条件。
    /// 如前一个参数值为 TableName = xxx 则用此插件生成条件为 Table_Name = 前一参数的值
    /// 如前一个参数值为 EntityTableName = xxx 则用此插件生成条件为 Table_Name = 实体某一矩阵（在前面的参数指定）取得的表名
    /// </summary>
    public class FieldName_PreviousTable_RefWhere : BasePluginParamRefWhere
    {
        public override string GetValue(object sender, PluginParamEditorContext e)
        {
            // 取得该参数的表名值
            string tableName = GetTableName(e);
            TableDefine table = string.IsNullOrEmpty(tableName) ? null : TableDefine.GetByName(tableName, false);
            if (table == null) return FalseRefWhere;

            return string.Format("<Table_ID> ={0}", table.Table_ID);
        }

        private static string GetTableName(PluginParamEditorContext e)
        {
            bool isTable = true;
            PluginTypeParamDefine ptpd = null;

            //取得当前参数之前的参数
            foreach (PluginTypeParamDefine p in e.PluginType.Params)
            {
                // Parameters numbered after the current one are skipped; the current one itself is
                // included, and the first match in list order wins.
                if (p.Param_No > e.ParamDefine.Param_No) continue;

                //如果属于TableName的名字时设置值为
                if (p.Type.Name.Equals("TableName", StringComparison.OrdinalIgnoreCase))
                {
                    isTable = true;
                    ptpd = p;
                    break;
                }
                else if (p.Type.Name.Equals("EntityTableName", StringComparison.OrdinalIgnoreCase))
                {
                    isTable = false;
                    ptpd = p;
                    break;
                }
            }

            //如果为空切参数值为空返回空字符串
            if (ptpd == null) return string.Empty;

            //如果上一个参数不为空切上一个参数的参数值不为空时得到参数的值
            PluginParamEditorContext tec = e.GetParam(ptpd.Name);
            if (tec == null) return string.Empty;
            if (string.IsNullOrEmpty(tec.ParamValue)) return string.Empty;

            //如果IsTable为false得到实体定义通过表名得到表名，如果不是直接定义表名
            string stemp;
            // For an EntityTableName parameter, the value is looked up as a table of the context entity
            // when there is one, and used directly as the table name otherwise; a TableName
            // value is always used as is.
            if (!isTable)
            {
                EntityDefine ed = e.GetEntity();
                stemp = (ed != null) ? ed.Tables[tec.ParamValue, false].Table.Table_Name : tec.ParamValue;
            }
            else
                stemp = tec.ParamValue;

            return stemp;
        }
    }
}
