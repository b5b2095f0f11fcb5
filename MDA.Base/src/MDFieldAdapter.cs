/*
 * Designer component that describes one field of a screen's table: its display name, caption,
 * stored column name and table alias, from which it builds the qualified name used in SQL. It is
 * filled either by hand or from an EntityFieldDefine, whose FieldDefine supplies the name, alias,
 * source column and title. The owning MDTableAdapter attaches itself through SetTable, and at
 * design time the alias and table name are kept in step through that table. GetSql lets GettingSql
 * handlers produce the field's SQL, while OnLoad and OnUnLoad build and dispose the plugins of the
 * field's atom and its ancestors.
 */
using System;
using System.ComponentModel;
using Welroren.MDA;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 基本界面框架中，元数据结构适配器的字段适配类
    /// </summary>
    /// <remarks>
    /// 与之对应的是元数据字段定义类 <see cref="EntityFieldDefine"/>。在界面中作为界面属性构造类的出现。
    /// <p>此类实现了 <see cref="ISupportPlugin&lt;MDFieldAdapter&gt;"/> 接口。</p>
    /// </remarks>
    public class MDFieldAdapter : Component, ISupportPlugin<MDFieldAdapter>, IExtendAsType, ISupportName
    {
        /// <summary>
        /// Key for this event in the Component.Events list. One static instance serves all
        /// adapters.
        /// </summary>
        static readonly object EVENT_GettingSql = new object();

        /// <summary>
        /// Set only by the EntityFieldDefine constructor. Members that read TDefine, such as
        /// IsNeedSave and BuildPlugins, need an adapter built that way.
        /// </summary>
        protected EntityFieldDefine FDefine;
        protected FieldDefine FTDefine;
        /// <summary>
        /// Owning table, assigned through SetTable and null until then.
        /// </summary>
        private MDTableAdapter FTable;

        /// <summary>
        /// 字段发生生成Sql语句事件
        /// </summary>
        public event EventHandler<TGetFieldSqlArgs> GettingSql
        {
            // Handlers are kept in the component's shared EventHandlerList rather than in a
            // delegate field.
            add { Events.AddHandler(EVENT_GettingSql, value); }
            remove { Events.RemoveHandler(EVENT_GettingSql, value); }
        }

        /// <summary>
        /// 构造函数 <see cref="MDFieldAdapter"/> class.
        /// </summary>
        public MDFieldAdapter()
            : base()
        {

        }

        /// <summary>
        /// 构造函数 <see cref="MDFieldAdapter"/> class.
        /// </summary>
        /// <param name="fieldName">字段名</param>
        public MDFieldAdapter(string fieldName)
            : this()
        {
            // Writes the backing field directly, so caption, alias and column name keep their
            // empty defaults.
            FFieldName = fieldName;
        }

        /// <summary>
        /// 构造函数 <see cref="MDFieldAdapter"/> class.
        /// </summary>
        /// <param name="define">实体字段定义</param>
        public MDFieldAdapter(EntityFieldDefine define)
            : this()
        {
            FDefine = define;
            FTDefine = define.Define;
            FieldName = FTDefine.Name;
            // FTable is still null at this point, so the TableAlias setter does not look up a
            // table name and TableName stays empty.
            TableAlias = FTDefine.AliasName;
            OrgFieldName = FTDefine.FromField_Name;
            Caption = FTDefine.Title;
        }

        /// <summary>
        /// 获得当前字段的表
        /// <p>字段必须在表的管理下才有意义</p>
        /// </summary>
        [Browsable(false)]
        public MDTableAdapter Table
        {
            get { return FTable; }
        }

        private string FFieldName = "";

        /// <summary>
        /// 属性名称
        /// </summary>
        [DefaultValue("")]
        public string FieldName
        {
            get
            {
                return FFieldName;
            }
            set
            {
                FFieldName = value;
            }
        }

        /// <summary>
        /// 在界面编辑器中的列名
        /// </summary>
        [DefaultValue("")]
        public string ColumnName
        {
            // Read-only view of the same backing field as FieldName and ObjectName.
            get { return FFieldName; }
        }

        private string FCaption = "";

        /// <summary>
        /// 在界面编辑器中的标题
        /// </summary>
        [DefaultValue("")]
        public string Caption
        {
            get
            {
                return FCaption;
            }
            set
            {
                FCaption = value;
            }
        }

        private string FOrgFieldName = "";
        /// <summary>
        /// 字段实际的数据库中的存储的列名
        /// <p>未设置时等同于 <see cref="FieldName"/></p>
        /// </summary>
        public string OrgFieldName
        {
            // An empty stored value falls back to the field name. Example: FieldName "ID" with no
            // column set gives "ID".
            get { return FOrgFieldName == "" ? FFieldName : FOrgFieldName; }
            set { FOrgFieldName = value; }
        }

        /// <summary>
        /// 判断是否有存储原字段名
        /// </summary>
        /// <returns>true=表示数据原字段名与字段名不一致,false=表示数据原字段名与字段名一致</returns>
        private bool ShouldSerializeOrgFieldName()
        {
            // Follows the ShouldSerialize naming pattern the designer uses to decide whether to
            // persist the property. The column is written only when it was set and differs from
            // FieldName.
            return FOrgFieldName != "" && !FOrgFieldName.Equals(FFieldName);
        }

        private string FTableAlias = "";

        /// <summary>
        /// 表的别名
        /// </summary>
        /// <remarks>通过设置表和别名，可以在进行查找表时，生成有 Table.Field 格式的字串</remarks>
        [DefaultValue("")]
        public string TableAlias
        {
            get
            {
                return FTableAlias;
            }
            set
            {
                FTableAlias = value;
                // The table name is derived from the alias only at design time, with an
                // initialized table and a non-empty alias. The setter writes FTableName directly,
                // so it does not trigger the TableName setter in return.
                if (DesignMode && Table != null && Table.IsInitialized && FTableAlias != "")
                    FTableName = Table.GetTableName(FTableAlias);
            }
        }

        private string FTableName = "";
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            get
            {
                return FTableName;
            }
            set
            {
                FTableName = value;
                // Mirror of the TableAlias setter: a non-empty name looks up its alias through the
                // table and writes only the backing field.
                if (DesignMode && Table != null && Table.IsInitialized && FTableName != "")
                    FTableAlias = Table.GetTableAlias(FTableName);
            }
        }

        private bool ShouldSerializeTableName()
        {
            // The table name is persisted only when there is no alias. When an alias is present,
            // the name can be looked up again through the table.
            return FTableName != "" && FTableAlias == "";
        }

        /// <summary>
        /// 用于构造SQL语句，方便查询
        /// <p>在查询表及后续关联表时，需要在字段名前加上表的别名(TableAlias)。格式为别名.名称，如 "A001.ID"</p>
        /// </summary>
        /// <remarks>
        /// 未设置别名时。
        /// <p>NameSql = FieldName; 在写语句时，必须注意对字段是否被表别名限定的处理，模糊的字段可能会导致异常</p> 
        /// <p>设置别名时候.</p>
        /// <code>
        /// NameSql = TableAlias + '.' + OrgFieldName;
        /// </code>
        /// </remarks>
        [Browsable(false)]
        public string NameSql
        {
            get
            {
                // Without an alias the display name is used, and with one the stored column is
                // used. Example: FieldName "Code" and OrgFieldName "C_CODE" give "Code" with no
                // alias and "B.C_CODE" with alias "B".
                if (FTableAlias == "")
                    return FieldName;
                else
                    return FTableAlias + '.' + OrgFieldName;
            }
        }

        /// <summary>
        /// 处理界面编辑时的字段名称
        /// </summary>
        public string ObjectName
        {
            get
            {
                // Same backing field as FieldName, so setting either one changes both.
                return FFieldName;
            }
            set
            {
                FFieldName = value;
            }
        }

        /// <summary>
        /// 在代码中设定字段对应的表
        /// </summary>
        /// <param name="table">字段对应的表</param>
        internal void SetTable(MDTableAdapter table)
        {
            // Internal, so only code in this assembly, such as the owning table, can attach the
            // field. The alias sync, ResetTableAlias and AlwaysReadonly all depend on it.
            FTable = table;
        }

        /// <summary>
        /// 重设置表的别名，重新加载指定别名的表名
        /// </summary>
        public void ResetTableAlias()
        {
            // Unlike the TableAlias setter, this lookup also runs outside design mode and does not
            // check IsInitialized.
            if (Table != null && FTableAlias != "")
                FTableName = Table.GetTableName(FTableAlias);
        }

        /// <summary>
        /// 获得字段的Sql定义
        /// </summary>
        /// <returns>Sql语句</returns>
        public string GetSql(TFieldWhereItem qryField)
        {
            // With several handlers, the combined delegate runs each one on the same args, so the
            // Sql left by the last handler is returned. With no handlers the result is null, and
            // callers must allow for that.
            EventHandler<TGetFieldSqlArgs> handler = Events[EVENT_GettingSql] as EventHandler<TGetFieldSqlArgs>;
            if (handler != null)
            {
                TGetFieldSqlArgs e = new TGetFieldSqlArgs(qryField);
                handler(this, e);
                return e.Sql;
            }
            return null;
        }

        /// <summary>
        /// 获得对应的实体器件
        /// </summary>
        [Browsable(false)]
        public EntityFieldDefine Define
        {
            get { return FDefine; }
        }

        /// <summary>
        /// 获得对应的原始定义
        /// </summary>
        [Browsable(false)]
        public FieldDefine TDefine
        {
            get { return FTDefine; }
        }

        /// <summary>
        /// 判断是否为保存必须
        /// </summary>
        /// <returns>true=需要保存，false=不需要保存</returns>
        public bool IsNeedSave()
        {
            // Read from the field's FieldDefine, so a definition must be present.
            return FTDefine.IsNeedSave;
        }

        /// <summary>
        /// 字段对象载入时，用于事件及插件的处理
        /// <p>在系统中用在界面载入时的消息</p>
        /// </summary>
        public void OnLoad()
        {
            // Builds the plugins when the field loads, and OnUnLoad disposes them again.
            BuildPlugins();
        }

        /// <summary>
        /// 接口卸载时调用，用于事件及插件的卸载处理
        /// </summary>
        public void OnUnLoad()
        {
            DeactivatePlugins();
        }

        /// <summary>
        /// 获得实体器件总是设置成启用还禁用
        /// </summary>
        public bool AlwaysReadonly
        {
            // Taken from the owning table, so SetTable must have been called first.
            get { return Table.AlwaysReadonly; }
        }

        #region  组件插拔实现

        /// <summary>
        /// 建立插件,并处于激活状态
        /// </summary>
        public void BuildPlugins()
        {
            // Plugins come from the field's atom and its ancestors. The list is walked from its
            // last entry down to index 0, and FPlugins is passed by ref so Build can create or
            // extend the same socket.
            System.Collections.Generic.List<AtomDefine> AncestorList = TDefine.Atom.GetAncestorList();
            for (int i = AncestorList.Count - 1; i >= 0; i--)
            {
                PluginSocket<MDFieldAdapter>.Build(this, AncestorList[i], ref FPlugins, false);
            }
        }

        /// <summary>
        /// 激活插件
        /// </summary>
        public void ActivatePlugins()
        {
            // Does nothing before plugins are built or after they are deactivated.
            if (FPlugins != null)
                FPlugins.Activate();
        }

        /// <summary>
        /// 增加一个插件
        /// </summary>
        /// <param name="SeqNo">插入的顺序号</param>
        /// <param name="instance">插件对象</param>
        public void AddPlugin(int SeqNo, IPlugin<MDFieldAdapter> instance)
        {
            // Goes through Plugins, which creates the socket on first use. Append is used as the
            // default replace code.
            Plugins.AddNew(SeqNo, instance, PluginSocketReplaceCode.Append);
        }

        /// <summary>
        /// 尝试增加一个插件
        /// </summary>
        /// <param name="SeqNo">插入的顺序号</param>
        /// <param name="instance">插件对象</param>
        /// <param name="AppendCode">存在替换代码</param>
        public void AddPlugin(int SeqNo, IPlugin<MDFieldAdapter> instance, PluginSocketReplaceCode AppendCode)
        {
            Plugins.AddNew(SeqNo, instance, AppendCode);
        }

        /// <summary>
        /// 关闭插件功能
        /// </summary>
        public void DeactivatePlugins()
        {
            if (FPlugins != null)
            {
                // After disposal the field is cleared, so a later Plugins access builds a fresh,
                // empty socket.
                FPlugins.Dispose();
                FPlugins = null;
            }
        }

        /// <summary>
        /// 获得扩展一个类型的控制对象
        /// </summary>
        /// <param name="aType">需要扩展的类型</param>
        /// <param name="NeedExists">是否在调用时需要存在,如果为真，如果指定的类型没有注入插件则抛异常</param>
        /// <returns>获取的类型支持对象</returns>
        public object AsType(System.Type aType, bool NeedExists)
        {
            // The lookup itself is done by the plugin socket type for this adapter.
            return PluginSocket<MDFieldAdapter>.AsType(this, aType, NeedExists);
        }
        /// <summary>
        /// Excluded from runtime serialization. It is created lazily by Plugins or by BuildPlugins.
        /// </summary>
        [NonSerialized]
        protected PluginSocket<MDFieldAdapter> FPlugins;
        /// <summary>
        /// 组件插拔件
        /// </summary>
        public PluginSocket<MDFieldAdapter> Plugins
        {
            get
            {
                // Created on first access, so Plugins never returns null.
                if (FPlugins == null)
                    FPlugins = new PluginSocket<MDFieldAdapter>(this);
                return FPlugins;
            }
        }
        #endregion
    }
}
