using System;

namespace Welroren.MDA.Base
{
	#region 常用表达式

	/// 表达式泛型
	/// <typeparam name="T">表达式返回值类型</typeparam>
	/// <typeparam name="C">表达式接口类型</typeparam>
	public delegate T ExprEvent<T,C> (Object sender, C e);

	/// <summary>表达式类型代码
	/// 
	/// </summary>
	public enum ExprCode
	{
		  Value = 0
		, Expr = 1
		, Template = 2
		, CodeSnippet = 3
		, Delegate = CodeSnippet
	}

	#endregion
	#region 通用函数名

	/// <summary>常用标准功能名
	/// 
	/// </summary>
	public static class CommonFunctionName
	{
		public const string None = "None";
		public const string Open = "Open";
		public const string Insert = "Insert";
		public const string Update = "Update";
		public const string Delete = "Delete";
		public const string FetchData = "FetchData";
		public const string SubmitData = "SubmitData";
		public const string Duplicate = "Duplicate";
		public const string Print = "Print";
		public const string PrintDesign = "PrintDesign";
		public const string Import = "Import";
		public const string Export = "Export";
		public const string Submit = "Submit";
		public const string UndoSubmit = "UndoSubmit";
		public const string Confirm = "Confirm";
		public const string UndoConfirm = "UndoConfirm";
		public const string Other = "Other";
	}

	#endregion

	#region 字段隔离级别

	/// <summary>字段隔离级别
	/// 
	/// </summary>
	public enum FieldValueRecSrcCode : sbyte
	{
		  UserInput  = 0			//人工输入过的（包括默认值和求值代码段）
		, Welroren = 1			//隔离一级：平台自动生成的（外键无法找到值暂时隔离）
		, ModalData  = 2			//隔离二级：跨库关联的（跨库外键无法找到值暂时隔离）
		, ModalCore  = 3			//隔离三级：本地关联的
		, Volatile   = 9			//轻量级字段（计算字段不写数据库也不会被写数据库重新加载冲掉）
	}

	#endregion
	#region 名称重复处理标志

	/// <summary>新增记录时名称重复时 提供的输入框输入方式
	/// 

	/// </summary>
	[Flags]
	public enum MarkType
	{
		None		 = 0
		///<summary>批量处理标志</summary>
		, BatchProcess	= 0x00000001

		///<summary>全复制标志（新增复制的记录）</summary>
        , CopyingRec	= 0x00000002

		///<summary>增加详细资料时（主从表编辑）</summary>
		, AddingDetail	= 0x00000004

		///<summary>分裂明细（编辑状态）</summary>
		, SplitingRow = 0x00000008
		
		//预留的用户自定义位
		, UserFlag1 = 0x10
		, UserFlag2 = 0x20
		, UserFlag3 = 0x40
	}

	#endregion

	#region 记录上下文代码

	/// <summary>记录上下文代码
	/// 
	/// </summary>
	public enum ContextCode
	{
		  Object = 0
		, RecRecord = 1
		, MDFunctionClientArgs = 2
		, EntityUpdateContext = 3
		, EntityUpdateContext1 = 4  //增加带where的ApplyUpdate时
		, FieldEventContext = 5
		, TFieldChangeArgs = 6
		, MDField = 11
		, MDFieldAdapter = 12
		, MDTable = 13
		, MDTableAdapter = 14
		, MDEntityClient = 16
		, MDEntityServer = 17
		, DataSet = 18
		//控件MD化
		, IMDControl = 19
		, IMDForm = 20

		//上下文内序列化用递交代码
		, FieldDefine = 21
		, EntityFieldDefine = 22
		, TableDefine = 23
		, EntityTableDefine = 24
		, EntityDefine = 25

		, TGetFieldSqlArgs = 26

		, FormOpenPluginContext = 110
	}

#if COPY_LEFT_OUT // one copy is built: DataExportArgs.cs
	public enum DataExportOption
	{
		ExportStructure = 0,
		ExportData = 1
	}
#endif
	#endregion

	#region 数据导出

	public enum ExcelIMEXMode
	{
		Export = 0,
		Import = 1,
		Linked = 2
	}

#if COPY_LEFT_OUT // one copy is built: DataExportArgs.cs, ExportStyle.cs
	public enum ExportRecordRange
	{
		CurrentRecord = 0,
		CurrentAllRecords = 1
	}

	public enum ExportStyle
	{
		Excel = 0,
		Txt = 1,
		XML = 2
	}
#endif
	#endregion

	#region 功能执行专用
	/// <summary>功能执行后刷新方式
	/// 
	/// </summary>
	public enum FunctionRefreshCode
	{
		None = 0,                // 不刷新
		CurrentRecord = 1,       // 刷新当前记录
		AllRecord = 2,            // 刷新所有记录
		ReOpen = 4               //重新打开整个界面当前记录
	}


