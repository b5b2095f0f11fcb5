/*
 * Converts TParam entries into SqlParameter objects and moves values between a TParamList and an
 * ADO.NET command. BindInParams runs before the command executes, and BindOutParams runs after it,
 * copying output values back by parameter name.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// SqlServer数据库访问帮助类
    /// </summary>
    public static class TSqlHelper
    {
        /// <summary>
        /// 根据检索参数生成一个ADo.NET参数
        /// </summary>
        /// <param name="param">检索参数</param>
        /// <returns>返回ADo.NET参数</returns>
        public static SqlParameter ToSqlParam(TParam param)
        {
            // A null or DBNull value carries no type, so the SqlDbType comes from the declared
            // DataType. Otherwise SqlParameter infers the type from the value itself.
            SqlParameter result = null;
            if (param.Value == null ||
                param.Value == DBNull.Value)
            {
                result = new SqlParameter(param.ParamName, TConvert.ToSqlType(param.DataType));
                result.Value = DBNull.Value;
            }
            else
                result = new SqlParameter(param.ParamName, param.Value);

            // Direction is copied in both branches, so output and return-value parameters are also
            // built here.
            result.Direction = param.Direction;
            return result;
        }

        /// <summary>
        /// 绑定所有有效的输入类型参数
        /// </summary>
        /// <param name="sqlCommand">ADo Command</param>
        /// <param name="paramList">参数列表</param>
        public static void BindInParams(IDbCommand sqlCommand, TParamList paramList)
        {
            if (paramList != null)
            {
                foreach (TParam item in paramList)
                {
                    // AutoBind alone decides, so a parameter of any direction is added when
                    // AutoBind is set.
                    if (item.AutoBind)
                        sqlCommand.Parameters.Add(ToSqlParam(item));
                }
            }
        }

        /// <summary>
        /// 绑定所有输出类型参数
        /// </summary>
        /// <param name="sqlCommand">ADo Command</param>
        /// <param name="paramList">参数列表</param>
        public static void BindOutParams(IDbCommand sqlCommand, TParamList paramList)
        {
            if (paramList != null)
            {
                TParam tp;
                foreach (IDataParameter sqlparam in sqlCommand.Parameters)
                {
                    // Every non-Input parameter, including InputOutput and ReturnValue, is matched
                    // by name. A value is copied only when the list has that name and the entry
                    // reports IsOutput.
                    if (sqlparam.Direction != ParameterDirection.Input)
                    {
                        tp = paramList[sqlparam.ParameterName];
                        if (tp != null && tp.IsOutput())
                            tp.Value = sqlparam.Value;
                    }
                }
            }
        }
    }
}
