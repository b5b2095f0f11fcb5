/*
 * Named expressions, each tagged by SAF_Expr with the name it is looked up by, that return one
 * value from GetValue(sender, e). The values are session dates and times, fixed values (DBNull,
 * null, min and max date), the current user, role, section and developer taken from
 * AppEnv.Current, and newly allocated IDs. Most classes ignore both arguments; the ID allocators
 * check whether e is an MDField and, if so, draw the ID from that field's table. BaseTemplate
 * turns GetValue into text written through DoTranslate, and DetailCountSQLSelectExpr uses it to
 * emit a SQL subquery that counts referencing rows.
 */
using System;
using System.Linq;
using System.Data;
using Welroren.MDA.Utils;
using System.IO;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 今天
    /// </summary>
    [SAF_Expr("Today")]
    public class TodayExpr : BaseExpr<DateTime, object>
    {
        public override DateTime GetValue(object sender, object e)
        {
            // Reads the date from the session's server value, not the local clock, so every client
            // gets the same day.
            return AppEnv.Current.Session.ServerToday;
        }
    }

    /// <summary>
    /// 当前
    /// </summary>
    [SAF_Expr("Now")]
    public class NowExpr : BaseExpr<DateTime, object>
    {
        public override DateTime GetValue(object sender, object e)
        {
            // Like Today, this takes the time from the session's server value rather than the
            // local clock.
            return AppEnv.Current.Session.ServerTime;
        }
    }

    /// <summary>
    /// 最大日期
    /// </summary>
    [SAF_Expr("MaxDate")]
    public class MaxDateExpr : BaseExpr<DateTime, object>
    {
        public override DateTime GetValue(object sender, object e)
        {
            return DateTimeHelper.MaxDate;
        }
    }

    /// <summary>
    /// DBNull.Value
    /// </summary>
    [SAF_Expr("DBNullValue")]
    public class DBNullExpr : BaseExpr<object, object>
    {
        public override object GetValue(object sender, object e)
        {
            return DBNull.Value;
        }
    }

    /// <summary>
    /// 最小日期
    /// </summary>
    [SAF_Expr("MinDate")]
    public class MinDateExpr : BaseExpr<DateTime, object>
    {
        public override DateTime GetValue(object sender, object e)
        {
            return DateTimeHelper.MinDate;
        }
    }

    /// <summary>
    /// null引用
    /// </summary>
    [SAF_Expr("null")]
    public class NullExpr : BaseExpr<object, object>
    {
        public override object GetValue(object sender, object e)
        {
            return null;
        }
    }

    /// <summary>
    /// 当前年月期间号
    /// </summary>
    [SAF_Expr("CurPeriodID")]
    public class CurPeriodID : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            // Matches periods where Start_Date <= today <= End_Date, with both bounds inclusive,
            // so a period ending today still matches.
            TWhereInfo condition = new TWhereInfo();
            condition.AddField("Start_Date", TWhereOperator.LessOrEqual, AppEnv.Current.Session.ServerToday);
            condition.AddField("End_Date", TWhereOperator.MoreOrEqual, AppEnv.Current.Session.ServerToday);

            // Only the Period_ID column is requested from BsPeriod, filtered by the condition
            // above.
            DataTable table = DataService.GetTable("BsPeriod", "Period_ID", condition);
            // If several periods overlap today, the first returned row wins; a null table or no
            // matching row gives -1, e.g. a date that falls between defined periods.
            if (table != null && table.Rows != null && table.Rows.Count > 0)
                return TConvert.ToInt(table.Rows[0]["Period_ID"]);
            else
                return -1;
        }
    }

    /// <summary>
    /// 当前Developer_ID
    /// </summary>
    [SAF_Expr("CurrentDeveloper_ID")]
    public class CurrentDeveloperIDExpr : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            return AppEnv.Current.Session.Developer_ID;
        }
    }

    /// <summary>
    /// 当前DeveloperNo
    /// </summary>
    [SAF_Expr("CurrentDeveloperNo")]
    public class CurrentDeveloperNoExpr : BaseExpr<string, object>
    {
        public override string GetValue(object sender, object e)
        {
            return AppEnv.Current.Session.DeveloperNo;
        }
    }

    /// <summary>
    /// 当前DevName
    /// </summary>
    [SAF_Expr("CurrentDeveloperName")]
    public class CurrentDeveloperNameExpr : BaseExpr<string, object>
    {
        public override string GetValue(object sender, object e)
        {
            return AppEnv.Current.Session.DeveloperName;
        }
    }

    /// <summary>
    /// 当前UserID
    /// </summary>
    [SAF_Expr("CurrentUserID")]
    public class CurrentUserIDExpr : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            return AppEnv.Current.UserID;
        }
    }

    /// <summary>
    /// 当前SectionID
    /// </summary>
    [SAF_Expr("CurrentSectionID")]
    public class CurrentSectionIDExpr : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            return AppEnv.Current.Section.ID;
        }
    }

    /// <summary>
    /// 当前RoleID
    /// </summary>
    [SAF_Expr("CurrentRoleID")]
    public class CurrentRoleIDExpr : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            return AppEnv.Current.RoleID;
        }
    }

    /// <summary>
    /// 当前UserNo
    /// </summary>
    [SAF_Expr("CurrentUserNo")]
    public class CurrentUserNoExpr : BaseExpr<string, object>
    {
        public override string GetValue(object sender, object e)
        {
            return AppEnv.Current.UserNo;
        }
    }

    /// <summary>
    /// 获取下一个内部主键ID
    /// </summary>
    [SAF_Expr("NextID")]
    public class NextIDExpr : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            // A field context lets its own table hand out the ID; without one, IDServer allocates
            // with a fixed first argument of 10 and the current section's ID.
            if (e is MDField)
            {
                return (e as MDField).Table.GetNextID();
            }
            else
            {
                return IDServer.GetNextID(10, AppEnv.Current.Section.ID);
            }
        }
    }

    /// <summary>
    /// 获取当前自动编码ID <br/>
    /// （注意：会根据ID的AutoCode进行自动自动设定，并根据机构的不同设定区间）
    /// </summary>
    [SAF_Expr("NextIDAuto")]
    public class NextIDAutoExpr : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            // This differs from NextID only in the arguments: it uses the table definition's DB_ID
            // (or 10 with no field) and -1 instead of the section ID.
            if (e is MDField)
            {
                return IDServer.GetNextID((e as MDField).Table.TDefine.DB_ID, -1);
            }
            else
            {
                return IDServer.GetNextID(10, -1);
            }
        }
    }

    /// <summary>
    /// 获取当前自动编码ID <br/>
    /// （注意：无机构限制）
    /// </summary>
    [SAF_Expr("NextIDNoSection")]
    public class NextIDNoSectionExpr : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            // This is the same shape as NextIDAuto but passes 0 as the second argument in both
            // branches.
            if (e is MDField)
            {
                return IDServer.GetNextID((e as MDField).Table.TDefine.DB_ID, 0);
            }
            else
            {
                return IDServer.GetNextID(10, 0);
            }
        }
    }

    /// <summary>
    /// 获取当前模块ID
    /// </summary>
    [SAF_Expr("NextModelID")]
    public class NextModelIDExpr : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            // The current App_ID is passed as the second argument, and the fixed first argument is
            // 1.
            return IDServer.GetNextID(1, AppEnv.Current.App_ID);
        }
    }

    /// <summary>
    /// 获取当前数据表最大内部主键自增长ID<br/>
    /// </summary>
    [SAF_Expr("NextAutoRecID")]
    public class NextAutoRec_ID : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            // This calls a static MDTable method, so the sender and e arguments have no effect on
            // the result.
            return MDTable.NextAutoRec_ID();
        }
    }

    /// <summary>
    /// 获取临时ID(用于Session.Transitive)
    /// </summary>
    [SAF_Expr("NextTempID")]
    public class NextTempIDExpr : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            // Unlike NextTransitoryID, this reads the Next property of IDServer.TempID instead of
            // calling a method.
            return IDServer.TempID.Next;
        }
    }

    /// <summary>
    /// 获取临时ID(用于Transitory)
    /// </summary>
    [SAF_Expr("NextTransitoryID")]
    public class NextTransitoryIDExpr : BaseExpr<int, object>
    {
        public override int GetValue(object sender, object e)
        {
            return IDServer.GetTransitoryID();
        }
    }

    /// <summary>
    /// 获取当前Windows操作系统用户名
    /// </summary>
    [SAF_Expr("CurrentWindowsUser")]
    public class CurrentWindowsUser : BaseExpr<string, object>
    {
        public override string GetValue(object sender, object e)
        {
            // Returns the operating system account running the process, not the application login
            // held by AppEnv.
            return Environment.UserName;
        }
    }

    /// <summary>
    /// 获取当前用户名
    /// </summary>
    [SAF_Expr("CurrentUserName")]
    public class CurrentUserNameExpr : BaseExpr<string, object>
    {
        public override string GetValue(object sender, object e)
        {
            return AppEnv.Current.UserName;
        }
    }

    [SAF_Expr("Guid")]
    public class GuidExpr : BaseExpr<Guid, object>
    {
        public override Guid GetValue(object sender, object e)
        {
            // A new GUID is produced on every evaluation, so the expression never returns a stored
            // value.
            return Guid.NewGuid();
        }
    }

    #region Template Expr
    /// <summary>
    /// 模版表达式
    /// </summary>
    /// <typeparam name="C">表达式的上下文类型</typeparam>
    public abstract class BaseTemplate<C> : BaseExpr<string, C>
    {
        /// <summary>
        /// Subclasses write their output to Response; GetValue supplies the writer and returns
        /// whatever was written.
        /// </summary>
        protected abstract void DoTranslate(object sender, C e, TextWriter Response);
        public override string GetValue(object sender, C e)
        {
            // A new StringWriter on each call keeps the output of one evaluation from mixing with
            // another's.
            TextWriter SW = new StringWriter();
            DoTranslate(sender, e, SW);
            return SW.ToString();
        }

        public override string ToString()
        {
            // The closed type is named here, e.g. "BaseTemplate<Welroren.MDA.Base.FieldDefine>"
            // for the DetailCount template.
            return string.Format("BaseTemplate<{0}>", typeof(C));
        }
    }

    /// <summary>
    /// 根据SQL模版拼写SQL的表达式
    /// </summary>
    [SAF_SQL("DetailCount")]
    public class DetailCountSQLSelectExpr : BaseTemplate<FieldDefine>
    {
        protected override void DoTranslate(object sender, FieldDefine e, TextWriter Response)
        {
            string Result;
            // With no referenced table or field, nothing can be counted, so an empty string is
            // written.
            if (e.RefTable == null || e.RefField == null)
                Result = "";
            else
            {
                string ext;
                if (!string.IsNullOrEmpty(e.RefWhere))
                {
                    // The alias passed is the same r_<Field_No> used in the subquery below, so the
                    // extra condition refers to the right table instance; it is then joined on
                    // with " and ".
                    ext = e.RefTable.GetJoinOnWhere(string.Format("r_{0}", e.Field_No), e.Table, e.RefWhere);
                    ext = " and " + ext;
                }
                else
                    ext = string.Empty;
                // For example, Field_No "Lines", SourceName "OrderLine", FromField_Name
                // "Order_ID", ID field "ID" and no RefWhere give "(select count(*) from OrderLine
                // r_Lines where r_Lines.Order_ID = <ID> )"; the owner's ID field name stays in
                // angle brackets.
                Result = string.Format("(select count(*) from {0} r_{1} where r_{1}.{2} = <{3}> {4})", e.RefTable.SourceName, e.Field_No, e.RefField.FromField_Name, e.Table.IDField.Field_Name, ext);
            }
            Response.Write(Result);
        }
    }
    #endregion
}
