/*
 * Runs one SQL statement, produced by an expression from a context, against the entity's
 * connection and turns its result into pass or fail, recording an error on failure. GetValue
 * evaluates the SQL and dispatches on SQLOpenType to one method per result shape. Most of these
 * methods execute through DBHelper, publish the raw result to the context as "SQLResult", and call
 * DataErrorHelper.AddError, whose return of 0 counts as a pass. Scalar, Scalars and NonQuery
 * results are first reduced to a boolean, and they reach AddError only when that boolean is false.
 */
using System;

using Welroren.MDA.Base;
using Welroren.MDA.Core;

namespace Welroren.MDA.PlugIn
{
    /// <summary>根据SQL字符表达式执行选择及判断</summary>
    internal class SQLChecker2<T> : IDisposable
    {
        /// <summary>实体</summary>
        public MDEntityServer Entity { get; set; }

        /// <summary>查询SQL</summary>
        public IExpr<string, T> SQL { get; set; }

        /// <summary>不符合时的提示</summary>
        public IExpr<string, IRecContext> ErrorMsg { get; set; }

        /// <summary>查询方式的类型</summary>
        public DBOpenType SQLOpenType { get; set; }

        /// <summary>检查结果的错误级别</summary>
        public ErrorLevel ErrorLevel { get; set; }

        public SQLChecker2(MDEntityServer Entity, IExpr<string, T> SQL, IExpr<string, IRecContext> ErrorMsg, DBOpenType SQLOpenType, ErrorLevel ErrorLevel)
        {
            this.SQL = SQL;
            this.ErrorMsg = ErrorMsg;
            this.Entity = Entity;
            this.SQLOpenType = SQLOpenType;
            this.ErrorLevel = ErrorLevel;
        }

        //对实体进行检查
        public bool GetValue(object sender, T context, IRecContext rec, TDataError Errors)
        {
            string sql = SQL == null ? null : SQL.GetValue(sender, context);
            // A missing SQL expression, or one that yields null or an empty string, counts as a
            // pass and never touches the database.
            if (string.IsNullOrEmpty(sql)) return true;

            switch (this.SQLOpenType)
            {
                case DBOpenType.Table:
                    return DoOpenTable(sender, context, rec, Errors, sql);
                case DBOpenType.IDataReader:
                    return DoOpenReader(sender, context, rec, Errors, sql);
                case DBOpenType.NonQuery:
                    return DoOpenNonQuery(sender, context, rec, Errors, sql);
                case DBOpenType.Scalars:
                    return DoOpenScalars(sender, context, rec, Errors, sql);
                case DBOpenType.Scalar:
                    return DoOpenScalar(sender, context, rec, Errors, sql);
                case DBOpenType.DataSet:
                // DataSet and any value not listed above both take the DataSet path.
                default:
                    return DoOpenDataset(sender, context, rec, Errors, sql);
            }
        }

        //检_DataSet
        private bool DoOpenDataset(object sender, T context, IRecContext rec, Welroren.MDA.Core.TDataError Errors, string sql)
        {
            System.Data.DataSet ds = DBHelper.ExecuteDataSet(Entity.Connection, sql, rec);

            // The result is published before AddError runs, so the context already holds SQLResult
            // when the error helper sees it.
            AddContext(context, ds);

            // context as IRecContext is null whenever T does not implement IRecContext.
            return DataErrorHelper.AddError(Errors, sender, ErrorMsg, ds, context as IRecContext) == 0;
        }

        //检_Table
        private bool DoOpenTable(object sender, T context, IRecContext rec, Welroren.MDA.Core.TDataError Errors, string sql)
        {
            System.Data.DataTable tb = DBHelper.ExecuteTable(Entity.Connection, sql, rec);

            AddContext(context, tb);
            return DataErrorHelper.AddError(Errors, sender, ErrorMsg, tb, context as IRecContext) == 0;
        }

        //检_DataReader
        private bool DoOpenReader(object sender, T context, IRecContext rec, Welroren.MDA.Core.TDataError Errors, string sql)
        {
            // The reader is not published to the context; the using block closes it once AddError
            // returns.
            using (System.Data.IDataReader reader = DBHelper.ExecuteReader(Entity.Connection, sql, rec))
            {
                return DataErrorHelper.AddError(Errors, sender, ErrorMsg, reader, context as IRecContext) == 0;
            }
        }

        //检_Scalar
        private bool DoOpenScalar(object sender, T context, IRecContext rec, Welroren.MDA.Core.TDataError Errors, string sql)
        {
            bool Result;
            object v = DBHelper.ExecuteScalar(Entity.Connection, sql, rec);
            // A null scalar counts as false, and any other value goes through TConvert.ToBoolean.
            // When the value is false, the outcome comes from AddError: the method still returns
            // true if AddError reports 0.
            if (v != null) Result = Welroren.MDA.Utils.TConvert.ToBoolean(v);
            else Result = false;
            AddContext(context, v);
            if (!Result)
                return DataErrorHelper.AddError(Errors, sender, ErrorMsg, context as IRecContext, ErrorLevel) == 0;
            else return Result;
        }

        //检_Scalars
        private bool DoOpenScalars(object sender, T context, IRecContext rec, Welroren.MDA.Core.TDataError Errors, string sql)
        {
            bool Result;
            object[] v = DBHelper.ExecuteScalars(Entity.Connection, sql, rec);
            // Only the first value decides the result, while the whole array is published as
            // SQLResult. A null or empty array fails and publishes 0 instead.
            if ((v != null) && (v.Length > 0))
            {
                Result = Welroren.MDA.Utils.TConvert.ToBoolean(v[0]);
                AddContext(context, v);
            }
            else
            {
                Result = false;
                AddContext(context, 0);
            }
            if (!Result)
                return DataErrorHelper.AddError(Errors, sender, ErrorMsg, context as IRecContext, ErrorLevel) == 0;
            else return Result;
        }
        //检_NonQuery
        private bool DoOpenNonQuery(object sender, T context, IRecContext rec, Welroren.MDA.Core.TDataError Errors, string sql)
        {
            bool Result;
            int cnt = DBHelper.ExecuteNonQuery(Entity.Connection, sql, rec);
            // Any affected-row count other than zero fails: 0 rows passes, while 3 rows goes to
            // AddError. The count itself is published as SQLResult.
            if (cnt != 0) Result = false;
            else Result = true;

            AddContext(context, cnt);
            if (!Result)
                return DataErrorHelper.AddError(Errors, sender, ErrorMsg, context as IRecContext, ErrorLevel) == 0;
            else return Result;
        }

        private static void AddContext(T context, object value)
        {
            // A context that is not a ParamContext simply drops the value.
            if (context is Welroren.MDA.Base.ParamContext)
            {
                (context as Welroren.MDA.Base.ParamContext).Add("SQLResult", ParamDirection.Fetch, value);
            }
        }

        #region IDisposable 成员

        public void Dispose()
        {

        }

        #endregion
    }
}
