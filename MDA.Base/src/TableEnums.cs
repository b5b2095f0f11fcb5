/*
 * Declares the codes that metadata records use for table field layouts, reference sources, joins,
 * SQL field sources, table kinds, caching, refresh and string formatting. Several enums give two
 * or more names to one value. For such a value, Enum.ToString may return either name, so compare
 * the values, not their names.
 */
using System;

namespace Welroren.MDA.Base
{
	/// <summary>实体表的字段构成方式</summary>
	public enum TableStyle
	{
		  /// <summary>
		  /// CustomerDefined is an alias of Custom, so both names stand for 9.
		  /// </summary>
		  AllFields = 0
		, FirstTableField = 1
		, FirstTableAndExField = 2
		, ValueField = 3
		, TitleField = 4
		, Custom = 9
		, CustomerDefined = Custom
	}

	/// <summary>表来源(字段引用表的方式)</summary>
	public enum TableFromCode
	{
		  Original = 0
		, Extended = 1
		, ThirdTable = 2
		, IDReference = 3
		, ValueReference = 4
		, ChildReference = 5
		, UserReference = 6
		, EnumReference = 7
	}

	/// <summary>表连接方式</summary>
	public enum TableJoinOnCode
	{
		  Non = 0
		, LeftJoin = 1
		, InnerJoin = 2
	}

	/// <summary>SQL字段的取值来源</summary>
	public enum TableSQLFieldFromCode
	{
		  FromField = 0
		, FromFieldExpr = 1
		, FromExpr = 2
		, FromParentRec = 3
		, FromSampleRow = 4
		, FromAssignTable = 5
		, FromThirdTable = 6
	}

	/// <summary>表类型：物理表(TableType_Code=0)、视图、存储过程、内存定义表</summary>
	public enum TableDefineCode
	{
		  /// <summary>
		  /// Table, PhysicalTable, Normal and User all equal 0 and cannot be told apart at run
		  /// time.
		  /// </summary>
		  Table = 0
		, PhysicalTable = Table
		, Normal = Table
		, User = Table
		, View = 1
		, Procedure = 2
		, DataDefine = 3
	}

	/// <summary>表缓存方式</summary>
	public enum TableCacheTypeCode
	{
		  NoCache = 0
		, CachePhysicalTable = 1
		, CannotCache = 2
	}

	/// <summary>缓存表变化的原因，值为 TableCacheChangeAction.Actions 的下标</summary>
	public enum TableCacheChangeActionReason
	{
		  /// <summary>
		  /// Initialize shares index 0 with Updated, so both map to the same entry in the actions
		  /// array.
		  /// </summary>
		  Updated = 0
		, Initialize = Updated
		, Staled = 1
	}

	/// <summary>可缓存的数据库，值即缓存的DB_ID</summary>
	public enum CacheableCode
	{
		  All = 1
	}

	/// <summary>缓存的存放方式，值即缓存的DB_ID</summary>
	public enum CCacheType
	{
		  File = 1
	}

	/// <summary>数据刷新方式</summary>
	public enum TRefreshMode
	{
		  All = 0
		, rmCurRecord = 1
	}

	/// <summary>字段值记录的来源</summary>
	public enum RecSourceCodeEnum : sbyte
	{
		  /// <summary>
		  /// Uses sbyte storage, so any added value must fit in -128..127.
		  /// </summary>
		  TempField = 1
		, ModifiedField = 2
	}

	/// <summary>字符串格式化选项</summary>
	[Flags]
	public enum StringFormatOption
	{
		  /// <summary>
		  /// The values combine bitwise; for example NoTrim | ToUpper gives 3.
		  /// </summary>
		  Non = 0
		, NoTrim = 1
		, ToUpper = 2
		, ToLower = 4
	}
}
