/*
 * Hands out one TableUpdateContext per table name for a single entity save. The context is created
 * on first request from the owner's table adapter, the entity context and any extra parameters
 * stored for that table. It is then cached in Params, so later requests for that name return the
 * same object.
 */
using Welroren.MDA.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welroren.MDA.Base
{
	/// <summary>
	/// 表的保存上下文
	/// </summary>
	public class TableUpdateContextList
    {
		[NonSerialized]
		private ParamContextList _SaveTableParams;

		private Dictionary<string, TableUpdateContext> _Params;
		/// <summary>
		/// 获取或者设置保存参数
		/// </summary>
		public Dictionary<string, TableUpdateContext> Params
        {
			get { return _Params; }
			private set { _Params = value; }
		}

		private EntityUpdateContext _EntityContext;

		public EntityUpdateContext EntityContext
        {
			get { return _EntityContext; }
			private set { _EntityContext = value; }
		}

		private IEntityServer _Owner;

		public IEntityServer Owner
        {
			get { return _Owner; }
			private set { _Owner = value; }
		}

		public TableUpdateContextList(EntityUpdateContext EntityContext, IEntityServer Owner)
        {
			this.EntityContext = EntityContext;
			this.Owner = Owner;
			this.Params  = new Dictionary<string, TableUpdateContext>();
		}

		/// <summary>
		/// The parameter list is built from EntityContext.TableParamDatas on first use only; a
		/// table with no entry gets null as its extra parameters.
		/// </summary>
		private ParamContext GetExParam(string TableName)
        {
			if (_SaveTableParams == null)
				_SaveTableParams = new ParamContextList(EntityContext.TableParamDatas, ParamDirection.All);

			ParamContext Result = null;
			_SaveTableParams.TryGetValue(TableName, out Result);
			return Result;
		}

		public TableUpdateContext this[string TableName]
        {
			get
            {
				TableUpdateContext ctx = null;
				if (!this.Params.TryGetValue(TableName, out ctx))
				{
					ParamContext extra = GetExParam(TableName);

					// Owner must have an adapter under this name; the context is cached only after
					// its construction succeeds.
					MDTableAdapter td = Owner.Tables[TableName];
					ctx = new TableUpdateContext(td, EntityContext, extra);
					this.Params.Add(TableName, ctx);
				}
				return ctx;
			}
		}
    }
}