	/// <summary>功能上下文
	/// 
	/// </summary>
	public enum FunctionContextCode
	{
		CurrentRecord = 1
		, SelectRecord = 2
		, AllViewRecord = 3		//全部可视行
		, AllRecord = 4			//全部行
		, AllEntity = 5			//全部实体
		, ModifiedData = 6		//编辑改动的数据记录

		, CurrentID = 8			//当前主键值
		, NoRecord = 9			//不需要任何记录
		, Field = 7
	}

	/// <summary>功能调用选项
	/// 
	/// </summary>
	[Flags]
	public enum FuncInvokeOption
	{
		Default = 0
		, NoTransaction = 1
		, NoMergeError = 8
	}
	#endregion

	#region 控制方式

	public enum CtrlCode
	{
		NoCtrl = 1
		, Ctrl = 2
		, Alarm = 3
	}

	#endregion

	#region 数据库访问

	public enum DBOpenType
	{
		OpenNonQuery = 1
		, OpenReader = 2
		, OpenScalar = 4
		, OpenScalars = 8
		, OpenTable = 16
		, OpenDataSet = 32
		, NonQuery = OpenNonQuery
		, IDataReader = OpenReader
		, Scalar = OpenScalar
		, Scalars = OpenScalars
		, Table = OpenTable
		, DataSet = OpenDataSet
	}

	public enum DBSectionTypeCode
	{
		NoSection = 0
		, HasSection = 1
		, ModelSection = 9
	}

	[Flags]
	public enum DataProviderType
	{
		Memory = 1
		, LocalDB = 2
		, Builder = 4
	}

	enum EntityTableDefineType
	{
		ByEntityID = 0
		, ByTableID = 1
		, ByFields = 2
	}

	public enum MDTableFetchDataType
	{
		All = 0
		, Page = 1
		, RefreshInfo = 2
		, Count = 3
	}

	public enum MemCacheItemOption
	{
		NoStorage = 0
		, Storage = 2
		, None = NoStorage
		, Local = NoStorage
		, AbsoluteExpiration = NoStorage
	}

	public enum ParamDirection
	{
		None = 0
		, Input = 1
		, Output = 2
		, InputOutput = 3
		, Temporal = 4
		, SQLParam = 128
		, All = 135
		, In = Input
		, Out = Output
		, pdOut = Output
		, Fetch = Output
		, ClientToServer = Input
		, InAndOutForSourceInput = InputOutput
		, Internal = Temporal
	}

	#endregion

	#region 字段外键方式

	/// 字段值来源（外键方式）
	public enum FieldLookupTypeCode
	{
		//非外键字段
		Non = 0

		//主移细方式
		, LookupBack = 1

		//查值方式
		, LookupValue = 2

		//值反查方式
		, ValueLookup = 3

		//带默认值反查方式
		, DefaultValueLookup = 4
		, fFLDRELAT = LookupValue
	}

	
	#endregion
	#region 字段排序方式

	public enum FieldOrderCode : sbyte
	{
		Non = 0
		, Asc = 1
		, Desc = 2
	}

	#endregion
	#region 字段编辑方式

	//用于扩展编辑器
	/// <summary>编辑器代码
	/// 
	/// </summary>
	public enum FieldPresentType : sbyte
	{
		AsParent = 0		//缺省依从

		//浏览方式
		, Text = 1			//常用文本
		, MultiText = 2		//多行文本
		, Date = 3			//日期格式
		, DateTime = 4		//日期+时间格式
		, Time = 5			//时间格式
		, Image = 6			//图片格式
		, Icon = 7			//小图标格式
		, IconAndText = 8	//带图标文本
		, CheckBox = 9		//选择框
		, CalcEdit = 10		//数值型格式（带千分符格式与小数格式）
		, DateRange = 11	//日期范围
		, ComplexText = 12	//带格式的字符数字类型，如车牌号，日期，身份证号，限时间
		, RadioGroup = 13	//单选按钮组
		, Color = 14		//颜色
		, Period = 15		//会计期间管理（选择到月）
		, PeriodEX = 16		//会计期间管理（选择到日）
		, RadioItem = 17	//单选按钮单项
		, CheckItem = 18	//多选
		, Button = 20		//按钮
		, Link = 30			// 链接
		, RichText = 40		//富文本格式
		, LabelText = 50	//静态文本(标签）
		, NoPresent = 99	//不显示
	}

	//用于构造Grid
	/// <summary>浏览方式
	/// 用于构造Grid
	/// </summary>
	/// <seealso cref="FieldPresentType"/>
	public enum FieldSrcCode : sbyte
	{
		 DataField = 0				//字段来自于数据表
		, ServerCalcField = 1		//字段来自于服务器Server端求值
		, LookUpField = 2			//字段来自于外键浏览等
		, ActionField = 4
		, ClientCalcField = 5		//字段来自于客户端Form岀层求值
	}
	#endregion

	#region 打开窗口方式

