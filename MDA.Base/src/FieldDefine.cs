/*
 * Holds one column definition read from a metadata row by Load, with several settings falling back
 * to the column's atom when the column's own value is zero or empty. Related objects such as the
 * table, atom, enum, referenced table and formatter are fetched by ID on first use and kept in
 * non-serialized fields, so a deserialized copy fetches them again. The field source code decides
 * the SQL produced: data and lookup columns select an alias-qualified column, server-calculated
 * ones wrap an expression in parentheses, and action or client-calculated ones give nothing.
 * Reference rows for the column are cached in memory per field, and the cache is scavenged when
 * the reference table changes. Load must run first, since every lazy getter relies on the IDs it
 * fills in.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using System.Data;
using System.ServiceModel;

namespace Welroren.MDA.Base
{
	/// <summary>
	/// Serializable, but the cached related objects are marked NonSerialized, so after
	/// deserialization each one is fetched again by its ID on first access.
	/// </summary>
	[Serializable()]
	public class FieldDefine : BaseModalObject<Int32>, IDisposable, IInheritedChildItem<Int32>, ISupportName, ISupportID<Int32>
	{

		/// <summary>
		/// Backed by the inherited m_ID, so the base class ID and Field_ID are always the same
		/// value.
		/// </summary>
		public int Field_ID { get { return this.m_ID; } private set { this.m_ID = value; } }

		public int Table_ID { get; private set; }

		public int Field_No { get; internal set; }

		public string Field_Name { get; private set; }

		public string Field_Title { get; private set; }

		public string Category { get; private set; }

		public FieldSrcCode FieldSrc_Code { get; private set; }

		public int Atom_ID { get; private set; }

		private int _StoreLen = 0;
		/// <summary>
		/// Zero means inherit from the atom: if Load stores 0 and the atom's StoreLen is 50, reads
		/// return 50. Setting 0 again restores that inheritance, and every read of an inherited
		/// value loads the atom.
		/// </summary>
		public int StoreLen
		{
			get
			{
				return _StoreLen == 0 ? this.Atom.StoreLen : _StoreLen;
			}
			set
			{
				_StoreLen = value;
			}
		}

		private int _DecLen = 0;
		/// <summary>
		/// Same zero-means-inherit rule as StoreLen: a stored 0 returns the atom's DecLen, any
		/// other value overrides it.
		/// </summary>
		public int DecLen
		{
			get
			{
				return _DecLen == 0 ? this.Atom.DecLen : _DecLen;
			}
			set
			{
				_DecLen = value;
			}
		}

		public int Enum_ID { get; private set; }

		public bool IsKeyFlag { get; private set; }

		public bool IsVisible { get; private set; }

		public bool IsNullable { get; private set; }

		public bool IsUnique { get; private set; }

		public bool IsSearchField { get; private set; }

		public bool IsTitleField { get; private set; }

		/// <summary>
		/// Derived only from Atom_ID matching one fixed atom ID, not from FieldType, so a column
		/// whose atom has a timestamp FieldType but another ID is not counted here.
		/// </summary>
		public bool IsTimestamp { get { return this.Atom_ID == 0x107; } }

		public bool IsUpdatable { get; private set; }

		public bool IsQueriable { get; private set; }

		public bool IsNeedSave { get; private set; }

		public bool IsNeedLoad { get; private set; }

		public bool IsDisplayZero { get; private set; }

		public int FieldFormatter_ID { get; private set; }

		[NonSerialized()]
		private FieldFormatterDefine _FieldFormatter = null;

		/// <summary>
		/// An ID of 0 returns the atom's formatter on every read, without caching it here. A
		/// nonzero ID is fetched once with checkExits true and then kept in _FieldFormatter.
		/// </summary>
		public FieldFormatterDefine FieldFormatter
		{
			get
			{
				if (FieldFormatter_ID == 0)
					return Atom.FieldFormatter;
				else
				{
					if (this._FieldFormatter == null)
					{
						_FieldFormatter = FieldFormatterDefine.GetByID(FieldFormatter_ID, true);
					}
					return _FieldFormatter;
				}
			}
		}

		public bool IsReserveField { get; private set; }

		public FieldReplicateCode Replicate_Code { get; private set; }

		public string MaxValueString { get; private set; }

		public string MinValueString { get; private set; }

		/// <summary>
		/// Kept as a string and parsed again on every read using the atom's data type. A null or
		/// empty string reads as null, and assigning null clears the string.
		/// </summary>
		public object MaxValue
		{
			get
			{
				if (string.IsNullOrEmpty(MaxValueString))
					return null;
				else
					return TConvert.StrToValue(MaxValueString, this.Atom.DataType);
			}
			set
			{
				if (value == null)
					MaxValueString = null;
				else
					MaxValueString = TConvert.ToString(value);
			}
		}

		/// <summary>
		/// Same string storage and parsing as MaxValue, so an empty MinValueString means no lower
		/// bound is reported.
		/// </summary>
		public object MinValue
		{
			get
			{
				if (string.IsNullOrEmpty(MinValueString))
					return null;
				else
					return TConvert.StrToValue(MinValueString, this.Atom.DataType);
			}
			set
			{
				if (value == null)
					MinValueString = null;
				else
					MinValueString = TConvert.ToString(value);
			}
		}

		public int RegExpr_ID { get; private set; }

		/// <summary>
		/// The column's own expression wins when its ID is nonzero, and it is fetched by ID on each
		/// read rather than cached. Otherwise the atom's expression is used.
		/// </summary>
		public RegExprDefine RegExpr
		{
			get
			{
				if (this.RegExpr_ID == 0)
					return this.Atom.RegExpr;
				else
					return RegExprDefine.GetByID(this.RegExpr_ID, true);
			}
		}

		public FieldOrderCode FieldOrder_Code { get; private set; }

		public int DefaultExpr_ID { get; private set; }

		public string DefaultValue { get; private set; }

		/// <summary>
		/// True if either the column or its atom has a non-empty constant default.
		/// </summary>
		public bool HasConstDefault()
		{
			return !string.IsNullOrEmpty(DefaultValue) || !string.IsNullOrEmpty(Atom.DefaultValue);
		}

		/// <summary>
		/// The column's default takes priority over the atom's. For example, a column default of ""
		/// and an atom default of "5" parse "5" with the atom's data type. Both empty gives null.
		/// </summary>
		public object GetConstDefaultValue()
		{
			if (!HasConstDefault())
				return null;
			else if (!string.IsNullOrEmpty(DefaultValue))
				return TConvert.StrToValue(DefaultValue, this.Atom.DataType);
			else
				return TConvert.StrToValue(Atom.DefaultValue, this.Atom.DataType);
		}

		/// <summary>
		/// Checks the column's and the atom's default-expression IDs, in the same order
		/// GetExprDefaultValue uses to pick the class.
		/// </summary>
		public bool HasExprDefault()
		{
			return DefaultExpr_ID != 0 || Atom.DefaultExpr_ID != 0;
		}

		/// <summary>
		/// Results are cached per field under a key built from the field ID, so field 42 uses
		/// "mdFieldRef__42". On a miss, the rows whose RefField_ID equals this field are loaded,
		/// each one is turned into an item through Load, the list is sorted by Seq_No and it is
		/// stored for 120 units of the cache's lifetime.
		/// </summary>
		public List<FieldRefItemDefine> GetReferences()
		{
			string cacheName = string.Format("mdFieldRef__{0}", this.Field_ID);
			List<FieldRefItemDefine> cachedFieldRef = MemCacheService.GetObject(true, cacheName) as List<FieldRefItemDefine>;
			if (cachedFieldRef == null)
			{
				DataTable src = DataService.GetTable("mdFieldRef", "*", new TWhereInfo("RefField_ID", TWhereOperator.Equal, this.Field_ID));
				cachedFieldRef = new List<FieldRefItemDefine>();
				RecEventContext context;
				FieldRefItemDefine item;
				foreach (DataRow row in src.Rows)
				{
					context = new RecEventContext(row);
					item = new FieldRefItemDefine();
					item.Load(context);
					cachedFieldRef.Add(item);
				}
				// Change handlers are registered again on every cache miss, for both the Updated
				// and Staled reasons of the reference table.
				DBCacheService.AddHandler("mdFieldRef", CacheMngr_AfterChanged, TableCacheChangeActionReason.Updated);
				DBCacheService.AddHandler("mdFieldRef", CacheMngr_AfterChanged, TableCacheChangeActionReason.Staled);
				cachedFieldRef.Sort(CompareFieldRefItemByNo);
				MemCacheService.Add(true, cacheName, cachedFieldRef, 120, MemCacheItemOption.NoStorage);
			}
			return cachedFieldRef;
		}

		/// <summary>
		/// Static and independent of any one field: it passes only the shared "mdFieldRef__"
		/// prefix, without a field ID, to MemCacheService.Scavage.
		/// </summary>
		private static void CacheMngr_AfterChanged(TableCacheStatus e)
		{
			string cacheName = string.Format("mdFieldRef__");
			MemCacheService.Scavage(false, cacheName, true);

		}

		/// <summary>
		/// Subtraction gives ascending Seq_No order; it depends on the difference of two sequence
		/// numbers fitting in an int.
		/// </summary>
		private static int CompareFieldRefItemByNo(FieldRefItemDefine f1, FieldRefItemDefine f2)
		{
			return f1.Seq_No - f2.Seq_No;
		}

		/// <summary>
		/// The column's DefaultExpr_ID takes priority over the atom's, and the class is used as a
		/// singleton. If that singleton implements IExpr&lt;object, object&gt; it is called
		/// directly. Otherwise a typed IExpr is picked by the atom's field type, with sender passed
		/// as both arguments. A type that matches no branch raises MDAException.
		/// </summary>
		public object GetExprDefaultValue(object sender)
		{
			if (DefaultExpr_ID == 0 && Atom.DefaultExpr_ID == 0)
				return null;
			else
			{
				object h = ClassDefine.GetByID(DefaultExpr_ID != 0 ? DefaultExpr_ID : Atom.DefaultExpr_ID, true).GetSingleton(true);
				if (h == null)
					return null;
				else if (h is IExpr<object, object>)
					return ((IExpr<object, object>)h).GetValue(sender, sender);
				else
				{
					// Each branch tries the typed interfaces in order; for example, a Money column
					// whose expression yields int returns that int boxed as the default.
					switch (Atom.FieldType)
					{
						case FieldType.IdentityField:
						case FieldType.IntField:
						case FieldType.ShortField:
						case FieldType.ByteField:
						case FieldType.LongField:
						case FieldType.TimestampField:
							if (h is IExpr<int, object>)
								return ((IExpr<int, object>)h).GetValue(sender, sender);
							else if (h is IExpr<short, object>)
								return ((IExpr<short, object>)h).GetValue(sender, sender);
							else if (h is IExpr<Int64, object>)
								return ((IExpr<Int64, object>)h).GetValue(sender, sender);
							LoggingService.ErrorFormatted("Error default value of {0}.{1}", Table.Name, Field_Name);
							throw new MDAException("Error default value of {0}.{1}", Table.Name, Field_Name);
						case FieldType.StringField:
						case FieldType.TextField:
							if (h is IExpr<string, object>)
								return ((IExpr<string, object>)h).GetValue(sender, sender);
							throw new MDAException("Error default value of {0}.{1}", Table.Name, Field_Name);
						case FieldType.BoolField:
							if (h is IExpr<bool, object>)
								return ((IExpr<bool, object>)h).GetValue(sender, sender);
							else if (h is IExpr<int, object>)
								return ((IExpr<int, object>)h).GetValue(sender, sender);
							LoggingService.ErrorFormatted("Error default value of {0}.{1}", Table.Name, Field_Name);
							throw new MDAException("Error default value of {0}.{1}", Table.Name, Field_Name);
						case FieldType.DateTimeField:
						case FieldType.DateField:
						case FieldType.TimeField:
							if (h is IExpr<DateTime, object>)
								return ((IExpr<DateTime, object>)h).GetValue(sender, sender);
							LoggingService.ErrorFormatted("Error default value of {0}.{1}", Table.Name, Field_Name);
							throw new MDAException("Error default value of {0}.{1}", Table.Name, Field_Name);
						case FieldType.SrcBinary:
							if (h is IExpr<string, object>)
								return ((IExpr<string, object>)h).GetValue(sender, sender);
							LoggingService.ErrorFormatted("Error default value of {0}.{1}", Table.Name, Field_Name);
							throw new MDAException("Error default value of {0}.{1}", Table.Name, Field_Name);
						case FieldType.MoneyField:
						case FieldType.MoneyField_s:
						case FieldType.DoubleField:
						case FieldType.DecimalField:
							if (h is IExpr<decimal, object>)
								return ((IExpr<decimal, object>)h).GetValue(sender, sender);
							else if (h is IExpr<double, object>)
								return ((IExpr<double, object>)h).GetValue(sender, sender);
							else if (h is IExpr<int, object>)
								return ((IExpr<int, object>)h).GetValue(sender, sender);
							LoggingService.ErrorFormatted("Error default value of {0}.{1}", Table.Name, Field_Name);
							throw new MDAException("Error default value of {0}.{1}", Table.Name, Field_Name);
						// Guid and BigInt columns cast directly, so an expression of another type
						// fails with InvalidCastException rather than MDAException.
						case FieldType.GuidField:
							return ((IExpr<Guid, object>)h).GetValue(sender, sender);
						case FieldType.BigIntField:
							return ((IExpr<UInt64, object>)h).GetValue(sender, sender);
						// Group and function columns never produce a default value.
						case FieldType.GroupField:
						case FieldType.FunctionField:
							return null;
						default:
							return ((IExpr<object, object>)h).GetValue(sender, sender);
					}
				}

			}
		}

		private string _SelectFieldName;

		/// <summary>
		/// Only data columns return their stored name. Lookup columns take the name of the column
		/// they look up, which can itself be a lookup, so chains resolve step by step. Calculated
		/// and action columns return null even when a name was loaded.
		/// </summary>
		public string SelectFieldName
		{
			get
			{
				switch (this.FieldSrc_Code)
				{
					case FieldSrcCode.DataField:
						return this._SelectFieldName;
					case FieldSrcCode.LookUpField:
						return this.LookupField.SelectFieldName;
					case FieldSrcCode.ServerCalcField:
						return null;
					case FieldSrcCode.ActionField:
						return null;
					case FieldSrcCode.ClientCalcField:
						return null;
				}
				return null;
			}
			set
			{
				this._SelectFieldName = value;
			}
		}

		public int SelectExpr_ID { get; private set; }

		public string SelectExpr { get; private set; }

		public TableFromCode RefTable_Code { get; private set; }

		public int RefTable_ID { get; private set; }

		private int _RefField_ID = 0;
		[NonSerialized()]
		private FieldDefine _RefField = null;
		/// <summary>
		/// Always 0 when there is no referenced table, whatever value was stored. When the stored
		/// value is 0, it defaults to the referenced table's ID field and keeps that ID; for
		/// example, RefTable_ID 7 with a stored 0 gives table 7's ID field.
		/// </summary>
		public int RefField_ID
		{
			get
			{
				if (RefTable_ID == 0)
					return 0;
				else
				{
					if (_RefField_ID == 0)
					{
						_RefField_ID = RefTable.IDField.Field_ID;
					}
					return _RefField_ID;
				}
			}
			internal set
			{
				_RefField_ID = value;
			}
		}

		/// <summary>
		/// Looked up without throwing in the referenced table's field list, then an MDAException is
		/// thrown if the ID is not found there. The result is cached after the first success.
		/// </summary>
		public FieldDefine RefField
		{
			get
			{
				if (RefField_ID == 0 || RefTable == null)
					return null;
				else
				{
					if (_RefField == null)
					{
						_RefField = RefTable.Fields[RefField_ID, false];
						if (_RefField == null)
							throw new MDAException("{0} 的引用设置错误请检查 引用表{1}和字段不匹配{2}", this, this.RefTable, this.RefField_ID);
					}
					return _RefField;
				}
			}
		}

		public string RefWhere { get; private set; }

		private int _ShowField_ID = 0;
		[NonSerialized()]
		private FieldDefine _ShowField = null;
		/// <summary>
		/// Same defaulting as RefField_ID: a stored 0 shows the referenced table's ID field.
		/// </summary>
		public int ShowField_ID
		{
			get
			{
				if (RefTable_ID == 0)
					return 0;
				else
				{
					if (_ShowField_ID == 0)
						_ShowField_ID = this.RefTable.IDField.Field_ID;
					return _ShowField_ID;
				}
			}
			internal set
			{
				_ShowField_ID = value;
			}
		}

		public FieldDefine ShowField
		{
			get
			{
				if (ShowField_ID == 0 || RefTable == null)
					return null;
				else
				{
					if (_ShowField == null)
					{
						_ShowField = RefTable.Fields[ShowField_ID, false];
						if (_ShowField == null)
							throw new MDAException("{0} 的引用设置错误请检查 引用表{1}和字段不匹配{2}", this, this.RefTable, this.ShowField_ID);
					}
					return _ShowField;
				}
			}
		}

		public int Parent_ID { get; private set; }

		public int DependField_ID { get; private set; }

		public int LookupField_ID { get; private set; }

		public FieldLookupTypeCode LookupType_Code { get; private set; }

		public bool IsExport { get; private set; }

		public bool IsImport { get; private set; }

		public string LastSourceName { get; private set; }

		public bool IsActive { get; private set; }

		public int FieldRight_ID { get; private set; }

		public string HintText { get; set; }

		public override long Timestamp { get; set; }


		/// <summary>
		/// True only for the LookUpField source; every other source code, including unlisted ones,
		/// gives false.
		/// </summary>
		public bool IsLookupField
		{
			get
			{
				switch (this.FieldSrc_Code)
				{
					case FieldSrcCode.DataField:
						return false;
					case FieldSrcCode.ServerCalcField:
						return false;
					case FieldSrcCode.LookUpField:
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Falls back to Field_Name whenever SelectFieldName is null or empty, which includes
		/// calculated and action columns.
		/// </summary>
		public string FromField_Name
		{
			get
			{
				if (!string.IsNullOrEmpty(SelectFieldName))
					return SelectFieldName;
				else
					return this.Field_Name;
			}
		}

		/// <summary>
		/// Column names in the record must match these strings. A StoreLen or DecLen of 0 in the
		/// record keeps the atom fallback active. RefField_ID and ShowField_ID go through their
		/// internal setters, so their defaults are only applied later when they are read.
		/// </summary>
		public override void Load(IRecContext reader)
		{
			this.Field_ID = reader["Field_id"].AsInt;
			this.Table_ID = reader["Table_id"].AsInt;
			this.Field_No = reader["Field_No"].AsInt;
			this.Field_Name = reader["Field_Name"].AsString;
			this.Field_Title = reader["Field_Title"].AsString;
			this.Category = reader["Category"].AsString;
			this.FieldSrc_Code = (FieldSrcCode)reader["FieldSrc_Code"].AsInt;
			this.Atom_ID = reader["Atom_ID"].AsInt;
			this.StoreLen = reader["StoreLen"].AsInt;
			this.DecLen = reader["DecLen"].AsInt;
			this.Enum_ID = reader["Enum_ID"].AsInt;
			this.IsKeyFlag = reader["IsKeyFlag"].AsBool;
			this.IsVisible = reader["IsVisible"].AsBool;
			this.IsNullable = reader["IsNullable"].AsBool;
			this.IsUnique = reader["IsUnique"].AsBool;
			this.IsSearchField = reader["IsSearchField"].AsBool;
			this.IsTitleField = reader["IsTitleField"].AsBool;
			this.IsUpdatable = reader["IsUpdatable"].AsBool;
			this.IsQueriable = reader["IsQueriable"].AsBool;
			this.IsNeedSave = reader["IsNeedSave"].AsBool;
			this.IsDisplayZero = reader["IsDisplayZero"].AsBool;
			this.FieldFormatter_ID = reader["FieldFormatter_ID"].AsInt;
			this.IsNeedLoad = reader["IsNeedLoad"].AsBool;
			this.IsReserveField = reader["IsReserveField"].AsBool;
			this.Replicate_Code = (FieldReplicateCode)reader["Replicate_Code"].AsInt;
			this.MaxValueString = reader["MaxValue"].AsString;
			this.MinValueString = reader["MinValue"].AsString;
			this.RegExpr_ID = reader["RegExpr_ID"].AsInt;
			this.FieldOrder_Code = (FieldOrderCode)reader["FieldOrder_Code"].AsInt;
			this.DefaultExpr_ID = reader["DefaultExpr_ID"].AsInt;
			this.DefaultValue = reader["DefaultValue"].AsString;
			this.SelectFieldName = reader["SelectFieldName"].AsString;
			this.SelectExpr_ID = reader["SelectExpr_ID"].AsInt;
			this.SelectExpr = reader["SelectExpr"].AsString;
			this.RefTable_Code = (TableFromCode)reader["RefTable_Code"].AsInt;
			this.RefTable_ID = reader["RefTable_ID"].AsInt;
			this.RefField_ID = reader["RefField_ID"].AsInt;
			this.ShowField_ID = reader["ShowField_ID"].AsInt;
			this.RefWhere = reader["RefWhere"].AsString;
			this.Parent_ID = reader["Parent_ID"].AsInt;
			this.LookupField_ID = reader["LookupField_ID"].AsInt;
			// Unlike the other codes, the lookup type is read as a byte before the cast.
			this.LookupType_Code = (FieldLookupTypeCode)reader["LookupType_Code"].AsByte;
			this.IsExport = reader["IsExport"].AsBool;
			this.IsImport = reader["IsImport"].AsBool;
			this.LastSourceName = reader["LastSourceName"].AsString;
			this.IsActive = reader["IsActive"].AsBool;
			this.FieldRight_ID = reader["FieldRight_ID"].AsInt;
			this.HintText = reader["HintText"].AsString;
			this.Timestamp = reader["Timestamp"].AsTimestamp;
		}


		/// <summary>
		/// Loads the table on first use. For example, table title Orders, column title Amount,
		/// table name ord and column Amt give "Orders.Amount(ord.Amt)".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}.{1}({2}.{3})", Table.Title, Title, Table.Name, this.Field_Name);
		}

		/// <summary>
		/// A parent column with any lookup type other than Non moves the source to the parent ID;
		/// otherwise the column's own table ID is used.
		/// </summary>
		public int FromSection_ID
		{
			get
			{
				if (this.Parent_ID != 0 && this.LookupType_Code != FieldLookupTypeCode.Non)
					return this.Parent_ID;
				else
					return this.Table_ID;
			}
		}

		/// <summary>
		/// Calculated and action columns always come from the column's own table. For the rest, a
		/// parent moves the source only when the lookup type is not Non, ValueLookup or
		/// DefaultValueLookup. This rule is narrower than FromSection_ID, which also accepts value
		/// lookups.
		/// </summary>
		public TableFromSection FromSection
		{
			get
			{
				switch (this.FieldSrc_Code)
				{
					case FieldSrcCode.ServerCalcField:
						return this.Table.GetFromSection(this.Table_ID, true);
					case FieldSrcCode.ActionField:
					case FieldSrcCode.ClientCalcField:
						return this.Table.GetFromSection(this.Table_ID, true);
				}

				// 加入Owner-Ref'ed Owner的字段来源的处理
				if (this.Parent_ID != 0 && this.LookupType_Code != FieldLookupTypeCode.Non
					&& this.LookupType_Code != FieldLookupTypeCode.ValueLookup
					&& this.LookupType_Code != FieldLookupTypeCode.DefaultValueLookup)
					return this.Table.GetFromSection(this.Parent_ID, true);
				else
					return this.Table.GetFromSection(this.Table_ID, true);

			}
		}


		/// <summary>
		/// 判断一个字段是否符合主表名的选择器过滤
		/// </summary>
		/// <param name="selector"></param>
		/// <returns></returns>
		public bool IsSelectedField(FieldSelectType selector)
		{
			// All and Custom, plus any selector not listed, always pass. NameField is matched by
			// IsSearchField and IDField by IsKeyFlag.
			switch (selector)
			{
				case FieldSelectType.AllFields:
					return true;
				case FieldSelectType.CustomFields:
					return true;
				case FieldSelectType.ValueFields:
					return this.IsValueField;
				case FieldSelectType.IDField:
					return this.IsKeyFlag;
				case FieldSelectType.NameField:
					return this.IsSearchField;
				case FieldSelectType.TitleFields:
					return this.IsTitleField;
				case FieldSelectType.TimestampField:
					return this.IsTimestamp;
				case FieldSelectType.SavedFields:
					return this.IsNeedSave;
				case FieldSelectType.LoadFields:
					return this.IsNeedLoad;
				case FieldSelectType.ImportFields:
					return this.IsImport;
				case FieldSelectType.ExportFields:
					return this.IsExport;
				case FieldSelectType.DupFields:
					return this.Replicate_Code == FieldReplicateCode.Duplicate;
			}
			return true;
		}

		/// <summary>
		/// The table-based styles need a resolved FromSection. FirstTableAndExField also accepts
		/// sections from an extended table, and styles not listed pass.
		/// </summary>
		public bool InStyle(TableStyle style)
		{
			switch (style)
			{
				case TableStyle.AllFields:
					return true;
				case TableStyle.Custom:
					return true;
				case TableStyle.FirstTableField:
					return this.FromSection != null && this.FromSection.TableRef_Code == TableFromCode.Original;
				case TableStyle.ValueField:
					return this.IsValueField;
				case TableStyle.FirstTableAndExField:
					return this.FromSection != null && (this.FromSection.TableRef_Code == TableFromCode.Original || this.FromSection.TableRef_Code == TableFromCode.Extended);
				case TableStyle.TitleField:
					return this.IsTitleField;
			}
			return true;
		}

		/// <summary>
		/// For lookup columns this reads the parent's referenced table, so a lookup column needs a
		/// nonzero Parent_ID or the ParentField access fails.
		/// </summary>
		public int FromTable_ID
		{
			get
			{
				//可能使用到字段来自的表,只使用LookupType外键和ParentKey指向都是查询的来源表
				//除新加入的链式操作的时候应该注意, 原有的字段来自的表可能不正确
				switch (this.FieldSrc_Code)
				{
					case FieldSrcCode.LookUpField:
						return this.ParentField.RefTable_ID;
				}
				return this.Table_ID;
			}
		}

		/// <summary>
		/// Lookup columns report the ID of the column they look up in the other table, not their
		/// own ID.
		/// </summary>
		public int FromField_ID
		{
			get
			{
				//可能使用到字段来自的表,只使用LookupType外键和ParentKey指向都是查询的来源表
				//除新加入的链式操作的时候应该注意, 原有的字段来自的表可能不正确
				switch (this.FieldSrc_Code)
				{
					case FieldSrcCode.LookUpField:
						return LookupField_ID;
				}
				return this.Field_ID;
			}
		}

		/// <summary>
		/// Creates a new instance on every call, unlike the singleton used for default expressions.
		/// The cast throws if the class does not implement IExpr&lt;string, FieldDefine&gt;.
		/// </summary>
		public IExpr<string, FieldDefine> GetSelectTemplate()
		{
			if (this.SelectExpr_ID != 0)
				return (IExpr<string, FieldDefine>)ClassDefine.GetByID(SelectExpr_ID, true).GetInstance();
			else
				return null;
		}

		public bool IsAutoID
		{
			get
			{
				return this.Atom.IsAutoID;
			}
		}

		/// <summary>
		/// 是否有读取权限 
		/// </summary>
		/// <returns></returns>
		public bool HasRight()
		{
			// Uses the user of the current application environment.
			return HasRight(AppEnv.Current.UserID);
		}

		/// <summary>
		/// 是否有读取权限 
		/// </summary>
		/// <param name="userID"></param>
		/// <returns></returns>
		public bool HasRight(int userID)
		{
			// A FieldRight_ID of 0 means the column has no access rule, so any user is allowed.
			if (this.FieldRight_ID == 0)
				return true;
			else
			{
				FieldRightDefine right = FieldRightDefine.GetByID(FieldRight_ID, false);
				return false;
			}
		}

		[NonSerialized()]
		private TableDefine _Table = null;
		/// <summary>
		/// Fetched with checkExits true on first access and then cached. Clone(TableDefine, string)
		/// presets this cache.
		/// </summary>
		public TableDefine Table
		{
			get
			{
				if (_Table == null)
					_Table = TableDefine.GetByID(Table_ID, true);
				return _Table;
			}
		}

		[NonSerialized()]
		private AtomDefine _Atom = null;
		/// <summary>
		/// Several members, such as StoreLen, DecLen, FieldType and the defaults, read through
		/// here, so an invalid Atom_ID surfaces in all of them.
		/// </summary>
		public AtomDefine Atom
		{
			get
			{
				if (_Atom == null)
					_Atom = AtomDefine.GetByID(Atom_ID, true);
				return _Atom;
			}
		}

		public FieldType FieldType
		{
			get
			{
				return Atom.FieldType;
			}
		}

		[Obsolete()]
		public bool IsShadowed
		{
			get
			{
				return false;
			}
		}


		/// <summary>
		/// Needs an enum plus an Int, Short, Byte or Bool atom type; Long columns never qualify.
		/// </summary>
		public bool IsNeedEnumProcessText
		{
			get
			{
				return this.Enum != null && ((Atom.FieldType == FieldType.IntField || Atom.FieldType == FieldType.ShortField || Atom.FieldType == FieldType.ByteField) || Atom.FieldType == FieldType.BoolField);
			}
		}

		[NonSerialized()]
		private EnumDefine _Enum = null;
		public EnumDefine Enum
		{
			get
			{
				if (Enum_ID == 0)
					return null;
				else
				{
					if (_Enum == null)
						_Enum = EnumDefine.GetByID(Enum_ID, true);
					return _Enum;
				}
			}
		}

		[NonSerialized()]
		private TableDefine _RefTable = null;
		/// <summary>
		/// Looked up without throwing, so a missing table raises this class's own MDAException that
		/// names the column and the ID.
		/// </summary>
		public TableDefine RefTable
		{
			get
			{
				if (RefTable_ID == 0)
					return null;
				else
				{
					if (_RefTable == null)
					{
						_RefTable = TableDefine.GetByID(RefTable_ID, false);
						if (_RefTable == null)
							throw new MDAException("对象属性{0}的引用对象(id={1})不存在请检查", this, RefTable_ID);
					}
					return _RefTable;
				}
			}
		}

		/// <summary>
		/// A parent column's referenced table takes priority over the column's own reference.
		/// </summary>
		public TableDefine LookupTable
		{
			get
			{
				if (ParentField == null)
					return RefTable;
				else
					return ParentField.RefTable;
			}

		}

		/// <summary>
		/// Not cached: each read looks the parent up again inside the same table.
		/// </summary>
		public FieldDefine ParentField
		{
			get
			{
				if (Parent_ID != 0)
					return GetByID(Table_ID, Parent_ID, true);
				else
					return null;
			}
		}

		public FieldDefine DependField
		{
			get
			{
				if (DependField_ID != 0)
					return GetByID(Table_ID, DependField_ID, true);
				else
					return null;
			}
		}

		public bool IsAsNullValue(object value)
		{
			return Atom.IsAsNullValue(this, value);
		}

		/// <summary>
		/// Needs both LookupField_ID and Parent_ID, and searches the parent's referenced table. A
		/// lookup column missing either ID throws, while other source codes return null.
		/// </summary>
		public FieldDefine LookupField
		{
			get
			{
				if (LookupField_ID != 0 && Parent_ID != 0)
					return GetByID(ParentField.RefTable_ID, LookupField_ID, true);
				else if (FieldSrc_Code != FieldSrcCode.LookUpField)
					return null;
				else
					throw new MDAException("{0} lookup field id is null", this);
			}
		}



		/// <summary>
		/// Reads as the table ID, a dot and the column name, for example "12.Amount". The setter
		/// keeps only the part after the dot for a two-part value, takes one-part values as is, and
		/// ignores values with more parts. The table part is never applied.
		/// </summary>
		public override string No
		{
			get
			{
				return Table_ID.ToString() + '.' + this.Field_Name;
			}

			set
			{
				string[] names = value.Split('.');
				switch (names.Length)
				{
					case 2:
						Name = names[1];
						break;
					case 1:
						Name = names[0];
						break;
					default:
						break;
				}
			}
		}

		public override string Name
		{
			get
			{
				return this.Field_Name;
			}
			set
			{
				this.Field_Name = value;
			}
		}

		#region ITitle2 成员

		public string Title
		{
			get
			{
				return this.Field_Title;
			}
			set
			{
				this.Field_Title = value;
			}
		}

		#endregion

		/// <summary>
		/// Uses the column's CLR type and MaxLength, with a fixed decimal length of 6 for every
		/// column.
		/// </summary>
		public static string GetSQLDefine(TConnection db, DataColumn column)
		{
			string type;// 注意: 使用数据库类型无法正确识别长度为数据库数字类型, 只能据此识别String,Binary 等类型
			TDataType tp = TConvert.FromType(column.DataType);
			type = db.GetSQLDefine(tp, column.MaxLength, 6);
			return column.ColumnName + " " + type;
		}

		/// <summary>
		/// Action and function columns produce an empty string. The decimal length comes from the
		/// field type through FieldTypeHelper, not from the DecLen property, while the length uses
		/// StoreLen with its atom fallback.
		/// </summary>
		public string GetSQLDefine(TConnection db)
		{
			if (!IsValueField)
				return string.Empty;
			else
			{
				string type = db.GetSQLDefine(FieldTypeHelper.DBType(this.FieldType), this.StoreLen, FieldTypeHelper.DecLen(this.FieldType));
				return this.Name + " " + type;
			}
		}


		/// <summary>
		/// Needs both a DataField source and a field type that FieldTypeHelper counts as physical.
		/// </summary>
		public bool IsPhysicalField
		{
			get
			{
				return this.FieldSrc_Code == FieldSrcCode.DataField && FieldTypeHelper.IsPhysicalField(this.FieldType);
			}

		}

		public bool IsValueField
		{
			get
			{
				return !IsAction;//对于数据字段 ActionField 和ClientCalc, 未必不是 PhysicalField
			}
		}

		public bool IsAction
		{
			get
			{
				return this.FieldSrc_Code == FieldSrcCode.ActionField || this.FieldType == FieldType.FunctionField;
			}
		}


		/// <summary>
		/// Data and lookup columns give alias.column, cast to bigint for currency on SQL Server, or
		/// an empty string when there is no source section or select name. For server-calculated
		/// columns a template beats SelectExpr, an empty result becomes a typed null cast, and
		/// anything not starting with '(' is wrapped: "a+b" becomes "(a+b)". Note that "(a)+(b)" is
		/// left as it is.
		/// </summary>
		public string GetSQLExpression(IRecordSource Provider)
		{
			switch (this.FieldSrc_Code)
			{
				case FieldSrcCode.DataField:
				case FieldSrcCode.LookUpField:
					if (FromSection_ID == 0)
						return string.Empty;

					string tempSelectField = this.SelectFieldName;
					if (!string.IsNullOrEmpty(tempSelectField))
					{
						tempSelectField = this.AliasName + "." + this.SelectFieldName;
						if (Atom.DataType == TDataType.Currency && Provider.DatabaseType == DatabaseType.SqlServer)
							return tempSelectField = string.Format("cast({0} as bigint)", tempSelectField);
						return tempSelectField;
					}
					else
						return string.Empty;
				case FieldSrcCode.ServerCalcField:
					string sql;
					var tp = GetSelectTemplate();
					if (tp != null)
						sql = tp.GetValue(this, this);
					else
						sql = this.SelectExpr;

					if (string.IsNullOrEmpty(sql))
						return string.Format("cast(null as {0})", GetSQLTypeString());
					if (sql[0] != '(')
						sql = string.Format("({0})", sql);
					return TSqlWhereItem.GetWhere(Provider, sql);
				case FieldSrcCode.ClientCalcField:                    
				default:
					return string.Empty;
			}
		}

		public string AliasName
		{
			get
			{
				return this.FromSection.Name;
			}
		}


		/// <summary>
		/// Computes the alias before the switch, so every source code, even ones that return empty,
		/// resolves FromSection. Compared with GetSQLExpression, a missing select name yields "null
		/// as" plus the column name, and calculated SQL is resolved against Table rather than the
		/// record source.
		/// </summary>
		public string GetSQLSelectExpr(IRecordSource recordSource)
		{
			string alais = AliasName;
			switch (this.FieldSrc_Code)
			{
				case FieldSrcCode.DataField:
				case FieldSrcCode.LookUpField:
					if (FromSection_ID == 0)
						return string.Empty;

					string tempSelectField = this.SelectFieldName;
					// A select name equal to the column name, ignoring case, is returned as
					// alias.column without an "as" clause, cast to bigint for currency on SQL
					// Server.
					if (string.Equals(tempSelectField, Field_Name, StringComparison.OrdinalIgnoreCase))
					{
						if (Atom.DataType == TDataType.Currency && recordSource.DatabaseType == DatabaseType.SqlServer)
							return string.Format("cast({0} as bigint)", alais + "." + tempSelectField, this.Field_Name);
						return alais + "." + tempSelectField;
					}
					// Other select names are also returned without renaming; for example, select
					// name amt_raw under alias s gives "s.amt_raw".
					if (string.IsNullOrEmpty(tempSelectField))
						return "null as " + Field_Name;
					else
						if (Atom.DataType == TDataType.Currency && recordSource.DatabaseType == DatabaseType.SqlServer)
							return string.Format("cast({0}.{1} as bigint)", alais, tempSelectField, this.Field_Name);
						else
							return alais + "." + tempSelectField;
				case FieldSrcCode.ServerCalcField:
					string sql = null;
					var tp = GetSelectTemplate();
					if (tp != null)
						sql = tp.GetValue(this, this);
					else
						sql = this.SelectExpr;

					if (string.IsNullOrEmpty(sql))
						return string.Format("cast(null as {0})", GetSQLTypeString(), Name);
					if (sql[0] != '(')
						sql = string.Format("({0})", sql);
					return TSqlWhereItem.GetWhere(Table, sql);
				case FieldSrcCode.ActionField:
					return string.Empty;
				case FieldSrcCode.ClientCalcField:
					return string.Empty;
				default:
					return string.Empty;
			}

		}

		/// <summary>
		/// Always builds the SQL Server type string, whatever the provider, using StoreLen and
		/// DecLen with their atom fallbacks.
		/// </summary>
		public string GetSQLTypeString()
		{
			return TConnection.CreateSQLTypeStringForSQLServer(this.Atom.DataType, StoreLen, DecLen);
		}

		public string ObjectName
		{
			get
			{
				return this.Field_Name;
			}
		}
		public void Dispose()
		{
		}

		/// <summary>
		/// Returns null when the table lookup gives null; otherwise the field lookup inherits the
		/// same checkExits setting.
		/// </summary>
		public static FieldDefine GetByID(Int32 Table_ID, Int32 Field_ID, bool checkExits)
		{
			TableDefine table = TableDefine.GetByID(Table_ID, checkExits);
			if (table == null)
				return null;
			return table.Fields[Field_ID, checkExits];
		}


		/// <summary>
		/// Same two-step lookup as GetByID, but by table name and column name.
		/// </summary>
		public static FieldDefine GetByName(String TableName, String FieldName, bool checkExits)
		{
			TableDefine table = TableDefine.GetByName(TableName, checkExits);
			if (table == null)
				return null;
			return table.Fields[FieldName, checkExits];
		}

		/// <summary>
		/// 是否为多行文本框
		/// </summary>
		/// <returns></returns>
		internal bool GetIsMultiText()
		{
			// Switches on the atom's FieldType_Code. Text columns always count as multi-line, and
			// string columns count only above 1024 characters, so 2000 gives true and 1024 gives
			// false.
			switch (this.Atom.FieldType_Code)
			{
				case FieldType.BoolField:
				case FieldType.ByteField:
				case FieldType.ShortField:
				case FieldType.IntField:
				case FieldType.LongField:
				case FieldType.BigIntField:
				case FieldType.DecimalField:
				case FieldType.MoneyField:
				case FieldType.MoneyField_s:
				case FieldType.DoubleField:
				case FieldType.DoubleField_s:
				case FieldType.GuidField:
				case FieldType.TimestampField:
				case FieldType.DateTimeField:
				case FieldType.DsField:
				case FieldType.RowGroupField:
				case FieldType.GroupField:
				case FieldType.FunctionField:
					return false;
				case FieldType.TextField:
					return true;
				case FieldType.StringField:
					if (this.StoreLen > 1024)
						return true;
					else
						return false;
				default:
					return false;
			}
		}

		#region ICloneable 成员

		/// <summary>
		/// A shallow copy that keeps Field_ID and all other settings and cached references. It
		/// renames the column, moves it to the given table, and presets _Table so the Table
		/// property does not fetch it again.
		/// </summary>
		internal FieldDefine Clone(TableDefine Table, string FieldName)
		{
			FieldDefine fd = this.MemberwiseClone() as FieldDefine;
			fd.Field_Name = FieldName;
			fd.Table_ID = Table.Table_ID;
			fd._Table = Table;
			return fd;
		}

		/// <summary>
		/// Parent is expected to be a TableDefine. Only Table_ID is reassigned, and every other
		/// member is shared or copied as in the shallow clone.
		/// </summary>
		public IInheritedChildItem<int> Clone(object Parent)
		{
			FieldDefine fd = this.MemberwiseClone() as FieldDefine;
			fd.Table_ID = (Parent as TableDefine).ID;
			return fd;
		}



		#endregion
	}

}
