/*
 * Defines the base for typed expressions that compute a T from a sender and a context C, along
 * with a factory that resolves an expression by class ID. It also defines a base for plugin
 * parameter filter expressions and a single-use class attribute holding a plugin name. Construct
 * looks up the class definition and takes its singleton, accepting it only if it implements
 * IExpr<T, C>, otherwise throwing MDAException.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;
namespace Welroren.MDA.Base
{
    public abstract class BaseExpr<T, C> : IExpr<T, C>
    {
        #region IExpr<T> 成员

        public abstract T GetValue(object sender, C e);
        /// <summary>
        /// Static per closed generic type, so every instance of one BaseExpr&lt;T, C&gt; returns
        /// this same list from RelFields; nothing may add to it.
        /// </summary>
        private static List<string> EmptyRelFields = new List<string>();
        public virtual List<string> RelFields
        {
            get { return EmptyRelFields; }
        }

        #endregion

        public static IExpr<T, C> Construct(int classID)
        {
            ClassDefine define = ClassDefine.GetByID(classID, true);
            object obj = define.GetSingleton(true);
            if (obj is IExpr<T, C>)
            {
                return (IExpr<T, C>)obj;
            }
            else
            {
                throw new MDAException("{0} 没有实现接口，IExpr<{1},{2}>，不能作为一个表达式计算",
                       define, typeof(T).Name, typeof(C).Name);
            }
        }

        #region IExpr 成员

        public Type GetValueType()
        {
            return typeof(T);
        }

        #endregion


        #region IExpr<T,C> 成员


        public virtual bool IsConst
        {
            // Subclasses that override RelFields with a non-empty list become non-constant.
            get { return RelFields == null || RelFields.Count == 0; }
        }

        #endregion
    }

    public abstract class BasePluginParamRefWhere : BaseExpr<string, PluginParamEditorContext>
    {
        /// <summary>
        /// "1=0" is a SQL condition that no row satisfies.
        /// </summary>
        protected static string FalseRefWhere = "1=0";
        protected static string EmptyRefWhere = "";
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class PluginManagerAttribute : Attribute
    {
        private string m_PluginName;
        public PluginManagerAttribute(string PluginName)
        {
            m_PluginName = PluginName;
        }
        public string PluginName
        {
            get { return m_PluginName; }
            set { m_PluginName = value; }
        }
    }
}
