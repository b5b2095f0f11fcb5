/*
 * Turns the text produced by error expressions into entries of a Core.TDataError list or, when no
 * list is given, into a reported failure. The DataTable overload wraps its table in a temporary
 * DataSet and hands off to the DataSet overload. The DataSet and IDataReader overloads evaluate
 * the expression once per row, with the row and the parent record as its context. The
 * single-record overloads evaluate once and throw MDAException when there is no list to collect
 * into. Every AddError returns how many non-empty messages it produced, and MergeError copies one
 * list into another.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Welroren.MDA.Base
{
    public static class DataErrorHelper
    {
        /// <summary>
        /// 增加错误，返回错误个数
        /// </summary>
        /// <param name="Errors"></param>
        /// <param name="sender"></param>
        /// <param name="ErrorExpr"></param>
        /// <param name="ErrorDataSet"></param>
        /// <returns></returns>
        public static int AddError(Core.TDataError Errors, object sender, IExpr<string,IRecContext> ErrorExpr, DataSet ErrorDataSet, IRecContext ParentRec)
        {
            int ret = 0;
            // Nothing to scan: a null or table-less DataSet yields 0 without evaluating the
            // expression.
            if (ErrorDataSet == null || ErrorDataSet.Tables.Count == 0)
                return ret;
            if (ErrorExpr == null)
                return ret;
            // With a target list, each message is added at a level read from its row; without one,
            // messages are gathered and reported together at the end.
            if (Errors != null)
            {
                foreach (DataTable t in ErrorDataSet.Tables)
                {
                    // Tables without an ErrorLevel column are skipped entirely, so their rows are
                    // never evaluated and add nothing to the count.
                    DataColumn c = t.Columns["ErrorLevel"];
                    if (c != null)
                    {
                        foreach (DataRow dr in t.Rows)
                        {
                            // Each row is wrapped together with ParentRec as the context the
                            // expression is evaluated against.
                            IRecContext rec = new DataRowContextWithParent(ParentRec, null, dr);
                            string value = ErrorExpr.GetValue(sender, rec);
                            // A null or empty result means the row carries no error and is not
                            // counted.
                            if (!String.IsNullOrEmpty(value))
                            {
                                // The row's ErrorLevel value is converted to int and cast to
                                // Core.ErrorLevel, so a stored 1 becomes (Core.ErrorLevel)1.
                                Errors.Add(new Core.ErrorInfo(value, (Core.ErrorLevel)(c == null ? 1 : Utils.TConvert.ToInt(dr[c]))));
                                ret++;
                            }
                        }
                    }
                }
            }
            else
            {
                // With no target list, messages are collected so they can be reported as one text.
                List<string> list = new List<string>();
                foreach (DataTable t in ErrorDataSet.Tables)
                {
                    DataColumn c = t.Columns["ErrorLevel"];
                    if (c != null)
                    {
                        foreach (DataRow dr in t.Rows)
                        {
                            IRecContext rec = new DataRowContextWithParent(ParentRec, null, dr);
                            string value = ErrorExpr.GetValue(sender, rec);
                            if (!String.IsNullOrEmpty(value))
                            {
                                list.Add(value);
                                ret++;
                            }
                        }
                    }
                }
                // Only when at least one message was produced are they joined with CRLF and passed
                // to TUtility.TrigFalse; messages A and B give A\r\nB, and zero messages report
                // nothing.
                if (ret > 0)
                    Utils.TUtility.TrigFalse(Utils.TStringHelper.Merge(list, "\r\n"));
            }
            return ret;
        }

        /// <summary>
        /// 增加错误，返回错误个数
        /// </summary>
        /// <param name="Errors"></param>
        /// <param name="sender"></param>
        /// <param name="ErrorExpr"></param>
        /// <param name="ReaultTable"></param>
        /// <param name="ParentRec"></param>
        /// <returns></returns>
        public static int AddError(Core.TDataError Errors, object sender, IExpr<string,IRecContext> ErrorExpr, DataTable ReaultTable, IRecContext ParentRec)
        {
            int ret = 0;
            // An empty table returns 0 before any DataSet is built.
            if (ReaultTable == null || ReaultTable.Rows.Count == 0)
                return ret;
            if (ErrorExpr == null)
                return ret;

            DataSet ds = new DataSet();
            // A DataTable can belong to only one DataSet, so a table that already has one is
            // copied, while a free table is added as is.
            DataTable tbl = ReaultTable.DataSet == null ? ReaultTable : ReaultTable.Copy();
            ds.Tables.Add(tbl);
            try
            {
                // The DataSet overload only reads tables that have an ErrorLevel column, so a
                // result table without one yields 0.
                return AddError(Errors, sender, ErrorExpr, ds, ParentRec);
            }
            finally
            {
                // Removal in finally detaches the table from the temporary DataSet even if
                // evaluation throws, so a caller's free table ends up without a DataSet again.
                ds.Tables.Remove(tbl);
            }
        }

        /// <summary>
        /// 给易服务器端使用
        /// </summary>
        /// <param name="Errors"></param>
        /// <param name="sender"></param>
        /// <param name="ErrorExpr"></param>
        /// <param name="ReaultReader"></param>
        /// <param name="ParentRec"></param>
        /// <returns></returns>
        public static int AddError(Core.TDataError Errors, object sender, IExpr<string,IRecContext> ErrorExpr, IDataReader ReaultReader, IRecContext ParentRec)
        {
            int ret = 0;
            // A null or closed reader yields 0. An open reader is consumed, since every row of
            // every result set is read.
            if (ReaultReader == null || ReaultReader.IsClosed)
                return ret;
            if (ErrorExpr == null)
                return ret;

            if (Errors != null)
            {
                // The do/while walks all result sets, reading the first one before NextResult is
                // called for the first time.
                do
                {
                    while (ReaultReader.Read())
                    {
                        // The context is built around the reader positioned on the current row,
                        // with ParentRec as its parent.
                        IRecContext rec = new TDataReaderWithParent(ParentRec, ReaultReader);
                        string value = ErrorExpr.GetValue(sender, rec);
                        if (!String.IsNullOrEmpty(value))
                        {
                            // Reader rows have no level lookup here, so every message is recorded
                            // at ErrorLevel.Error.
                            Errors.Add(new Core.ErrorInfo(value, Core.ErrorLevel.Error));
                            ret++;
                        }
                    }
                } while (ReaultReader.NextResult());
            }
            else
            {
                List<string> list = new List<string>();
                do
                {
                    while (ReaultReader.Read())
                    {
                        IRecContext rec = new TDataReaderWithParent(ParentRec, ReaultReader);
                        string value = ErrorExpr.GetValue(sender, rec);
                        if (!String.IsNullOrEmpty(value))
                        {
                            list.Add(value);
                            ret++;
                        }
                    }
                } while (ReaultReader.NextResult());
                if (ret > 0)
                    Utils.TUtility.TrigFalse(Utils.TStringHelper.Merge(list, "\r\n"));
            }
            return ret;
        }

        /// <summary>
        /// 增加错误,返回错误个数
        /// </summary>
        /// <param name="Errors"></param>
        /// <param name="sender"></param>
        /// <param name="Expr"></param>
        /// <param name="e"></param>
        /// <param name="IsWaring"></param>
        /// <returns></returns>
        public static int AddError(Core.TDataError Errors, object sender, IExpr<string,IRecContext> Expr, IRecContext e,  bool IsWaring)
        {
            // A null expression produces nothing and returns 0.
            if (Expr != null)
            {
                String t = Expr.GetValue(sender, e);
                if (!String.IsNullOrEmpty(t))
                {
                    // Without a list to collect into, the message is raised as an MDAException
                    // instead of being counted.
                    if (Errors == null)
                        throw new MDAException(t);
                    // IsWaring selects Warning level; otherwise the one-argument Add is used and
                    // TDataError picks the level.
                    if (IsWaring)
                    {
                        Errors.Add(t, Core.ErrorLevel.Warning);
                    }
                    else
                    {
                        Errors.Add(t);
                    }
                    return 1;
                }
                else
                    return 0;
            }
            else
                return 0;
        }
       
        /// <summary>
        /// 增加错误
        /// </summary>
        /// <param name="Errors"></param>
        /// <param name="sender"></param>
        /// <param name="Expr"></param>
        /// <param name="e"></param>
        /// <param name="Level"></param>
        /// <returns></returns>
        public static int AddError(Core.TDataError Errors, object sender, IExpr<string,IRecContext> Expr, IRecContext e, Core.ErrorLevel Level)
        {
            // Same flow as the IsWaring overload, but with an explicit level.
            if (Expr != null)
            {
                String t = Expr.GetValue(sender, e);
                if (!String.IsNullOrEmpty(t))
                {
                    if (Errors == null)
                        throw new MDAException(t);
                    Errors.Add(t, Level);
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same logic for expressions evaluated against a FunctionContext.
        /// </summary>
        public static int AddError(Core.TDataError Errors, object sender, IExpr<string,FunctionContext> Expr, FunctionContext e, Core.ErrorLevel Level)
        {
            if (Expr != null)
            {
                String t = Expr.GetValue(sender, e);
                if (!String.IsNullOrEmpty(t))
                {
                    if (Errors == null)
                        throw new MDAException(t);
                    Errors.Add(t, Level);
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same logic for expressions evaluated against an EntityUpdateContext.
        /// </summary>
        public static int AddError(Core.TDataError Errors, object sender, IExpr<string,EntityUpdateContext> Expr, EntityUpdateContext e, Core.ErrorLevel Level)
        {
            if (Expr != null)
            {
                String t = Expr.GetValue(sender, e);
                if (!String.IsNullOrEmpty(t))
                {
                    if (Errors == null)
                        throw new MDAException(t);
                    Errors.Add(t, Level);
                    return 1;
                }
                return 0;
            }
            else
                return 0;
        }

        /// <summary>
        /// 合并错误
        /// </summary>
        /// <param name="ToErrors"></param>
        /// <param name="NewErrors"></param>
        public static void MergeError(Core.TDataError ToErrors, Core.TDataError NewErrors)
        {
            // NewErrors must not be null because its Count is read first. An empty list does
            // nothing.
            if (NewErrors.Count > 0)
            {
                if (ToErrors != null)
                {
                    foreach (Core.ErrorInfo ei in NewErrors)
                    {
                        ToErrors.Add(ei);
                    }
                    if (NewErrors.Count > 0)
                        return;
                }
                else
                {
                    // With no destination, the whole list's text is passed to TUtility.TrigFalse.
                    Utils.TUtility.TrigFalse(NewErrors.ToString());
                }
            }
        }
    }
}
