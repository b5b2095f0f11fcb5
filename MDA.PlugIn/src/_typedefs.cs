using System;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Plugin;


namespace Welroren.MDA.PlugIn
{
	//客户端表格扩展点
	[Flags]
	public enum ClientTableHookerPoint: int 
	{ 
		NewRow = 0x1, 
		BindingChanging = 0x2, 
		FieldChanging = 0x4,
        FieldChanged = 0x8, 
        TablePosting = 0x10, 
		BeforeSubmit = 0x20,
        RunAsFieldChanged = 0x80, 
        IgnoreAsNotBlockOnError = 0x100, 
        AsFieldIsReady = 0x200,
        New = NewRow, ATV_NEWREC = NewRow, Show = NewRow, BeforeInsert = NewRow, BEFORE_INSERT_RECORD = NewRow,
        MasterDS = NewRow, DetailDS = NewRow,
        Editing = BindingChanging,
        Edit = FieldChanged, Change = FieldChanged, ChangeAfter = FieldChanged, Local = FieldChanged,
        FIELD_VALUE_CHANGED_IN_CLIENT = FieldChanged, OnEditValueChanged = FieldChanged,
        AfterEditCommitted = FieldChanged, AfterSet = FieldChanged, TableField = FieldChanged, ATV_EDITREC = FieldChanged,
        BeforePost = TablePosting, BEFORE_UPDATE_RECORD = TablePosting, PE = TablePosting,
        BeforeEdit = FieldChanging, On_Server_Before_Load = NewRow,
	};

    /// <summary>       
    /// 编辑前检查选项
    /// </summary>    
	[Flags]
    public enum BeforeEditCheckerOption
    {
        Non = 0,
        /// <summary>
        /// 仅限修改
        /// </summary>
        LimitEdit = 1,
        /// <summary>
        /// 仅限删除
        /// </summary>
        LimitDelete = 2,
        /// <summary>
        /// 仅限添加
        /// </summary>
        LimitAdd = 4,
        Modify = LimitEdit,
        Delete = LimitDelete,
        /// <summary>
        /// 不检查的字段列表
        /// </summary>
        [Obsolete ]
        ExcludeFields = 0x20
       

    }

    public enum TableTrigFunc_Code
    {
        AddNew,
        Delete
    }
#if COPY_LEFT_OUT // one copy is built: Executor_Base.cs
    /// <summary>
    /// 表格检查器专属属性
    /// </summary>
    public enum EntityClientExecutorOption
    {
        /// <summary>
        /// 添加、编辑检查（默认）
        /// </summary>
        Check = 1,
        /// <summary>
        /// 执行时检查
        /// </summary>
        Executed = 4,
        /// <summary>
        /// 如果检查到未通过，除给出提示外，需要用户确认
        /// </summary>
        CheckNeedConfirm = 1 << 6,
        /// <summary>
        /// 检查未通过时，只提示不设置错误
        /// </summary>
        CheckJustHint = 1 << 7
    }
#endif
    /// <summary>
    /// 应用控制类型
    /// </summary>
    enum AppControlorType
    {
        /// <summary>
        /// 通用
        /// </summary>
        GeneralControl =0,

        /// <summary>
        /// 编辑控制
        /// </summary>
        EditControl =1,
        /// <summary>
        /// 检索控制
        /// </summary>
        SelectControl =2,
        /// <summary>
        /// 使用控制
        /// </summary>
        UseControl =3,
        /// <summary>
        /// 无控制
        /// </summary>
        NoControl =4,
        /// <summary>
        /// 自身模式控制
        /// </summary>
        SelfControl =5
           
    }


    #region 第三方程序参数箱
    public interface IParamBox
    {
        bool Show(MDFunctionClient sender, string TableName, FunctionContext e);
    }
    /// <summary>
    /// 功能参数类型
    /// </summary>
    public enum FunctionParamType
    {
        /// <summary>
        /// 当前ID记录
        /// </summary>
        CurrentIDField=1,
        /// <summary>
        /// 当前记录为参数
        /// </summary>
        CurrentRecordAsParams=2,
        /// <summary>
        /// 表格更新为参数记录
        /// </summary>
        FilterRecordAsTable=3,
        FieldVariant = CurrentRecordAsParams, FieldValue = CurrentRecordAsParams, Out = CurrentRecordAsParams,
        fpBuffer = CurrentRecordAsParams, SourceTabel = FilterRecordAsTable
    }
    #endregion


    #region 附件委托
    //附件异步委托
    public delegate void OpenDocAsyDelegate(System.Data.DataRow row);
    public delegate void OpenDocAsyDelegate1(System.Data.DataRow row,string filename);
    public delegate void OpenDocAsyDelegate2(System.Data.DataRow row,string contentfname,string filepath);
    #endregion


    #region 数据集事件类型
    /// <summary>
    /// 客户端MDDataset事件类型
    /// </summary>
    public enum MDDatasetEventType
    {
        //数据集完成初始化
        Initialized = 1,
        Create = Initialized,
        //合并数据失败
        MergeFailed = 2,
        //提交后更新
        ApplyUpdated = 3,
        //正在提交
        ApplyUpdating = 4,
        //数据发生了变化
        DataChanged = 5,
        //数据库完成加载
        Loaded = 6,
        //提交后异常更新
        PostApplyUpdated = 7,

    }
    #endregion
    #region 正则表达式类型
    //    正则表达式类型 
    public enum RegexMatchType
    {
        /// <summary>
        /// 客户在界面上编辑
        /// </summary>
        Custom,
        /// <summary>
        /// Email
        /// </summary>
        Email=1,
        /// <summary>
        /// 中国电话
        /// </summary>
        CnTel=2,
        /// <summary>
        /// 中方手机
        /// </summary>
        CnMobile=3,
        /// <summary>
        /// 中国邮编
        /// </summary>
        CnZipCode=4,
        /// <summary>
        /// 真实姓名
        /// </summary>
        RegularName=5,
        /// <summary>
        /// 身份证
        /// </summary>
        CnIdentityCard=6,
        /// <summary>
        /// 年月
        /// </summary>
        RegularMonth=7


    }
    #endregion

}
