/*
 * Adapts the field-trigger executor to the table plug-in contract. Owner maps onto the hooked
 * table, and Load activates the executor so its event hooks attach. The plug-in's Active flag
 * forwards to the base object's flag.
 */
#region using


using Welroren.MDA.Utils;
using Welroren.MDA.Base;

#endregion


namespace Welroren.MDA.PlugIn
{
	/// <summary>
	/// <para>如果需要在户端对业务表的数据进行变化进行处理。</para>
	/// <para>建议继承这个对象</para>
	/// </summary>
	public abstract class BaseTableClientExecutor : BaseTableFieldClientExecutor, IPlugin<MDTable>
	{
		/// <summary>
		/// <para>构造器</para>
		/// </summary>
		public BaseTableClientExecutor(MDTable owner) : base(owner) { }
		
		/// <summary>
		/// <para>表型实体插件组件</para>
		/// </summary>
        public MDTable Owner
        {
            get
			{ 
				return Table;
			}
            set
			{
				// Both Hoster and Table are set so the base plug-in and the trigger logic refer to
				// the same table.
				Hoster = value;
				Table = (MDTable)value;
			}
        }

		/// <summary>
		/// <para>加载</para>
		/// </summary>
        public void Load(MDTable Owner)
        {
            base.Activate();
        }

        bool IPlugin<MDTable>.Active
        {
            get { return base.Active; }
            set { base.Active = value; }
        }
	}
}
