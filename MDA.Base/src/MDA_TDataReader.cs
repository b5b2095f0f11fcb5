/*
 * Wraps an IDataReader as a read-only record context, so that fields of the current row can be
 * read by column name or by position. It is built either from a connection and a DataSet, whose
 * reader it creates, or from an external reader with no connection. Field lookups return
 * ReaderField objects that remember a name or an index, and GetFieldValue reads the value through
 * the reader's indexer. Table, definition, parent and update operations throw.
 * TDataReaderWithParent adds an optional parent record.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;


namespace Welroren.MDA.Base
{
    /// <summary>
    /// 表示一个从数据库里面执行SQL语句之后得到的记录。
    /// </summary>
	public class TDataReader : BaseRecContext, IDisposable
	{
        private readonly IDataReader _Reader;
		private readonly TConnection _DB;

        /// <summary>
        /// 该Reader使用的DB，如果为null，则表示外部提供的Reader
        /// </summary>
		public TConnection DB
		{
			get { return this._DB; }
		}

        /// <summary>
        /// 数据源
        /// </summary>
		public IDataReader Reader
		{
			get { return this._Reader; }
		}

		#region 构造函数
        /// <summary>
        /// 根据DB和数据集构造一个查询对象
        /// </summary>
		public TDataReader(TConnection DB, DataSet aDataSet)
		{
			this._DB = DB;
			// DataSet.CreateDataReader reads the set's tables in order, and NextResult moves on to
			// the next table.
			_Reader = aDataSet.CreateDataReader();
		}

		public TDataReader(IDataReader Reader)
		{
			this._DB = null;
			this._Reader = Reader;
		}
		#endregion

        /// <summary>
        /// 读取记录
        /// </summary>
		public bool Read()
		{
			return Reader.Read();
		}

		public bool NextResult()
		{
			return Reader.NextResult();
		}

		#region IDisposable Members

		/// <summary>
		/// Disposes the reader and, when set, the connection; with the external-reader constructor
		/// DB is null, so only the reader is disposed.
		/// </summary>
		public void Dispose()
		{
            if (Reader != null)
                Reader.Dispose();
            if (DB != null)
                DB.Dispose();
		}

		#endregion

		protected override RecField GetField(FieldDefine define)
		{
			throw new MDAException("e doest not support");
		}

		protected override RecField GetField(string fieldName)
		{
			return new ReaderField(this, fieldName);
		}

        protected override RecField GetField(int index)
        {
            return new ReaderField(this, index);
        }
        protected override RecContextList GetTables(string tableName)
		{
			throw new MDAException("e doest not support");
		}

        public override string TableName
        {
            get { return "DataReader"; }
        }

        protected override TableDefine GetDefine()
		{
			throw new MDAException("e doest not support");
		}

        protected override bool CheckField(string name)
        {
            try
            {
                // The IDataReader name indexer throws for an unknown column, and that exception is
                // how a missing field is detected here.
                object value = Reader[name];
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

		protected override IRecContext GetParent()
		{
			throw new MDAException("e doest not support");
		}

		public override object GetFieldValue(RecField Field)
		{
            ReaderField field = Field as ReaderField;
            // ColumnNo stays -1 for fields created by name, so -1 selects the name lookup; Field
            // must be a ReaderField, since the cast result is used directly.
            if (field.ColumnNo == -1)
                return Reader[field.ColumnName];
            else
                return Reader[field.ColumnNo];
		}

		public override void SetFieldValue(RecField Field, object value)
		{
			throw new Exception("Does not support update for this e");
		}

		public override object Owner
		{
			get { return this._Reader; }
		}
    }

    public class TDataReaderWithParent : TDataReader
    {
        public IRecContext ParentRec
        {
            get { return m_ParentRec; }
            set { m_ParentRec = value; }
        }
        private IRecContext m_ParentRec;

        public TDataReaderWithParent(IRecContext ParentRec, IDataReader Reader)
            : base(Reader)
        {
            this.ParentRec = ParentRec;
        }

        protected override IRecContext GetParent()
        {
            // Without a parent this falls back to the base call, which throws MDAException.
            if (ParentRec != null)
                return ParentRec;
            else
                return base.GetParent();

        }
    }

    class ReaderField : RecField
    {
        protected TDataReader _Rec;
        protected string _FieldName;
        /// <summary>
        /// -1 marks a field created by name; a field created by index keeps _FieldName null, so its
        /// FieldName is null.
        /// </summary>
        protected int _FieldNo = -1;
        public ReaderField(TDataReader Rec, string fieldName)
        {
            this._Rec = Rec;
            this._FieldName = fieldName;
        }

        public ReaderField(TDataReader Rec, int FieldNo)
        {
            this._Rec = Rec;
            this._FieldNo = FieldNo;
        }
        public string ColumnName
        {
            get { return _FieldName; }
        }
        public int ColumnNo
        {
            get { return _FieldNo; }
        }
        #region IField 成员

        public override IRecContext GetRecord()
        {
            return _Rec;
        }

        #endregion

        #region IFieldAccess 成员

        protected override FieldDefine GetDefine()
        {
            // Reader columns have no field definition, and IsModified is always false because
            // values can never be set.
            return null;
        }

        public override string FieldName
        {
            get { return ColumnName; }
        }

        public override bool IsModified
        {
            get { return false; }
        }

        #endregion
    }
}
