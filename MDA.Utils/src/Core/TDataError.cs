/*
 * Collects the errors found while checking data, each with a severity level, and decides from
 * those levels whether an operation may go on. ErrorInfo sorts its level into three bands: hints
 * that only inform, confirm levels that need the user's consent, and fatal levels. TDataError is
 * the list of such entries. Its SetIgnore flag records that consent, and CheckIgnore combines the
 * flag with the bands to give a go or stop answer. IErrorPublisher is where a list is shown to the
 * user, who then says whether to continue.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Welroren.MDA.Core
{
    /// <summary>
    /// 错误等级. Hint levels only inform, confirm levels need the user's consent (SetIgnore),
    /// the others are fatal.
    /// </summary>
    public enum ErrorLevel
    {
        /// <summary>
        /// Unknown is in neither the hint nor the confirm band, so IsFatal counts it as fatal.
        /// </summary>
        Unknown = 0,
        Info = 1,
        Hint = 2,
        JustHint = 3,
        Fit = 4,
        Warning = 5,
        /// <summary>
        /// Warring has the same value as Warning, so both names give the same level and the same
        /// IsConfirm result.
        /// </summary>
        Warring = Warning,
        Confirm = 6,
        NeedConfirm = 7,
        DataInvalid = 8,
        NeedToFix = 9,
        Error = 10,
        Exception = 11,
        Fatal = 12
    }

    /// <summary>
    /// 操作步骤: the stage at which TDataError.CheckIgnore is asked.
    /// </summary>
    public enum OperationStep
    {
        PreUpdating = 0,
        Updated = 1
    }

    /// <summary>
    /// 错误信息
    /// </summary>
    [Serializable]
    public class ErrorInfo
    {
        public ErrorInfo(string tableName, int id, string content, ErrorLevel level)
        {
            TableName = tableName;
            ID = id;
            Content = content;
            Level = level;
        }

        /// <summary>
        /// Messages with no table get a null TableName and an ID of 0.
        /// </summary>
        public ErrorInfo(string content, ErrorLevel level)
            : this(null, 0, content, level)
        {
        }

        public string TableName { get; set; }
        public int ID { get; set; }
        public string Content { get; set; }
        public ErrorLevel Level { get; set; }

        public bool IsHint
        {
            get { return Level >= ErrorLevel.Info && Level <= ErrorLevel.Fit; }
        }

        public bool IsConfirm
        {
            get { return Level >= ErrorLevel.Warning && Level <= ErrorLevel.DataInvalid; }
        }

        public bool IsFatal
        {
            // Fatal covers everything outside levels 1 to 8, that is Unknown and NeedToFix through
            // Fatal.
            get { return !IsHint && !IsConfirm; }
        }

        public override string ToString()
        {
            return Content;
        }
    }

    /// <summary>
    /// 错误信息集
    /// </summary>
    [Serializable]
    public class TDataError : List<ErrorInfo>
    {
        /// <summary>
        /// Set only by SetIgnore and cleared only by Clear, so errors added after SetIgnore are
        /// treated as already confirmed.
        /// </summary>
        private bool FIgnored;

        public void Add(string msg)
        {
            // A plain message defaults to Error, which IsFatal counts as fatal, so it alone makes
            // CheckIgnore return false.
            Add(new ErrorInfo(msg, ErrorLevel.Error));
        }

        public void Add(string msg, ErrorLevel level)
        {
            Add(new ErrorInfo(msg, level));
        }

        public void Add(TDataError errors)
        {
            AddRange(errors);
        }

        /// <summary>
        /// 致命错误数
        /// </summary>
        public int FatalCount
        {
            get { return FindAll(e => e.IsFatal).Count; }
        }

        /// <summary>
        /// 用户已确认(忽略)需确认的错误
        /// </summary>
        public void SetIgnore()
        {
            FIgnored = true;
        }

        /// <summary>
        /// The new modifier hides List.Clear, so a call made through a List&lt;ErrorInfo&gt;
        /// reference clears the entries but leaves FIgnored as it was.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            FIgnored = false;
        }

        /// <summary>
        /// 是否可以继续: no fatal error, and every error that needs a confirmation was ignored by the user.
        /// </summary>
        public bool CheckIgnore(int step)
        {
            // Example: with one Warning entry, this returns false until SetIgnore is called and
            // true after it. With only Hint entries it returns true. Adding any Error entry makes
            // it false whatever the flag says.
            if (FatalCount > 0)
                return false;
            return FIgnored || !Exists(e => e.IsConfirm);
        }

        public bool CheckIgnore(OperationStep step)
        {
            return CheckIgnore((int)step);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Every message goes on its own line, the last one included.
            foreach (ErrorInfo info in this)
                sb.AppendLine(info.Content);
            return sb.ToString();
        }
    }

    /// <summary>
    /// 错误信息发布者
    /// </summary>
    public interface IErrorPublisher
    {
        /// <returns>true 继续，反正停止</returns>
        bool Publish(TDataError errors);
    }
}
