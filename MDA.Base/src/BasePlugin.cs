/*
 * Provides a generic plugin base that binds to one owner of type T and keeps an active flag, with
 * Activate and Deactivate as overridable hooks run by the Active setter, by an owner change and by
 * disposal. DataUpdatorEx_ToDB builds on it for a table adapter: while active it handles the
 * owner's DoUpdateRecord event, turns each changed record into a parameterized delete, insert or
 * update command against the owner's original table name, runs it, and marks the context done.
 * Further methods build commands for a source table linked by a parent and ref field pair, and
 * replace negative temporary keys with new IDs. BaseSocketProvider keeps a timestamp and a factory
 * type per host ID, and caches one factory instance per ID until that ID is registered again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

using Welroren.MDA.Utils;
using System.Reflection;
using System.Data;
using System.Data.Common;

namespace Welroren.MDA.Base
{

    /// <summary>
    /// Base for plugins bound to one owner. The Owner and Active setters go through the virtual
    /// Activate and Deactivate, so a subclass can hook and unhook owner events there.
    /// ToolboxItem(false) keeps the class out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class BasePlugin<T> : IPlugin<T>, IDisposable
    {

        /// <summary>
        /// Subclasses that write _Owner or _Active directly bypass the Activate and Deactivate
        /// hooks.
        /// </summary>
        protected T _Owner;


        protected bool _Active;


        public T Owner
        {
            get { return _Owner; }
            set
            {
                // Switching to a different owner while active first runs Deactivate, so handlers
                // on the old owner are removed. The plugin stays inactive afterwards and must be
                // set Active again. Assigning the same owner, or assigning the first owner,
                // changes nothing else.
                if (_Owner != null && !_Owner.Equals(value) && _Active)
                    Deactivate();
                _Owner = value;
            }
        }


        public bool Active
        {
            get { return _Active; }
            set
            {
                // Hooks run only on a real transition, so setting true twice calls Activate once.
                if (value != _Active)
                {
                    if (value)
                        Activate();
                    else
                        Deactivate();
                }
            }
        }


        public BasePlugin()
        {
            _Active = false;
        }

        /// <summary>
        /// Assigning through the property is safe here because _Owner is still default, so no
        /// Deactivate runs. The plugin starts inactive.
        /// </summary>
        public BasePlugin(T Owner)
        {
            this.Owner = Owner;
            _Active = false;
        }

        /// <summary>
        /// Overrides must call the base method so that _Active matches the hook state.
        /// </summary>
        protected virtual void Activate()
        {
            _Active = true;
        }

        protected virtual void Deactivate()
        {
            _Active = false;
        }

        public virtual Type OwnerType()
        {
            return typeof(T);
        }


        public void Dispose()
        {
            Dispose(true);
        }


        /// <summary>
        /// Deactivates first, so setting Owner to default afterwards sees _Active false and does
        /// not run Deactivate a second time.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Active && Owner != null)
                Deactivate();
            Owner = default(T);
        }

        static Dictionary<int, IPluginParamEditor> s_Editors = new Dictionary<int, IPluginParamEditor>(10);
    }


    /// <summary>
    /// Specializes the plugin base for an MDTableAdapter owner.
    /// </summary>
    public abstract class BasePlugin_TableAdapter : BasePlugin< MDTableAdapter>
    {
        public BasePlugin_TableAdapter() : base() { 
        }

        protected BasePlugin_TableAdapter(MDTableAdapter Owner)
            : base(Owner)
        {
        }


    }

    /// <summary>
    /// While active, writes each record change reported by the owner table adapter straight to the
    /// owner's connection.
    /// </summary>
    public class DataUpdatorEx_ToDB : BasePlugin_TableAdapter
    {



        EntityTableDefine m_Define;

        public EntityTableDefine Define
        {
            get { return m_Define; }
            set { m_Define = value; }
        }

        string m_ExTableName;
        public string ExTableTableName
        {
            get { return m_ExTableName; }
            set { m_ExTableName = value; }
        }

        /// <summary>
        /// Removing a new delegate for the same method and target detaches the handler added in
        /// Activate. Owner must be non-null here.
        /// </summary>
        protected override void Deactivate()
        {
            Owner.DoUpdateRecord -= new EventHandler<TableUpdateRecordContext>(Owner_DoUpdateRecord);
            base.Deactivate();
        }

        protected override void Activate()
        {
            base.Activate();

            Owner.DoUpdateRecord += new EventHandler<TableUpdateRecordContext>(Owner_DoUpdateRecord);
        }

        /// <summary>
        /// Any UpdateKind other than Delete or Insert is treated as an update. An update with no
        /// changed columns yields no command and nothing runs, but IsDone is still set.
        /// </summary>
        void Owner_DoUpdateRecord(object sender, TableUpdateRecordContext e)
        {
            DbCommand cmd;
            if (e.UpdateKind == TUpdateKind.Delete)
                cmd = GetDeleteCmd(e.Row);
            else if (e.UpdateKind == TUpdateKind.Insert)
                cmd = GetInsertCmd(e.Row, e.UpdateFields);
            else
                cmd = GetUpdateCmd(e.Row, e.UpdateFields);
            if (cmd != null)
                cmd.ExecuteNonQuery();
            e.IsDone = true;
        }

        /// <summary>
        /// The DbType comes from the runtime type of val, so val must not be null.
        /// </summary>
        private static void AddParam(DbCommand cmd, string name, object val)
        {
            DbParameter pr = cmd.CreateParameter();
            pr.ParameterName = name;
            pr.Value = val;
            pr.DbType = TConvert.ToDbType(val.GetType());
            cmd.Parameters.Add(pr);
        }

        private void SetKeyWhere(DbCommand cmd, DataRow row)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string key in Owner.KeyFields)
            {
                string name = Owner.GetField(key).OrgFieldName;
                // The first key gets an empty separator and later keys are prefixed with " and ".
                sb.AppendFormat("{0}{1} = @old_{1}", sb.Length == 0 ? "" : " and ", name);
                AddParam(cmd, "@old_" + name, row[key, DataRowVersion.Original]);
            }
            cmd.CommandText = string.Format("{0} where {1}", cmd.CommandText, sb.ToString());
        }

        private DbCommand GetDeleteCmd(DataRow row)
        {
            DbCommand result = Connection.CreateCommand();
            result.CommandText = string.Format("delete from {0}", Owner.OrgTableName);
            SetKeyWhere(result, row);
            return result;
        }

        private DbCommand GetUpdateCmd(DataRow row, MDFielAdapterList fields)
        {
            DbCommand result = Connection.CreateCommand();
            StringBuilder sb = new StringBuilder();
            foreach (MDFieldAdapter field in fields)
            {
                object val = row[field.FieldName];
                if (field.TDefine.IsTimestamp || TUtility.Equal(val, row[field.FieldName, DataRowVersion.Original]))
                    continue;
                if (val == null || val == DBNull.Value)
                    sb.AppendFormat("{0}=null,", field.OrgFieldName);
                else
                {
                    sb.AppendFormat("{0}=@{0},", field.OrgFieldName);
                    AddParam(result, '@' + field.OrgFieldName, val);
                }
            }
            if (sb.Length == 0)
                return null;
            // Drops the trailing comma left by the last "x=...," entry.
            sb.Remove(sb.Length - 1, 1);
            result.CommandText = string.Format("update {0} set {1}", Owner.OrgTableName, sb.ToString());
            SetKeyWhere(result, row);
            return result;
        }

        /// <summary>
        /// Timestamp and null columns are left out, so the database supplies their values. At least
        /// one column must remain, or Remove on the empty builders throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private DbCommand GetInsertCmd(DataRow row, MDFielAdapterList fields)
        {
            DbCommand result = Connection.CreateCommand();
            StringBuilder sb = new StringBuilder();
            StringBuilder sb1 = new StringBuilder();
            foreach (MDFieldAdapter field in fields)
            {
                object val = row[field.FieldName];
                if (field.TDefine.IsTimestamp || val == null || val == DBNull.Value)
                    continue;
                sb.AppendFormat("{0},", field.OrgFieldName);
                sb1.AppendFormat("@{0},", field.OrgFieldName);
                AddParam(result, '@' + field.OrgFieldName, val);
            }
            sb.Remove(sb.Length - 1, 1);
            sb1.Remove(sb1.Length - 1, 1);
            result.CommandText = string.Format("insert into {0} ({1}) values ({2})", Owner.OrgTableName, sb.ToString(), sb1.ToString());
            return result;
        }

        /// <summary>
        /// Read from the owner on each access, so a new owner's connection is used at once.
        /// </summary>
        public TConnection Connection { get { return Owner.Connection; } }




        /// <summary>
        /// A negative value in the first key column marks a row whose key was assigned locally as a
        /// temporary one.
        /// </summary>
        bool IsAutoKey(DataRow row)
        {
            return TConvert.ToInt(row[Owner.KeyFields[0]]) < 0;
        }
        /// <summary>
        /// Clears IDMapList, then gives each added row of the owner's delta table a real ID. This
        /// happens only when the owner sets keys automatically, has a single key column and the key
        /// is negative. For example, key -3 with GetNextID returning 120 stores IDMapList[120] = -3
        /// and writes 120 into the row. If the table is missing, the map stays empty.
        /// </summary>
        void PrepareUpdate(TableUpdateContext e)
        {
            Dictionary<int, int> IDMapList = e.IDMapList;
            IDMapList.Clear();
            DataTable Table = e.Delta.Tables[Owner.TableName];
            if(Table != null)
            {
                int NewID;
                foreach( DataRow Row in Table.Rows)
                {
                    if(Row.RowState == DataRowState.Added && Owner.AutoSetKey &&
                        Owner.KeyFields.Length==1 && IsAutoKey(Row))
                    {
                        NewID = Owner.GetNextID();
                        IDMapList[NewID] = TConvert.ToInt(Row[ Owner.KeyFields[0]]);
                        Row[Owner.KeyFields[0]] = NewID;
                    }
                }
            }
        }

        /// <summary>
        /// Matches on RefFieldName against the original value of the parent field. A null original
        /// value is reported through TUtility.TrigFalse with the field name.
        /// </summary>
        private void SetExCmdWhere(TableFromSection fromTable, DbCommand cmd, DataRow row)
        {
            StringBuilder sb = new StringBuilder();
            object val = row[fromTable.ParentFieldName, DataRowVersion.Original];
            if (val == null || val == DBNull.Value)
                TUtility.TrigFalse("{0} is null",fromTable.ParentFieldName);

            string prName = string.Format("@old_{0}", fromTable.RefFieldName);
            sb.AppendFormat( "{0} = {1}",fromTable.RefFieldName,prName);
            DbParameter pr = cmd.CreateParameter();
            pr.ParameterName = prName;
            pr.Value = val;
            pr.DbType = TConvert.ToDbType(val.GetType());
            cmd.Parameters.Add(pr);

            cmd.CommandText = string.Format("{0} where {1}", cmd.CommandText,sb.ToString());
        }

        private DbCommand GetExDeleteCmd(TableFromSection fromTable, DataRow row)
        {
            DbCommand result = Connection.CreateCommand();
            // The physical table name depends on the connection's database type.
            result.CommandText = string.Format("delete from {0}", fromTable.OriginalTable(Owner.Connection.DBType));
            SetExCmdWhere(fromTable, result, row);
            return result;
        }

        /// <summary>
        /// Scans every column of the row's table. It keeps those whose adapter field needs saving
        /// and belongs to this source by alias, and whose value changed. count tracks the SET
        /// entries, and no command is returned when count is zero.
        /// </summary>
        private DbCommand GetExUpdateCmd(TableFromSection fromTable, DataRow row)
        {
            DbCommand result = Connection.CreateCommand();
            StringBuilder sb = new StringBuilder();
            DataTable Table = row.Table;
            int count = 0;
            MDFieldAdapter field;
            object val;
            DbParameter pr;
            foreach (DataColumn col in Table.Columns)
            {
                field = Owner.GetField(col.ColumnName);
                if (field != null && field.IsNeedSave() &&
                    TStringHelper.Equal(fromTable.Name, field.TableAlias)
                    )
                {
                    val = row[col];
                    if (!TUtility.Equal(val, row[col, DataRowVersion.Original]))
                    {
                        if (val == null || val == DBNull.Value)
                            sb.AppendFormat("{0}=null,", field.OrgFieldName);
                        else
                        {
                            sb.AppendFormat("{0}=@{0},", field.OrgFieldName);
                            pr = result.CreateParameter();
                            pr.ParameterName = '@' + field.OrgFieldName;
                            pr.Value = val;
                            pr.DbType = TConvert.ToDbType(val.GetType());
                            result.Parameters.Add(pr);
                        }
                        count++;
                    }

                }
            }
            if (count > 0)
            {
                sb.Remove(sb.Length - 1, 1);
                result.CommandText = string.Format("update {0} set {1}",  fromTable.OriginalTable(Owner.Connection.DBType), sb.ToString());

                SetExCmdWhere(fromTable, result, row);
                return result;
            }
            else return null;
        }
        /// <summary>
        /// Always starts the column list with RefFieldName, filled from the parent field's current
        /// value, then adds each saved, non-null column of this source.
        /// </summary>
        private DbCommand GetExInsertCmd(TableFromSection fromTable, DataRow row)
        {
            DbCommand result = Connection.CreateCommand();
            StringBuilder sb = new StringBuilder();
            StringBuilder sb1 = new StringBuilder();
            DataTable Table = row.Table;
            sb.AppendFormat("{0},",fromTable.RefFieldName);
            sb1.AppendFormat("@{0},", fromTable.ParentFieldName);

            DbParameter pr = result.CreateParameter();
            pr.ParameterName = '@'+fromTable.ParentFieldName;
            pr.Value = row[fromTable.ParentFieldName];
            pr.DbType = TConvert.ToDbType(row[fromTable.ParentFieldName].GetType());
            result.Parameters.Add(pr);

            MDFieldAdapter field;
            object val;
            foreach (DataColumn col in Table.Columns)
            {
                field = Owner.GetField(col.ColumnName);
                if (field != null && field.IsNeedSave() &&
                    TStringHelper.Equal(fromTable.Name, field.TableAlias)
                    )
                {
                    val = row[col];
                    if (val != null && val != DBNull.Value)
                    {
                        sb.AppendFormat("{0},", field.OrgFieldName);
                        sb1.AppendFormat("@{0},", field.OrgFieldName);
                        pr = result.CreateParameter();
                        pr.ParameterName = '@' + field.OrgFieldName;
                        pr.Value = val;
                        pr.DbType = TConvert.ToDbType(val.GetType());
                        result.Parameters.Add(pr);
                    }
                }
            }
            if (result.Parameters.Count > 0)
            {
                sb.Remove(sb.Length - 1, 1);
                sb1.Remove(sb1.Length - 1, 1);

                result.CommandText = string.Format("insert into {0} ({1}) values ({2})",
                    fromTable.OriginalTable(Owner.Connection.DBType),
                    sb.ToString(), sb1.ToString());
            }
            else
                result.CommandText = string.Format("insert into {0} DEFAULT VALUES", fromTable.OriginalTable(Owner.Connection.DBType));
            return result;
        }



        /// <summary>
        /// Creates a command with the given text and type, and binds the values of the parameter
        /// context as input parameters through DBHelper.
        /// </summary>
        static DbCommand GetCommand(TConnection DB, CommandType SqlType, string Sql, ParamContext e)
        {
            DbCommand result = DB.CreateCommand(null, Sql);
            result.CommandType = SqlType;
            DBHelper.BindParams(result, e, ParamDirection.Input);
            return result;
        }

        public DataUpdatorEx_ToDB() { }

        public DataUpdatorEx_ToDB(MDTableAdapter sender)
            : base(sender)
        {

        }
        private DataUpdatorEx_ToDB(MDTableAdapter sender, EntityTableDefine define)
            : base(sender)
        {
            this.Define = define;
        }

        /// <summary>
        /// Returns an updater only for owners whose table type code is User or View, otherwise
        /// null, so callers must check the result. The plugin it returns is not yet active.
        /// </summary>
        public static DataUpdatorEx_ToDB Build(MDTableAdapter sender)
        {
            if (sender.TDefine.TableType_Code == TableDefineCode.User || sender.TDefine.TableType_Code == TableDefineCode.View)
            {
                return new DataUpdatorEx_ToDB(sender,sender.Define);
            }
            else
                return null;
        }
    }

    /// <summary>
    /// Tracks socket factories by host ID in three dictionaries. Timestamps and types are set
    /// together by Register, and factory instances are created lazily.
    /// </summary>
    public class BaseSocketProvider
    {

        protected Dictionary<int, Int64> TimestampList;
        protected Dictionary<int, Type> FactoryTypeList;
        protected Dictionary<int, BaseSocketFactory> SocketFactoryList;
        public BaseSocketProvider()
        {
            TimestampList = new Dictionary<int, Int64>();
            FactoryTypeList = new Dictionary<int, Type>();
            SocketFactoryList = new Dictionary<int, BaseSocketFactory>();
        }

        public void Register(ISocketDefine Host, Type FactoryType)
        {
            Register(Host.ID, Host.Timestamp, FactoryType);
        }

        /// <summary>
        /// Overwrites any earlier entry for the ID and drops its cached factory, so the next
        /// GetObject creates an instance of the new type.
        /// </summary>
        public void Register(int ID,Int64 Timestamp, Type FactoryType)
        {
            TimestampList[ID] = Timestamp;
            FactoryTypeList[ID] = FactoryType;
            SocketFactoryList.Remove(ID);
        }

        /// <summary>
        /// IDs above the fixed limit are never stale. An unregistered ID is stale, and so is a
        /// registered one whose stored timestamp differs from the host's. For example, stored 10
        /// and host 11 returns true.
        /// </summary>
        public bool IsSocketClassStale(ISocketDefine Host)
        {
            if (Host.ID > 2145386496) return false;
            Int64 val;
            if (!TimestampList.TryGetValue(Host.ID, out val))
                return true;
            else
                return val != Host.Timestamp;
        }

        /// <summary>
        /// True only when the ID has both a timestamp entry and a non-null factory type.
        /// </summary>
        public bool HasSocketClass(ISocketDefine Host)
        {
            Int64 val;
            if (!TimestampList.TryGetValue(Host.ID, out val))
                return false;
            Type factoryType;
            if(FactoryTypeList.TryGetValue(Host.ID, out factoryType))
                return factoryType != null;
            else
                return false;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an ID that was never registered.
        /// </summary>
        public Type GetType(ISocketDefine Host)
        {
            return FactoryTypeList[Host.ID];
        }

        /// <summary>
        /// Returns null for hosts without a factory type. Otherwise it creates the factory once per
        /// ID, allowing a non-public parameterless constructor, and hands the host to that
        /// factory's Create.
        /// </summary>
        internal object GetObject(ISocketDefine Host)
        {
            if (!HasSocketClass(Host)) return null;
            BaseSocketFactory obj =null;
            if(!SocketFactoryList.TryGetValue(Host.ID, out obj))
            {
                obj = (BaseSocketFactory)Activator.CreateInstance(FactoryTypeList[Host.ID],true);
                SocketFactoryList[Host.ID] = obj;
            }
            return obj.Create(Host);
        }
    }

}
