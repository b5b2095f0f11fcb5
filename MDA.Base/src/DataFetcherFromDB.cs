/*
 * Attaches to a table adapter as a plugin and answers its fetch and where-building events with SQL
 * run on the owner's connection. Activate subscribes four handlers and Deactivate removes them.
 * Each fetch handler returns early if the context is cancelled, already done, or of a fill type it
 * does not serve. Otherwise it builds SQL from Define and the owner's original table name and
 * stores the result on the context. The where handler turns conditions on related tables into
 * nested subqueries that climb the master chain back to the owner. Build creates an instance only
 * for normal tables and views.
 */
using System;
using System.Text;
using Welroren.MDA.Utils;
using System.Data;

namespace Welroren.MDA.Base
{
	public class DataFetcherFromDB : BasePlugin_TableAdapter
	{

		 
		/// <summary>
		/// Every fetch handler builds its SQL from this definition. Build sets it, while the public
		/// constructors leave it null until it is assigned.
		/// </summary>
		public EntityTableDefine Define { get; set; }

		protected override void Activate()
		{
			base.Activate();
			Owner.DoFetchData += new System.EventHandler<EntityFetchContext>(Owner_DoFetchData);
			Owner.DoFetchCount+=new System.EventHandler<EntityFetchContext>(Owner_DoFetchCount);
			Owner.DoFetchRefreshInfo+=new System.EventHandler<EntityFetchContext>(Owner_DoFetchRefreshInfo);
			Owner.DoingWhereGet += new EventHandler<WhereBuildContext>(Owner_WhereBuild);
		}

		/// <summary>
		/// A TWhereInfo whose table name is empty or equals the owner's gets no result here. Only
		/// conditions on other tables become subqueries.
		/// </summary>
		void Owner_WhereBuild(object sender, WhereBuildContext e)
		{
			if (e.Item is TWhereInfo)
			{
				TWhereInfo info = e.Item as TWhereInfo;
				string TableAliasName = info.TableName;
				if (string.IsNullOrEmpty(TableAliasName) || TStringHelper.Equal(TableAliasName, Owner.TableName))
					return;
				// The alias must name a table of the same entity server. Otherwise the failure is
				// reported through TUtility.TrigFalse.
				MDTableAdapter aTable = Owner.EntityServer.Tables[TableAliasName];
				if (aTable == null)
					TUtility.TrigFalse("table {0} not exists", TableAliasName);

				e.Result = AsSubWhere(aTable, info, Owner);
			}
			else if (e.Item is TFieldWhereItem)
			{
				TFieldWhereItem info = e.Item as TFieldWhereItem;
				MDFieldAdapter field = Owner.GetField(info.FieldName);
				// An unknown field name yields a null result instead of an error.
				e.Result = field == null ? null : field.GetSql(info); 
			}
			else if (e.Item is TRefreshWhereItem)
			{
				StringBuilder sb = new StringBuilder();

				// The condition keeps rows newer than the last refresh. For a timestamp expression
				// T.TS and MaxTimestamp 500 it gives "(T.TS>500)"; with no timestamp field it
				// gives an empty string.
				RecordRefreshInfo RefreshInfo = ((TRefreshWhereItem)e.Item).RefreshInfo;
				if (Owner.TDefine.TimestampField != null)
					sb.Append(string.Format("{0}>{1}", Owner.TDefine.TimestampField.GetSQLExpression(Owner), RefreshInfo.MaxTimestamp));
				e.Result = sb.Length == 0 ? string.Empty : string.Format("({0})", sb);
			}
		}

		/// <summary>
		/// Walks from the referenced table up through MasterTable until the master is the owner.
		/// Each level's subquery is inserted in front and one ")" is appended. For owner O, A's
		/// master B and B's master O, the first pass gives "B.k in (select A.k ... &lt;info&gt;)".
		/// The second pass prefixes "O.k in (select B.k ... where ", nesting A's condition inside
		/// B's query.
		/// </summary>
		private static string AsSubWhere(MDTableAdapter aTable, TWhereInfo info, MDTableAdapter mTable)
		{
			MDTableAdapter e = aTable;
			MDTableAdapter m = e.MasterTable;
			StringBuilder sb = new StringBuilder();

			for (; ; ) //loop in
			{

				// A null master means the chain ended without reaching the owner table.
				if (m == null)
					TUtility.TrigFalse("table {0}'s master is null", e.TableName);
				bool isMultiFields = false;
				// Only the innermost table carries the caller's own condition. Outer levels only
				// link detail fields to master fields.
				string exp = AsSubWhere(e, e == aTable ? info : null, out isMultiFields);
				if (e != aTable)
					exp += isMultiFields ? " and " : " where ";
				sb.Insert(0, exp);
				sb.Append(")");
				if (m == mTable)
				{
					break;
				}
				e = e.MasterTable;
				m = e == null ? null : e.MasterTable;
			}

			return sb.ToString();
		}

