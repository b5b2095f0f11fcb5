/*
 * Declares the option flags and enumerations used by the plug-ins. Most option enums are [Flags]
 * with one bit per option, and alias names share the value of the first member on their line.
 * Tests such as (x & Flag) == Flag therefore succeed for any alias. FuncParamClient checks the
 * phase bits of FuncExecutorOption, and FuncArgsHandleOption drives FuncArgsHandleClient and
 * FuncClient. The enums without [Flags] hold fixed codes that are not combined.
 */
using System;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 打开窗体的选项（FormOpener、OpenFormForFunc1、OpenFormForField1、OpenFormForCommand）
    /// 同义名共用一个值
    /// </summary>
    [Flags]
    public enum FormOpenerOption : long
    {
        /// <summary>
        /// Default carries no bit, so a test against Default alone is always true; options are
        /// combined with |.
        /// </summary>
        Default = 0,
        /// <summary>按窗体定义的方式打开</summary>
        ShowAutoForm = 1, Continual = ShowAutoForm, AutoOpen = ShowAutoForm, AutoExposure = ShowAutoForm, Form = ShowAutoForm, Visible = ShowAutoForm,
        /// <summary>模态打开</summary>
        ShowModal = 2, Modal = ShowModal, Modality = ShowModal, ShowModalDialog = ShowModal, ModalOpenDialog = ShowModal, ModalForm = ShowModal, Dialog = ShowModal,
        /// <summary>在工作台内容区（MDI）打开</summary>
        ShowMDI = 4, IsNotModal = ShowMDI, OpenInContent = ShowMDI, OpenChildForm = ShowMDI,
        /// <summary>置顶打开</summary>
        ShowOnTop = 8, OpenOnTopForm = ShowOnTop, PopupFrom = ShowOnTop,
        /// <summary>打开条件作为固定条件（FixQryInfo）</summary>
        ExecuteFirstQuery = 32,
        /// <summary>先执行固定条件</summary>
        PerformFixWhereFirst = 64,
        /// <summary>
        /// No member uses 16 (0x10). From ReadOnly on, the options run as consecutive powers of two
        /// up to 0x80000000.
        /// </summary>
        ReadOnly = 0x80,
        HideSearchPanel = 0x100,
        ShowHintText = 0x200,
        Warranty = 0x400,
        Shift = 0x800,
        ForbidRepeateOpenForm = 0x1000, OnlyShowOneForm = ForbidRepeateOpenForm,
        AllwayNew = 0x2000, NewEvenActived = AllwayNew,
        CanNew = 0x4000, New = CanNew, AddRecord = CanNew, ForBindNew = CanNew,
        Edit = 0x8000, Update = Edit, WithEditModal = Edit,
        Copy = 0x10000, WithDataDuplicate = Copy,
        CurRec = 0x20000, rec = CurRec, locate = CurRec, ShowWithFuncRecord = CurRec,
        SetRelationRow = 0x40000,
        SetRelationEntity = 0x80000,
        SetRelationTable = 0x100000,
        RelatedForm = 0x200000, Parent = RelatedForm,
        OpenInSelectMode = 0x400000, SearchForm = OpenInSelectMode, Q = OpenInSelectMode,
        ReplaceCurrentForm = 0x800000, AndCloseCurrentForm = ReplaceCurrentForm,
        CreateForm = 0x1000000,
        FirstForm = 0x2000000,
        User = 0x4000000,
        HitCache = 0x8000000,
        RefreshMenu = 0x10000000,
        IsShowCommandTool = 0x20000000,
        fooOwnerClosed = 0x40000000,
        /// <summary>
        /// 0x80000000 is beyond the range of int, which is why the enum is based on long.
        /// </summary>
        fooNoLocked = 0x80000000,
    }

    /// <summary>
    /// 功能执行插件的选项：执行阶段（Check、PreExecute、Execute、PostExecute、AfterExecute）与其他标志
    /// 同义名共用一个值
    /// </summary>
    [Flags]
    public enum FuncExecutorOption : long
    {
        /// <summary>
        /// The phase flags use 1, 2, 8, 16 and 32, leaving 4 unused; FuncParamClient adds
        /// PreExecute when none of those five is set.
        /// </summary>
        None = 0,
        /// <summary>执行前检查</summary>
        Check = 1, Validate = Check, CheckFocusedRecordAction = Check,
        /// <summary>执行前</summary>
        PreExecute = 2, BeforeExec = PreExecute, BeforeExecute = PreExecute, feoBeforeEntityOperation = PreExecute, BeforePutData = PreExecute,
        /// <summary>执行（缺省执行）</summary>
        Execute = 8, Exec = Execute, EntryButton = Execute, EntryOrBuildMenu = Execute,
        /// <summary>执行后</summary>
        PostExecute = 16, AfterExec = PostExecute, WhenDone = PostExecute, WhenRun = PostExecute, WhenSuccess = PostExecute, SecondPhase = PostExecute,
        /// <summary>执行完成后</summary>
        AfterExecute = 32, feoAfterCompleted = AfterExecute, Always = AfterExecute,
        /// <summary>结果需要确认</summary>
        ResultNeedConfirm = 64,
        /// <summary>结果只提示</summary>
        ResultJustHint = 128,
        /// <summary>
        /// From here the remaining flags are single powers of two up to 0x40000000, and none
        /// overlaps a phase or result bit.
        /// </summary>
        WriteBackData = 0x100,
        AppendData = 0x200,
        SerializeData = 0x400,
        NoMessage = 0x800,
        /// <summary>
        /// OnlyWhenFormOpen is a separate bit (0x2000), declared on the same line as Form and its
        /// alias MDForm.
        /// </summary>
        Form = 0x1000, MDForm = Form, OnlyWhenFormOpen = 0x2000,
        Record = 0x4000, rec = Record, SelectRecord = Record,
        MultipleRecords = 0x8000,
        External = 0x10000, Internal = 0x20000,
        OnlyClient = 0x40000,
        DisabledByMeta = 0x80000,
        CanReadonly = 0x100000,
        WithEnabledPropertyValue = 0x200000,
        WithWorkModePropertyValue = 0x400000,
        Visiable = 0x800000,
        Close = 0x1000000,
        Restart_Login = 0x2000000,
        ReplaceDefault = 0x4000000,
        RaiseException = 0x8000000,
        SkipExecute = 0x10000000,
        NotVirtualCall = 0x20000000,
        UseDocumentOwner = 0x40000000,
    }

    /// <summary>
    /// FuncClientExecutor 的检查选项（与 FuncExecutorOption 的结果选项同值）
    /// </summary>
    [Flags]
    public enum FuncClientExecutorOptions : long
    {
        /// <summary>
        /// Defined from FuncExecutorOption.ResultNeedConfirm, so it is 64 and the bit carries over
        /// when a value is cast between the two enums.
        /// </summary>
        CheckNeedConfirm = FuncExecutorOption.ResultNeedConfirm,
    }

    /// <summary>
    /// 功能参数（单据ID）处理选项
    /// </summary>
    [Flags]
    public enum FuncArgsHandleOption : long
    {
        /// <summary>
        /// Selected, Everything, Server and Dialog occupy the low four bits that
        /// FuncArgsHandleClient tests.
        /// </summary>
        None = 0,
        /// <summary>取选中的记录</summary>
        Selected = 1, GridSelectedRows = Selected, fioNeedFocusedRows = Selected,
        /// <summary>取全部记录</summary>
        Everything = 2,
        /// <summary>服务端执行</summary>
        Server = 4,
        /// <summary>由对话框处理</summary>
        Dialog = 8,
        /// <summary>
        /// The value 13 sets the Selected, Server and Dialog bits at once (1|4|8), so every test
        /// for those three flags is true for it. That includes the Dialog test, which makes
        /// FuncArgsHandleClient return without collecting IDs.
        /// </summary>
        UseEntity = 13,
        NeedConfirm = 0x10, fioNeedConfirm = NeedConfirm, AskBefore = NeedConfirm, WithConfirmMsg = NeedConfirm, CheckMsgYesNo = NeedConfirm,
        NeedRecord = 0x20, CheckCurrentRecord = NeedRecord,
        NeedFields = 0x40,
        SelfOnly = 0x80,
        SkipParamHandle = 0x100,
        ReturnValueParamAssign = 0x200,
        RaiseException = 0x400, RaiseExceptionIfMsgIsNotEmpty = RaiseException,
        fioNotEditMainDTable = 0x800,
        fioSelectedMultiResult = 0x1000,
        fioNotNewNonKeyRecord = 0x2000,
        fioIsQueryFunc = 0x4000,
        fioFilterRows = 0x8000,
        fioNotSaveRecord = 0x10000,
        Strict3 = 0x20000,
        SkipDataContext = 0x40000,
        Resolve = 0x80000,
        ReadOnlyControl = 0x100000,
        NonSelectRow_NoHandle_HandleEx1_HandleEx2 = 0x200000,
        Exclude2Phase = 0x400000,
        StoreOrCheckTrue = 0x800000,
        /// <summary>
        /// FuncClient checks this bit to save the entity after the function has run.
        /// </summary>
        StoreAfterRun = 0x1000000,
        RestartLogin = 0x2000000,
        ReadOnly = 0x4000000,
        NotReadOnly = 0x8000000,
        NoLogin = 0x10000000,
        MessageAfter = 0x20000000, HintSuccess = MessageAfter,
        Hidden = 0x40000000,
        FillParamsFromRecord = 0x80000000,
        /// <summary>
        /// From here upward the values need more than 32 bits, so this enum has to stay based on
        /// long.
        /// </summary>
        DefaultParams = 0x100000000,
        CheckBeforeStore = 0x200000000,
        AfterCommit = 0x400000000,
    }

    /// <summary>
    /// 删除检查的时机
    /// </summary>
    [Flags]
    public enum DeleteCheckerOption
    {
        /// <summary>客户端删除绑定行时检查</summary>
        ApplyingBind = 1,
        /// <summary>服务端更新前检查</summary>
        Before = 2,
        /// <summary>
        /// Delete equals ApplyingBind|Before, which is 3; Modify takes the next free bit.
        /// </summary>
        Delete = ApplyingBind | Before,
        Modify = 4,
    }

    /// <summary>
    /// 服务端表适配器事件类型
    /// </summary>
    public enum MDAdapterEventType
    {
        /// <summary>
        /// Not [Flags]: each value names a single event type, and the values are not combined.
        /// </summary>
        FetchingData = 1,
        FetchedData = 2,
        DoFetchData = 3,
        DoFetchCount = 4,
        DoFetchRefreshInfo = 5,
        DoingWhereGet = 6,
        DoUpdateRecord = 7,
        PreUpdating = 8,
        PostUpdated = 9,
        UpdatingRecord = 10,
        UpdatedRecord = 11,
    }

    /// <summary>
    /// 实体打开方式（作为记录所属应用之外可见的值）
    /// </summary>
    public enum EntityOpenMode
    {
        emEdit = -1,
        emView = -2,
        emSelect = -3,
        emEditView = -4,
    }

    /// <summary>
    /// 赋值插件的时机
    /// </summary>
    [Flags]
    public enum AssignorOption
    {
        /// <summary>
        /// Four separate bits, so the options combine freely; for example OnInsert|OnUpdate is 6.
        /// </summary>
        Trigger = 1,
        OnInsert = 2,
        OnUpdate = 4,
        OnlyUseWhenEmpty = 8,
    }

    /// <summary>
    /// 实体扩展选项
    /// </summary>
    [Flags]
    public enum EntityExtendOption
    {
        /// <summary>
        /// Two independent bits that may be set together, giving 3.
        /// </summary>
        FromOptionTable = 1,
        AddToolButton = 2,
    }
}

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 服务端适配器插件的类型（作为插件的序号）
    /// </summary>
    public enum AdapterType
    {
        TableAdapter = 1,
    }

    /// <summary>
    /// 数据库单元（mdDB 的 DB_ID）
    /// </summary>
    public static class DataBaseUnit
    {
        /// <summary>模型（系统）库</summary>
        public const int System = 1;
    }
}
