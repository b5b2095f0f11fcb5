/*
 * Defines the context objects passed to and between bill-processing functions and update handlers.
 * FunctionContext keeps every typed value in its inherited parameter collection under a fixed
 * name, and its getters fall back to a default when that name is absent. Its Owner decides which
 * side's services it exposes: a client owner gives FuncClient and EntityClient, an adapter owner
 * gives FuncAdapter and EntityServer. The IsDone and Cancel flags are set by functions and read
 * back by whoever runs them. BarEnableCheckEventArgs and TableUpdateRecordContext carry one
 * toolbar item or one data row through their events, with similar flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    #region FunctionContext

    /// <summary>
    /// Each property reads and writes a named entry through Contains, the indexer, Add and
    /// InnerGetParams, so values set here are visible to any code that works on the same parameter
    /// collection.
    /// </summary>
    public class FunctionContext : ParamContext
    {
        #region CONST

        /// <summary>
        /// These strings are the parameter keys. The result is stored under "Result", not under a
        /// name matching the property.
        /// </summary>
        const string PN_MainBillID = "MainBillID";
        const string PN_BillID = "BillID";
        const string PN_Timestamp = "Timestamp";
        const string PN_UserID = "UserID";
        const string PN_BillIDList = "BillIDList";
        const string PN_OtherParam = "OtherParam";
        const string PN_Table = "Table";
        const string PN_Date = "Date";
        const string PN_DataSet = "DataSet";
        const string PN_ReturnValue = "Result";

        #endregion
        #region Params Props
        /// <summary>
        ///  MainBillId for current Bill or List of current Bill
        /// </summary>
        public int MainBillID
        {
            get
            {
                // With no MainBillID entry the getter returns 0 rather than throwing.
                if (Contains(PN_MainBillID))
                    return (int)this[PN_MainBillID].Value;
                return 0;
            }
            set
            {
                Add(PN_MainBillID, ParamDirection.Input, value);
                // BillID follows MainBillID only while BillID has never been set. On a fresh
                // context, MainBillID = 5 makes BillID 5; a later MainBillID = 7 leaves BillID at
                // 5.
                if (!Contains(PN_BillID))
                    BillID = value;
            }
        }
        /// <summary>
        /// ID for current Bill or List of current Bill
        /// </summary>
        public virtual int BillID
        {
            get
            {
                if (Contains(PN_BillID))
                    return (int)this[PN_BillID].Value;
                return 0;
            }
            set
            {
                Add(PN_BillID, ParamDirection.Input, value);
            }
        }

        public virtual long Timestamp
        {
            get
            {
                if (Contains(PN_Timestamp))
                    return (long)this[PN_Timestamp].Value;
                return 0;
            }
            set
            {
                Add(PN_Timestamp, ParamDirection.Input, value);
            }
        }
        public virtual int UserID
        {
            get
            {
                if (Contains(PN_UserID))
                    return (int)this[PN_UserID].Value;
                else
                    return AppEnv.Current.UserID;
            }
            set
            {
                Add(PN_UserID, ParamDirection.Input, value);
            }
        }

        public virtual List<int> BillIDList
        {
            get
            {
                // The getter creates and stores an empty list on first read. Items a caller adds
                // to the returned list therefore stay in the context, and the getter never returns
                // null.
                if (!Contains(PN_BillIDList))
                    Add(PN_BillIDList, ParamDirection.Input, new List<int>());
                return (List<int>)this[PN_BillIDList].Value;
            }
        }

        public virtual object OtherParam
        {
            get
            {
                if (Contains(PN_OtherParam))
                    return this[PN_OtherParam].Value;
                return null;
            }
            set
            {
                Add(PN_OtherParam, ParamDirection.Input, value);
            }
        }

        public virtual DataTable Table
        {
            get
            {
                // Unlike the int properties, Table, Date and DataSet are read through
                // InnerGetParams with their expected type.
                return InnerGetParams(PN_Table, typeof(DataTable), true) as DataTable;
            }
            set
            {
                Add(PN_Table, ParamDirection.Input, value);
            }
        }

        public virtual DateTime Date
        {
            get
            {
                return (DateTime)InnerGetParams(PN_Date, typeof(DateTime), true);
            }
            set
            {
                Add(PN_Date, ParamDirection.Input, value);
            }
        }

        public virtual DataSet DataSet
        {
            get
            {
                return InnerGetParams(PN_DataSet, typeof(DataSet), true) as DataSet;
            }
            set
            {
                Add(PN_DataSet, ParamDirection.Input, value);
            }
        }

        #endregion
        #region Ctor & destor

        /// <summary>
        /// The sender passed to the base is null and Owner is left unassigned. Until Owner is set,
        /// GetDefine, EntityClient and EntityServer throw MDAException.
        /// </summary>
        protected FunctionContext()
            : base(null)
        {
            Cancel = false;
            IsDone = false;
        }
        [Obsolete]
        public FunctionContext(object sender)
            : base(sender)
        {
            // The sender goes both to the base constructor and into the overridden Owner, whose
            // setter only this class and derived types can call.
            Owner = sender;
            Cancel = false;
            IsDone = false;
        }
        #endregion
        #region Properties

        // 用于从MDFunctionBase向MDEntity传递作用于的MDClient对象
        // 以使得MDEntity知道应该有哪里数据
        public override object Owner { get; protected set; }

        /// <summary>
        /// 改功能函数已经执行完毕，系统不必再对其后的功能函数进行调用
        /// </summary>
        public bool IsDone { get; set; }

        /// <summary>
        /// 请求取消此次操作
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// 请求的操作是否在服务器端执行
        /// </summary>
        public bool IsServerSide { get; set; }

        /// <summary>
        /// 是否禁止重入
        /// </summary>
        public bool IsTransaction { get; set; }

        /// <summary>
        /// FuncClient and FuncAdapter are casts of the same Owner. At most one is non-null, and
        /// both are null when Owner is neither type.
        /// </summary>
        public MDFunctionClient FuncClient
        {
            get
            {
                return Owner as MDFunctionClient;
            }
        }

        public MDFunctionAdapter FuncAdapter
        {
            get
            {
                return Owner as MDFunctionAdapter;
            }
        }

        public FunctionDefine GetDefine()
        {
            // The client owner is checked before the adapter. An owner of neither type raises
            // MDAException instead of returning null.
            if(FuncClient!=null)
                return FuncClient.Define;
            else if(FuncAdapter!=null)
                return FuncAdapter.Define;
            else
                throw new MDAException("Function Context has not assign Runner");
        }

        #endregion
        #region for Client Data Query

        public MDEntityClient EntityClient
        {
            get
            {
                // This property is only usable when the owner is a client; any other owner makes
                // it throw.
                if (FuncClient != null)
                    return FuncClient.Entity;
                throw new MDAException("Entity Client not availible in context");
            }
        }

        [Obsolete("Please use FunctionContext itself instead")]
        public FunctionContext Param
        {
            get
            {
                return this;
            }
        }
        #endregion
        #region for Server Update

        public MDEntityServer EntityServer
        {
            get
            {
                // This property is only usable when the owner is an adapter, the server-side
                // counterpart of EntityClient.
                if (FuncAdapter != null)
                    return FuncAdapter.Entity;
                throw new MDAException("Entity Server not availible in context");
            }
        }
        #endregion
        #region For Result and Output Params
        public object Result
        {
            get
            {
                if (Contains(PN_ReturnValue))
                    return this[PN_ReturnValue].Value;
                return null;
            }
            set
            {
                // Result is the only entry this class writes with Output direction, which marks it
                // apart from the input parameters.
                Add(PN_ReturnValue, ParamDirection.Output, value);
            }
        }
        #endregion
    }
    #endregion

    #region BarEnableCheckEventArgs

    /// <summary>
    /// Event arguments for a toolbar item's enable check. IsDone starts false and handlers set it.
    /// </summary>
    public class BarEnableCheckEventArgs : EventArgs
    {
        public BarEnableCheckEventArgs(IBarItem barItem)
            : base()
        {
            // The assignment goes through the barItem property setter, which stores the value in
            // the item field.
            this.barItem = barItem;
            IsDone = false;
        }
        private IBarItem item;

        public IBarItem barItem
        {
            get { return item; }
            set
            {
                // The field is written only when the new reference differs from the current one;
                // the setter has no other effect.
                if (item != value)
                {
                    item = value;
                }
            }
        }


        public bool IsDone { get; set; }
    }
    #endregion
    #region TableUpdateRecordContext

    /// <summary>
    /// Event arguments for updating a single row. Owner, Row and TableContext are fixed at
    /// construction. UpdateKind, UpdateFields and the flags can still be changed by handlers.
    /// </summary>
    public class TableUpdateRecordContext : EventArgs
    {
        public MDTableAdapter Owner { get; private set; }
        public DataRow Row { get; private set; }
        public bool IsDone { get; set; }
        public bool IsCancel { get; set; }
        public TUpdateKind UpdateKind { get; set; }
        public TableUpdateContext TableContext { get; private set; }
        public bool TryUpdateExTable { get; set; }
        public MDFielAdapterList UpdateFields { get; set; }

        /// <summary>
        /// TableUpdateRecordContext 记录更新事件上下文对象的构造函数
        /// </summary>
        /// <remarks>因为更新过程是以方法调用的形式，所以值在创建的时候已经确定，不提供Row和TableName的"Set"方法</remarks>
        /// <param name="owner">此记录更新事件上下文对象所属的</param>
        /// <param name="TableContext">TableUpdateContext类型，指示此操作记录的上下文环境</param>
        /// <param name="Row">需要更新（插入、修改、删除）的记录对象</param>
        /// <param name="UpdateKind">更新操作的类型</param>
        /// <param name="UpdateFields">需要更新的字段，非空时生成的更新SQL中只更新包含在这个集合中的字段</param>
        public TableUpdateRecordContext(MDTableAdapter owner, TableUpdateContext TableContext, DataRow Row, TUpdateKind UpdateKind, MDFielAdapterList UpdateFields)
        {
            this.Owner = owner;
            this.TableContext = TableContext;
            this.Row = Row;
            this.UpdateKind = UpdateKind;
            // IsCancel and TryUpdateExTable are not assigned here, so they start at false.
            // UpdateFields is stored exactly as passed in, including null.
            this.IsDone = false;
            this.UpdateFields = UpdateFields;
        }
    }
    #endregion
}