		/// <summary>
		/// Builds one level without its closing parenthesis, which the caller appends. One key pair
		/// becomes "master in (select detail ...". Several pairs become a correlated "exists
		/// (select * ... where detail = master and ..." clause. Both field lists must be non-null
		/// and have the same length.
		/// </summary>
		private static string AsSubWhere(MDTableAdapter table, TWhereInfo info, out bool isMultiFields)
		{
			isMultiFields = false;
			string[] pf = TStringHelper.Split(table.DetailFields, true);
			string[] mf = TStringHelper.Split(table.MasterFields, true);
			if (pf == null || mf == null || pf.Length != mf.Length)
				TUtility.TrigFalse("MasterFields {0} & DetailFields {1} error", table.MasterFields, table.DetailFields);
			EntityFetchServerContext esc = new EntityFetchServerContext(table, "*", null);
			TSqlBuilder sb = esc.GetSQLBuild(table.Define, table, table.OrgTableName);
			if (info != null)
				sb.AddUserWhere(info.GetWhere(table));
			if (pf.Length == 1)
			{
				sb.UserFields = table.GetField(pf[0]).NameSql;
				return string.Format("{0} in ({1}", table.MasterTable.GetField(mf[0]).NameSql, sb.Sql);
			}
			else
			{
				isMultiFields = true;
				for (int i = 0; i < mf.Length; i++)
				{
					MDFieldAdapter master = table.MasterTable.GetField(mf[i]);
					// The exists form refers to master columns by alias inside the detail query.
					// So each master field needs an alias, and it must not match an alias already
					// used inside the detail table.
					if (master.TableAlias == "")
						TUtility.TrigFalse("Master field {0}'s TableAlias is null", master.FieldName);
					else
						if (table.InnerAlias.FindMap(master.TableAlias) != null)
							TUtility.TrigFalse("Master TableAlias {0} replicate with Detail TableAlias", master.TableAlias);
				}
				StringBuilder sw = new StringBuilder();
				for (int i = 0; i < pf.Length; i++)
				{
					if (i > 0)
						sw.Append(" and ");
					sw.AppendFormat("{0} = {1}", table.GetField(pf[i]).NameSql, table.MasterTable.GetField(mf[i]).NameSql);
				}
				sb.AddUserWhere(sw.ToString());
				sb.UserFields = "*";
				// isMultiFields is true here because the exists query already has a where clause.
				// The caller therefore joins the next level with " and " instead of " where ".
				return string.Format("exists ({0}", sb.Sql);
			}



		}

		protected override void Deactivate()
		{
			Owner.DoFetchData-=new System.EventHandler<EntityFetchContext>(Owner_DoFetchData);
			Owner.DoFetchCount-=new System.EventHandler<EntityFetchContext>(Owner_DoFetchCount);
			Owner.DoFetchRefreshInfo-=new System.EventHandler<EntityFetchContext>(Owner_DoFetchRefreshInfo);
			Owner.DoingWhereGet -= new EventHandler<WhereBuildContext>(Owner_WhereBuild);
			base.Deactivate();
		}

		/// <summary>
		/// Gets the row count and the largest timestamp in one query, using 0 when the table has no
		/// timestamp field. It sets RefreshInfo and RecordCount but does not mark the context done.
		/// </summary>
		private void Owner_DoFetchRefreshInfo(object sender, EntityFetchContext e)
		{
			if (e.Cancel)
				return;
			if (e.IsDone)
				return;

			if (e.FillType != MDTableFetchDataType.RefreshInfo)
				return;
			TSqlBuilder sb = e.GetSQLBuild(Define, e.TableAdapter,Owner.OrgTableName);
			sb.Title = "Fetch Refresh :" + Define.ToString();
			sb.UserFields = "count(*) as RecCount, " + (Owner.TDefine.TimestampField == null ? "0" : "max(" + Owner.TDefine.TimestampField.GetSQLExpression(Owner) + ")") + " as Timestamp";
			object[] values = DBHelper.ExecuteScalars(Owner.Connection, sb.Sql, e);
			int RecCount = TConvert.ToInt(values[0]);
			long Timestamp = TConvert.ToTimestamp(values[1]);
			e.RefreshInfo = new RecordRefreshInfo(RecCount, Timestamp, DateTime.Now);
			e.RecordCount = RecCount;
		}

		
		private void Owner_DoFetchCount(object sender, EntityFetchContext e)
		{
			if (e.Cancel)
				return;
			if (e.IsDone)
				return;


			if (e.FillType != MDTableFetchDataType.Count)
				return;


			TSqlBuilder sb = e.GetSQLBuild(Define, e.TableAdapter,Owner.OrgTableName);
			sb.Title = "Fetch Count :" + Define.ToString();
			sb.UserFields = "count(*)";
			// The command is disposed as soon as the scalar count has been read.
			using (System.Data.Common.DbCommand cmd = GetCommand(Owner.Connection, System.Data.CommandType.Text, sb.Sql, e))
			{
				e.RecordCount = TConvert.ToInt(cmd.ExecuteScalar());
			}
			e.IsDone = true;
		}

