using System;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using System.ComponentModel;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 基础数据类
    /// 从数据表中加载时，一般使用它的Load方法
    /// 数据保存时可以使用DataService的下列对象<para />
    /// 如果为单个对象存储时，一般使用 DataService.PostEntity <para/>
    /// 如果为多个对象存储时，一般使用 DataService.SaveEntity <para />
    /// 如果包含主从关系，一般使用 DataService.PostMaster <para />
    /// </summary>
    [Serializable]
    public abstract class BaseModalObject<T> : ISupportIDAndName<T>, ILoadByRecord, ISupportID<T>, ISupportName, IValidator, ISupportIDNameTimestamp<T>
    {
        /// <summary>
        /// 默认ID-对象的ID自动）
        /// </summary>
        protected const int NoAssignedID = -1;

        /// <summary>
        /// 对象ID
        /// </summary>
        protected T m_ID;

        public abstract void Load(IRecContext reader);
        /// <summary>
        /// <para>对象的ID，可以为整数，也可以为字符串，或Guid</para>
        /// </summary>
        [Browsable(true)]
        public T ID { get { return m_ID; } }

        /// <summary>
        /// <para>对象的编号，如果有此属性，会用利用它为ID名称赋值</para>
        /// <para>一般由用户指定的名称</para>
        /// </summary>
        public virtual string No { get { return null; } set { } }
        /// <summary>
        /// <para>对象的名称 .</para>
        /// <para>一般由用户指定的名称</para>
        /// </summary>
        public virtual string Name { get { return null; } set { } }
        /// <summary>
        /// <para>对象的时间戳</para>
        /// </summary>
        public virtual long Timestamp { get { return 0; } set { } }

        /// <summary>
        /// 对象自动加载数据后，触发此方法
        /// </summary>
        public virtual void AfterLoad() { }

        /// <summary>
        /// 显示名称字段+ ID
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("{0}(ID={1})", Name, ID);
        }

        /// <summary>
        /// 验证对象的可靠性及数据逻辑关系
        /// </summary>
        /// <param name="sender">发送此信息的源</param>
        /// <param name="manager">验证的错误记录信息</param>
        public virtual void Validate(object sender, ErrorManager manager) { }

        #region ISupportIDNameTimestamp<T> 成员
        /// <summary>
        /// 太旧系统的组，用于显示单一组的时间戳，如多个，需要重载，返回值对于多个组无效
        /// </summary>
        public virtual T Group_ID { get { return default(T); } }

        /// <summary>
        /// 对象名称
        /// </summary>
        public string ObjectName { get { return No; } }
        #endregion

    }
}