	/// <summary>窗口打开方式
	/// 
	/// </summary>
	public enum FormOpenStyle
	{
		MDAChild = 1
		, MDAMain = 2
		, Modeless = 3
		, Box = 4
		, GridSeek = 5
		, MDIChild = MDAChild
		, NonMDIChild = MDAMain
		, ModalLess = Modeless
		, Modal = Box
		, ModalDialog = GridSeek
		, ShowModal = Modal
	}

	#endregion
	#region 功能唯一ID
	/// <summary>内部功能代码
	/// Form如有更新,那么不要忘记MDFunctionClient共用代码
	/// </summary>
	enum FuncCode {
		/// <summary>
		/// 打开
		/// </summary>
		Open,

		/// <summary>
        /// 刷新
        /// </summary>
        Refresh,

        /// <summary>
        /// 确认
        /// </summary>
        Submit,

        /// <summary>
        /// 保存
        /// </summary>
        Update,

        /// <summary>
        /// 删除
        /// </summary>
        Delete,
		
        /// <summary>
		/// 取消
		/// </summary>
		Cancel,

        /// <summary>
        /// 激活
        /// </summary>
        Activate,

        /// <summary>
        /// 禁用
        /// </summary>
        Deactivate,

        /// <summary>
        /// 核准
        /// </summary>
        Approve,

        /// <summary>
        /// 反核准
        /// </summary>
        Reject,

		/// <summary>
		/// 关闭
		/// </summary>
		Close,

		/// <summary>
		/// 取消关闭
		/// </summary>
		UndoClose,

		/// <summary>
		/// 打印
		/// </summary>
		Print,

		/// <summary>
		/// 归档（套账）
		/// </summary>
		Archive,

		/// <summary>
		/// 打印设计
		/// </summary>
		Design,
		
		/// <summary>
		/// 扩展功能口
		/// </summary>
		ExtendFunc
	}
	#endregion
	#region 复制记录标志
	/// <summary>
	/// 在功能性Function.cs中用到
	/// </summary>
	public enum FieldReplicateCode
	{
		No = 0
		, Duplicate	 = 1
		, DuplicateWithCopy = 2
		, AutoDuplicate = 3
		, Default = 4
		, 用户默认值 = Default
	}
	#endregion
	#region 字段选择方式代码

	/// <summary>字段选择方式代码
	/// </summary>
	/// <seealso cref="MDTable.ByState"/>
	/// <seealso cref="Timestamp"/>
	public enum FieldSelectType
	{
		AllFields         = 1		//选择所有字段

		, CustomFields    = 2		//自定义类型字段
		, ValueFields     = 4		//择取求值字段
		, IDField         = 8		//选择主键
		, NameField       = 16		//选择标题字段

		, TitleFields     = 32		//选择所有标题输出的字段
		
		, TimestampField  = 64		//选择时间戳

		, SavedFields     = 128		//选择须要写入的数据库的字段
		, LoadFields      = 256		//选择须要从数据库读取的字段
		, ImportFields    = 512		//选择须要导入的的字段
		, ExportFields    = 1024	//选择须要导出的的字段
		, DupFields		  = 2048	//选择须要重复复制的的字段
		, FieldName = CustomFields
		, Key = IDField
		, ft_IdentityField = IDField
		, NotPK = 4096
		, NonePK = NotPK
		, SpecialFields = CustomFields
		, AllControled = AllFields
		, Identifying = IDField
	}
	#endregion
	#region 声明类型
	/// <summary>声明类型代码
	/// 
	/// </summary>
	[FlagsAttribute]
	public enum DllType_Code
	{
		Resource = 1
		, Common = 2
		, Server = 3		//服务端调用的类
		, Client = 4		//客户端(Cache 与 ModalMgr)调用的类
		, Form = 5
	}
	#endregion

	#region 路径类型

	public enum PathType
	{
		Desktop = 0
		, Programs = 2
		, Personal = 5
		, MyDocuments = 5
		, Favorites = 6
		, Startup = 7
		, Recent = 8
		, SendTo = 9
		, StartMenu = 11
		, MyMusic = 13
		, DesktopDirectory = 16
		, MyComputer = 17
		, Templates = 21
		, ApplicationData = 26
		, LocalApplicationData = 28
		, InternetCache = 32
		, Cookies = 33
		, History = 34
		, CommonApplicationData = 35
		, System = 37
		, ProgramFiles = 38
		, MyPictures = 39
		, CommonProgramFiles = 43
		, InstallPath = 100
		, CachePath = 101
		, LocalDynamicPath = 102
		, AppTempFile = 103
		, Attach = MyDocuments
		, mdAs = MyDocuments
		, UserDesk = DesktopDirectory
		, DataHome = LocalDynamicPath
		, Uninstall = InstallPath
		, WebRoot = InstallPath
		, DevelRoot = InstallPath
	}

	#endregion

}
