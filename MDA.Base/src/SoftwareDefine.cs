/*
 * SoftwareDefine holds one software definition row from mdSoftware and, on first use, loads the
 * repository table and field definitions that belong to it. Each of those definitions is valid
 * over an inclusive revision range from FromRevision to ToRevision. GetTable, GetFields and
 * GetTables scan the cached Tables list in order and pick the entries whose range contains the
 * requested revision. ReloadTable applies a TableDeltaSet to that cache in place and reorders the
 * fields of every table it touched. Callers normally obtain instances through the static Provider,
 * which is backed by the single SoftwareDefineBuilder.Current.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
	[Serializable]
	public class SoftwareDefine : BaseModalObject<Guid>, IDisposable
	{
		public const string TableDefineName = "Repository_Table";
		public const string FieldDefineName = "Repository_Field";
        /// <summary>
        /// 表格定义
        /// </summary>
		public List<RepositoryTableDefine> _Tables;
		#region 私有变量

		private Guid FVendor_UID;
		private Int32 FFromRevision;
		private Int32 FToRevision;
		private String FSoftware_Name;
		private Int32 FCreate_UserID;
		private DateTime FCreate_Time;
		private Int32 FModified_UserID;
		private DateTime FModified_Time;
		private Boolean FIsLocked;

		private String FDBName;
		/// <summary>
		/// Backing store for Timestamp.
		/// </summary>
		private Int64 FLong;
		#endregion

		public SoftwareDefine()
		{
		}

		/// <summary>
		/// Copies one row, by column name, into the private setters. This and the public
		/// Software_ID setter are the only ways the other properties get values.
		/// </summary>
		public override void Load(IRecContext record)
		{
			m_ID = record["Software_UID"].AsGuid;
			Vendor_UID = record["Vendor_UID"].AsGuid;
			Software_Name = record["Software_Name"].AsString;
			FromRevision = record["FromRevision"].AsInt;
			ToRevision = record["ToRevision"].AsInt;
			Create_UserID = record["Create_UserID"].AsInt;
			Create_Time = record["Create_Time"].AsDateTime;
			Modified_UserID = record["Modified_UserID"].AsInt;
			Modified_Time = record["Modified_Time"].AsDateTime;
			IsLocked = record["IsLocked"].AsBool;
			Timestamp = record["Timestamp"].AsTimestamp;
		}

		public Guid Software_ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}
        /// <summary>
        /// Vendor_UID
        /// </summary>
		public Guid Vendor_UID
		{
			get { return FVendor_UID; }
			private set { FVendor_UID = value; }
		}
        public Int32 FromRevision
        {
            get { return FFromRevision; }
            private set { FFromRevision = value; }
        }
        public Int32 ToRevision
        {
            get { return FToRevision; }
            private set { FToRevision = value; }
        }
        /// <summary>
        /// Software_Name
        /// </summary>
		public String Software_Name
		{
			get { return FSoftware_Name; }
			private set { FSoftware_Name = value; }
		}
		public Int32 Create_UserID
		{
			get { return FCreate_UserID; }
			private set { FCreate_UserID = value; }
		}
		public DateTime Create_Time
		{
			get { return FCreate_Time; }
			private set { FCreate_Time = value; }
		}
		public Int32 Modified_UserID
		{
			get { return FModified_UserID; }
			private set { FModified_UserID = value; }
		}
		public DateTime Modified_Time
		{
			get { return FModified_Time; }
			private set { FModified_Time = value; }
		}
		public Boolean IsLocked
		{
			get { return FIsLocked; }
			private set { FIsLocked = value; }
		}
		public String DBName
		{
			get { return FDBName; }
			private set { FDBName = value; }
		}
		public override Int64 Timestamp
		{
			get { return FLong; }
			set { FLong = value; }
		}

        /// <summary>
        /// 表格集合
        /// </summary>
        public List<RepositoryTableDefine> Tables
        {
            // Lazy load: the first read triggers one database round trip, and later reads return
            // the same cached list.
            get
            {
                if (_Tables == null)
                {
                    DoLoadTables();//读取定义
                }
                return _Tables;
            }
        }

        /// <summary>
        /// 根据产品代号获取产品定义
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="Software_ID"></param>
        /// <returns></returns>
        public static SoftwareDefine GetDefine(TConnection conn, Guid Software_ID)
        {
            // The Guid is passed as the {0} argument to DBHelper. The loop returns on its first
            // row, so it acts as an if: it returns the first matching row, or null when there is
            // none.
            using (TDataReader sqdr = new TDataReader(DBHelper.ExecuteReader(conn, "select * from mdSoftware where Software_UID ={0}", Software_ID)))
            {
                SoftwareDefine sd = new SoftwareDefine();
                while (sqdr.Read())
                {
                    sd.Load(sqdr);
                    return sd;
                }
                return null;
            }
        }

        /// <summary>
        /// Runs one batch with two result sets. The first holds this software's tables and the
        /// second holds the fields of those tables, so the reader must go through them in that
        /// order.
        /// </summary>
        private void DoLoadTables()
        {
            using (TConnection conn = ConnectionService.GetConnection(1))
            {
                // The list is assigned before reading. Because of that, the Tables getter used by
                // TableReorder sees a non-null value and does not call this method again. If the
                // read throws, the partly filled list stays cached.
                _Tables = new List<RepositoryTableDefine>();

                using (TDataReader dr = new TDataReader(DBHelper.ExecuteReader(conn, "select * from Repository_Table_Repository_1 where Software_UID = {0}; \r\n                    select * from Repository_Field_Repository_1 where Table_UID in (Select Table_UID from Repository_Table where Software_UID = {0})", Software_ID)))
                {
                    // Maps a table ID to its definition so fields can be attached. When several
                    // revision rows share a Table_UID, the later row overwrites the earlier one,
                    // and its fields go to that last row.
                    Dictionary<Guid, RepositoryTableDefine> dic = new Dictionary<Guid, RepositoryTableDefine>();

                    while (dr.Read())
                    {
                        RepositoryTableDefine table = new RepositoryTableDefine();
                        table.Load(dr);
                        dic[table.ID] = table;
                        _Tables.Add(table);
                    }
                    // Moves to the second result set, which holds the field rows.
                    dr.NextResult();
                    while (dr.Read())
                    {
                        RepositoryFieldDefine field = new RepositoryFieldDefine();
                        field.Load(dr);
                        // A field whose Table_UID was not in the first result set makes the
                        // dictionary indexer throw KeyNotFoundException.
                        dic[field.Table_UID].Fields.Add(field);
                    }
                }

                TableReorder();
            }
        }

        /// <summary>
        /// 对字段进行Reorder操作
        /// </summary>
        private void TableReorder()
        {
            foreach (RepositoryTableDefine table in Tables)
            {
                table.ReorderField();
            }
        }

		/// <summary>
		/// 定义表结构的表代号
		/// </summary>
		public static Guid TableDefineID = new Guid("21E1BC00-BCD6-48E5-9F30-D41226A1C6C3");

		/// <summary>
		/// 定义字段结构的表代号
		/// </summary>
		public static Guid FieldDefineID = new Guid("E9439A56-CA2F-4A29-8478-9905C2A3E6DA");

		/// <summary>
		/// 获取表结构定义的表
		/// </summary>
		/// <returns></returns>
		public RepositoryTableDefine GetTableDefine()
		{
			// Looks up the table that stores table definitions at revision 1. It throws
			// MDAException when that table is missing.
			return GetTable(SoftwareDefine.TableDefineID, 1, true);
		}
		/// <summary>
		/// 获取字段结构定义的表
		/// </summary>
		/// <returns></returns>
		public RepositoryTableDefine GetFieldDefine()
		{
			return GetTable(SoftwareDefine.FieldDefineID, 1, true);
		}

		/// <summary>
		/// 获取Table
		/// </summary>
		/// <param name="Table_ID"></param>
		/// <param name="NeedExists">若不存在则抛出异常</param>
		/// <returns></returns>
		internal RepositoryTableDefine GetTable(Guid Table_ID, int ToRevision, bool NeedExists)
		{
			// Returns the first table whose ID matches and whose range contains the revision. For
			// example, a table with range 1..5 matches a request for 3 but not one for 6. When
			// nothing matches, it returns null, or throws if NeedExists is set.
			foreach (RepositoryTableDefine table in Tables)
			{
				if (table.ID == Table_ID && ToRevision <= table.ToRevision &&
					ToRevision >= table.FromRevision)
				{
					return table;
				}
			}
			if (NeedExists)
			{
				throw new MDAException("Not exists version table {0} of revision {1}",
					 Table_ID, ToRevision);
			}
			return null;
		}

		/// <summary>
		/// 重新加载受影响的表
		/// </summary>
		/// <param name="set"></param>
		public void ReloadTable(TableDeltaSet set)
		{
			// Each key is the 36-character Guid string followed by FromRevision. This makes every
			// table revision unique, so each touched revision is reordered once, however many rows
			// touch it.
			Dictionary<String, RepositoryTableDefine> reloadedTable = new Dictionary<String, RepositoryTableDefine>();
			// A null delta means the table-definition table did not change in this set.
			TableDelta delta = set.GetTable(GetTableDefine());//表结构定义表
			if (delta != null)//表结构定义表有更改
			{
				if (delta.DeleteTable != null)//如果有删除
				{
					using (TDataReader dr = new TDataReader(delta.DeleteTable.CreateDataReader()))
					{
						while (dr.Read())
						{
							// A deleted row is located by its own ToRevision. The cached table's
							// ToRevision is then set from that row.
							RepositoryTableDefine table = GetTable(dr["Table_UID"].AsGuid, dr["ToRevision"].AsInt, false);
							if (table != null)
							{
								table.ToRevision = dr["ToRevision"].AsInt;
								reloadedTable[table.ID.ToString() + table.FromRevision.ToString()] = table;
							}
						}
					}
				}
				using (TDataReader dr = new TDataReader(delta.UpdateTable.CreateDataReader()))
				{
					while (dr.Read())
					{
						// An updated row is matched by Table_UID and its FromRevision. With no
						// match, a new definition is appended. With a match, the existing object
						// is reloaded in place, so references to it held elsewhere see the new
						// values.
						RepositoryTableDefine table = GetTable(dr["Table_UID"].AsGuid, dr["FromRevision"].AsInt, false);
						if (table == null)
						{
							//增加表
							table = new RepositoryTableDefine();
							table.Load(dr);
							Tables.Add(table);
						}
						else//否则更新字段
							table.Load(dr);
						reloadedTable[table.ID.ToString() + table.FromRevision.ToString()] = table;
					}
				}
			}
			// The same two passes follow for the field-definition table.
			delta = set.GetTable(GetFieldDefine());
			if (delta != null)//字段结构定义表有更改
			{
				if (delta.DeleteTable != null)//如果有删除
				{
					using (TDataReader dr = new TDataReader(delta.DeleteTable.CreateDataReader()))
					{
						while (dr.Read())
						{
							// GetFields tests the revision against the owning table's range, not
							// against the field's own range.
							RepositoryFieldDefine field = GetFields(dr["Field_UID"].AsGuid, dr["ToRevision"].AsInt);
							if (field != null)
							{
								field.ToRevision = dr["ToRevision"].AsInt;
								// Fields hold no reference to their table, so the owning table is
								// found by scanning every table for this exact object. A field
								// shared by several table revisions marks all of them.
								foreach (RepositoryTableDefine table in Tables)
								{
									foreach (RepositoryFieldDefine f in table.Fields)
									{
										if (object.ReferenceEquals(field, f))
										{
											reloadedTable[table.ID.ToString() + table.FromRevision.ToString()] = table;
										}
									}
								}
							}
						}
					}
				}
				using (TDataReader dr = new TDataReader(delta.UpdateTable.CreateDataReader()))
				{
					while (dr.Read())
					{
						RepositoryFieldDefine field = GetFields(dr["Field_UID"].AsGuid, dr["FromRevision"].AsInt);
						if (field == null)//增加字段
						{
							field = new RepositoryFieldDefine();
							field.Load(dr);
							//根据FromRevision ToRevision判断
							foreach (RepositoryTableDefine table in Tables)
							{
								// The new field is added to every table revision with the same ID
								// whose range overlaps the field's range. For example, table
								// revisions 1..3 and 4..9 with a field of 3..5 both receive the
								// same field object.
								if (table.ID == field.Table_UID && IsRevisionInclude(table.FromRevision, table.ToRevision,
									field.FromRevision, field.ToRevision))
									table.Fields.Add(field);
							}

						}
						else//否则更新字段
							field.Load(dr);

						foreach (RepositoryTableDefine table in Tables)
						{
							foreach (RepositoryFieldDefine f in table.Fields)
							{
								if (object.ReferenceEquals(field, f))
									reloadedTable[table.ID.ToString() + table.FromRevision.ToString()] = table;
							}
						}
					}
				}
			}

			// Reordering runs only after all changes are applied, so a table touched several times
			// is reordered once, with its final field list.
			foreach (RepositoryTableDefine table in reloadedTable.Values)
			{
				table.ReorderField();
			}
		}

		/// <summary>
		/// True when the two inclusive ranges overlap. The three tests check, in turn, whether
		/// From1 lies in range 2, whether To1 lies in range 2, and whether From2 lies in range 1.
		/// For 1..3 against 3..5, To1=3 lies in 3..5, so the result is true. For 1..2 against 3..5,
		/// all three tests fail, so the result is false.
		/// </summary>
		public static bool IsRevisionInclude(int From1, int To1, int From2, int To2)
		{
			return ((From1 >= From2) && !(From1 > To2)) || ((To1 >= From2) && !(To1 > To2)) || ((From2 >= From1) && !(From2 > To1));
		}

		public static bool IsRevisionInclude(int Revision, int From, int To)
		{
			return ((Revision >= From) && !(Revision > To));
		}

		/// <summary>
		/// Returns the first matching field across all tables in list order, or null.
		/// </summary>
		private RepositoryFieldDefine GetFields(Guid Field_UID, int ToRevision)
		{
			foreach (RepositoryTableDefine table in Tables)
			{
				foreach (RepositoryFieldDefine field in table.Fields)
				{
					if (field.ID == Field_UID && ToRevision <= table.ToRevision && ToRevision >= table.FromRevision)
						return field;
				}
			}
			return null;
		}

		/// <summary>
		/// 通过表名来获取表的定义信息
		/// </summary>
		/// <param name="Table_name"></param>
		/// <returns></returns>
		internal RepositoryTableDefine GetTable(String Table_name, int ToRevision)
		{
			foreach (RepositoryTableDefine table in Tables)
			{
				// The name comparison ignores case. Unlike the Guid overload, this one never
				// returns null and throws when nothing matches.
				if ((String.Compare(table.Table_Name, Table_name, true) == 0) && ToRevision <= table.ToRevision&& ToRevision >= table.FromRevision)
				{
					return table;
				}
			}
			throw new MDAException("Not exists version table {0} of revision {1}", Table_name, ToRevision);
		}

		/// <summary>
		/// 获取某版本下所有的表结构
		/// </summary>
		/// <param name="Revision"></param>
		/// <returns></returns>
		public List<RepositoryTableDefine> GetTables(int Revision)
		{
			// Returns a new list sized for the worst case. The definition objects in it are the
			// cached ones, not copies.
			List<RepositoryTableDefine> lst = new List<RepositoryTableDefine>(Tables.Count);
			foreach (RepositoryTableDefine table in Tables)
			{
				//将该版本处于生命期内的表的定义列出来
				if (Revision >= table.FromRevision && Revision <= table.ToRevision)//判断表的产生，生命期
					lst.Add(table);
			}
			return lst;
		}
        #region IBaseObject 成员

        /// <summary>
        /// No and Name both read and write Software_Name, so setting either one changes both.
        /// </summary>
        public override string No
        {
            get
            {
                return Software_Name;
            }
            set
            {
                Software_Name = value;
            }
        }

        public override string Name
        {
            get
            {
                return Software_Name;
            }
            set
            {
                Software_Name = value;
            }
        }

        #endregion
    
        #region IBaseObjectProvider 成员

        public static IProvider<Guid> Provider
        {
            get
            {
                // All lookups below go through the factory of the shared builder instance.
                return SoftwareDefineBuilder.Current.Factory;
            }
        }


        /// <summary>
        /// 以ID属性值为标识检索，检索出的对象应以 Current 保留
        /// </summary>
        /// <param name="Software_ID"></param>
        /// <returns></returns>
        public static SoftwareDefine GetByID(Guid Software_ID)
        {
            return (SoftwareDefine)Provider[Software_ID, true];
        }
        /// <summary>
        /// 以ID属性值为标识检索，检索出的对象应以 Current 保留
        /// </summary>
        /// <param name="checkExits"></param>
        /// <returns></returns>
        public static SoftwareDefine GetByID(Guid Software_ID, bool checkExits)
        {
            return (SoftwareDefine)Provider[Software_ID, checkExits];
        }
        /// <summary>
        /// 以Name属性值为标识检索，检索出的对象应以 Current 保留
        /// </summary>
        /// <param name="checkExits"></param>
        /// <returns></returns>
        public static SoftwareDefine GetByName(string SoftwareName, bool checkExits)
        {
            // Uses the same provider indexer, keyed by the name string instead of the Guid.
            return (SoftwareDefine)Provider[SoftwareName, checkExits];
        }
        #endregion
        #region IDisposable 成员

        /// <summary>
        /// Does nothing, so the cached Tables stay in memory.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }

    public class SoftwareDefineBuilder : BaseObjectBuilder<Guid, SoftwareDefine>
    {
        /// <summary>
        /// The single builder instance that Provider reads from.
        /// </summary>
        internal static SoftwareDefineBuilder Current = new SoftwareDefineBuilder();
    }

}