		/// <summary>
		/// Disposes the command after the fill. The default "Table" result is mapped to the owner's
		/// table name, so rows land in the DataSet table of that name. Key schema is added only
		/// when onlySchema is true, and the only call here passes false.
		/// </summary>
		private void FetchDataInner(System.Data.Common.DbCommand cmd, System.Data.DataSet ds, bool onlySchema)
		{
			using (cmd)
			using (System.Data.Common.DbDataAdapter OraDa = Owner.Connection.CreateDataAdapter())
			{
				OraDa.SelectCommand = cmd;
				if (onlySchema)
					OraDa.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				OraDa.TableMappings.Add("Table", Owner.TableName);
				OraDa.Fill(ds);
			}
		}

		/// <summary>
		/// Input parameters come from the fetch context, so placeholders in the SQL must have
		/// matching values there.
		/// </summary>
		private static System.Data.Common.DbCommand GetCommand(TConnection DB, System.Data.CommandType SqlType, string Sql, ParamContext e)
		{
			System.Data.Common.DbCommand cmd = DB.CreateCommand(null, Sql);
			cmd.CommandType = SqlType;
			DBHelper.BindParams(cmd, e, ParamDirection.Input);
			return cmd;
		}

		/// <summary>
		/// Serves only full and paged fetches. Count and refresh requests are left to the other
		/// handlers.
		/// </summary>
		private void Owner_DoFetchData(object sender, EntityFetchContext e)
		{
			if (e.Cancel)
				return;
			if (e.IsDone)
				return;

			if (e.FillType != MDTableFetchDataType.All && e.FillType != MDTableFetchDataType.Page)
				return;


			TSqlBuilder sb = e.GetSQLBuild(Define, e.TableAdapter,Owner.OrgTableName);
			sb.Title = "Fetch Data :" + Define.ToString();
			// a fetch that names no order of its own gives the rows in the order of the table's order fields (FieldOrder_Code)
			if (string.IsNullOrEmpty(sb.UserOrder))
				sb.UserOrder = Owner.GetHelper().GetSortFields();
			FetchDataInner(GetCommand(Owner.Connection, System.Data.CommandType.Text, sb.Sql, e), e.ResultDataSet, false);

			//如果需要最大行编号则直接取、否则将取最大行编号的动作放到客户端进行
			if (e.RecordInfo.ReqTimestamp)
				e.MaxTimestamp = Owner.Connection.GetMaxTimeStamp(Owner.Connection.DBName);

			// The page count is a ceiling division that runs a separate count through
			// Owner.FetchCount. For example, 45 rows at 20 per page gives 2 full pages plus 1
			// partial page, so 3. A page size of 0 gives 0.
			if (e.RecordInfo.ReqPageCount)
			{
				int recordCount = Owner.FetchCount(e.WhereInfo);
				int pageCount = 0;
				if (e.RecordInfo.Count != 0)
				{
					pageCount = recordCount / e.RecordInfo.Count;
					if (recordCount % e.RecordInfo.Count > 0)
						pageCount++;
				}
				e.PageCount = pageCount;
			}
			 
			 
			e.IsDone = true;

		}

		public DataFetcherFromDB()
		{

		}

		public DataFetcherFromDB (MDTableAdapter sender) : base(sender)
		{
		}

		private DataFetcherFromDB(MDTableAdapter sender, EntityTableDefine define): base(sender)
		{
			this.Define = define;
		}

		/// <summary>
		/// Returns null for any other table type, so callers must be ready for no fetcher. The new
		/// instance takes the adapter's own Define.
		/// </summary>
		public static DataFetcherFromDB Build(MDTableAdapter sender)
		{
			if ((sender.TDefine.TableType_Code == TableDefineCode.Normal) || (sender.TDefine.TableType_Code == TableDefineCode.View))
			{
				return new DataFetcherFromDB(sender, sender.Define);
			}
			return null;
		}
	}
}
