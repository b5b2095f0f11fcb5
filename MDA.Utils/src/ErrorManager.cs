#region Using Directives

using System;
using Welroren.MDA.Core;

#endregion

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 错误信息管理
    /// </summary>
    public class ErrorManager
    {
        private TDataError errors;
        private IErrorPublisher errorPublisher;

        /// <summary>
        /// 初始化一个<see cref="ErrorManager"/>类的新实例.
        /// </summary>
        public ErrorManager()
        {
            errors = new TDataError();
        }

        /// <summary>
        /// 初始化一个<see cref="ErrorManager"/>类的新实例.
        /// </summary>
        /// <param name="iErrorPublisher">错误信息发布者</param>
        public ErrorManager(IErrorPublisher iErrorPublisher)
            : this()
        {
            errorPublisher = iErrorPublisher;
        }

        /// <summary>
        /// 初始化一个<see cref="ErrorManager"/>类的新实例.
        /// </summary>
        /// <param name="iErrorPublisher">错误信息发布者</param>
        /// <param name="errorCollection">错误信息集</param>
        public ErrorManager(IErrorPublisher iErrorPublisher, TDataError errorCollection)
        {
            errors = errorCollection;
            errorPublisher = iErrorPublisher;
        }

        /// <summary>
        /// 添加错误信息.
        /// </summary>
        /// <param name="errorInfo">错误信息</param>
        public void AddError(ErrorInfo errorInfo)
        {
            Errors.Add(errorInfo);
        }

        /// <summary>
        /// 添加错误信息.
        /// </summary>
        /// <param name="msg">错误信息描述</param>
        public void AddError(string msg)
        {
            AddError(null, 0, msg, ErrorLevel.Exception);
        }

        /// <summary>
        /// 添加错误信息.
        /// </summary>
        /// <param name="format">格式化错误信息描述字符串</param>
        /// <param name="args">格式化参数</param>
        public void AddError(string format, params object[] args)
        {
            AddError(null, 0, string.Format(format, args), ErrorLevel.Exception);
        }

        /// <summary>
        /// 添加错误信息.
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="KeyID">主键id</param>
        /// <param name="msg">错误信息描述</param>
        /// <param name="level">错误等级</param>
        public void AddError(string TableName, int KeyID, string msg, ErrorLevel level)
        {
            Errors.Add(new ErrorInfo(TableName, KeyID, msg, level));
        }

        /// <summary>
        /// 发布错误信息
        /// </summary>
        public void Publish()
        {
            if (errorPublisher != null)
                errorPublisher.Publish(this.Errors);
        }

        /// <summary>
        /// 错误信息集合
        /// </summary>
        /// <value>表错误信息.</value>
        public TDataError Errors
        {
            get
            {
                if (errors == null) errors = new TDataError();
                return errors;
            }
        }

        /// <summary>
        /// 错误信息集合是否为空
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Errors.Count == 0;
            }
        }
    }
}
