/*
 * Base class for executors that run on the trigger points of the owning field's table and also act
 * as that field's plugin.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// <para>挂在字段上的客户端执行者，按字段所在表的触发点执行（BaseTableClientExecutor 的字段版）</para>
    /// </summary>
    public abstract class BaseFieldClientExecutor : BaseTableFieldClientExecutor, IPlugin<MDField>
    {
        private MDField m_Field;

        public BaseFieldClientExecutor(MDField owner)
            : base(owner.Table)
        {
            Owner = owner;
        }

        /// <summary>
        /// <para>宿主字段</para>
        /// </summary>
        public MDField Owner
        {
            get { return m_Field; }
            set
            {
                // The setter updates Hoster, the field and Table together. A null value throws
                // when its Table is read.
                Hoster = value;
                m_Field = value;
                Table = value.Table;
            }
        }

        /// <summary>
        /// The plugin's Active flag is passed straight through to the executor's own Active.
        /// </summary>
        bool IPlugin<MDField>.Active
        {
            get { return base.Active; }
            set { base.Active = value; }
        }
    }
}
