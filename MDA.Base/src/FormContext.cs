/*
 * Holds the parameter object passed through a record save and the event arguments passed when one
 * form opens another. EntityUpdateContext keeps its save data as named entries in the inherited
 * ParamContext, each with a direction. It adds cancel and done flags and a table list built on
 * demand. FormOpenPluginContext carries both forms and one context object, read through typed
 * accessors.
 */
using System;
using System.Windows.Forms;
using System.ServiceModel;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 表更新事件处理的处理数据类。
    /// </summary>
    public class EntityUpdateContext : ParamContext
    {
        /// <summary>
        /// Names under which the typed properties below store and read their values; a property's
        /// getter and setter must use the same name.
        /// </summary>
        internal const string PN_Delta = "Delta";
        internal const string PN_RefreshData = "RefreshData";
        internal const string PN_NeedRefresh = "NeedRefresh";
        internal const string PN_OrgTimestamp = "OrgTimestamp";
        internal const string PN_UpdateDone = "UpdateDone";
        internal const string PN_TableParamDatas = "TableParamDatas";
        internal const string PN_MaxTimestamp = "MaxTimestamp";

        #region 字段
        object _Owner;
        bool _Cancel;
        bool _IsDone;

        /// <summary>
        /// Built on demand from TableParamDatas. It is skipped by serialization, so after
        /// deserialization it is null and the getter builds it again.
        /// </summary>
        [NonSerialized] TableUpdateContextList _TableParams;
        #endregion

        #region 属性
        public override object Owner
        {
            get { return _Owner; }
            protected set { _Owner = value; }
        }
        /// <summary>
        /// 获得或设置该属性，以通知调用方取消事件处理。
        /// </summary>
        public bool Cancel { get { return _Cancel; } set { _Cancel = value; } }
        /// <summary>
        /// 获得或设置该属性，以通知调用方事件处理是否完成。
        /// </summary>
        public bool IsDone { get { return _IsDone; } set { _IsDone = value; } }

        /// <summary>
        /// Setters store the value under its name with a direction: Delta is input only,
        /// RefreshData output only, and the rest both ways. Getters look the value up by name and
        /// type.
        /// </summary>
        public DataSet Delta { get { return InnerGetParams(PN_Delta, typeof(DataSet), false) as DataSet; } set { Add(PN_Delta, ParamDirection.Input, value); } }
        public DataSet RefreshData { get { return InnerGetParams(PN_RefreshData, typeof(DataSet), false) as DataSet; } set { Add(PN_RefreshData, ParamDirection.Output, value); } }
        /// <summary>
        /// This getter unboxes directly, so the stored value must be a bool; the timestamp and
        /// UpdateDone getters convert through TConvert instead.
        /// </summary>
        public bool NeedRefresh { get { return (bool)InnerGetParams(PN_NeedRefresh, typeof(bool), false); } set { Add(PN_NeedRefresh, ParamDirection.InputOutput, value); } }
        public Int64 OrgTimestamp { get { return TConvert.ToInt64(InnerGetParams(PN_OrgTimestamp, typeof(Int64), false)); } set { Add(PN_OrgTimestamp, ParamDirection.InputOutput, value); } }
        public bool UpdateDone { get { return TConvert.ToBoolean(InnerGetParams(PN_UpdateDone, typeof(bool), false)); } set { Add(PN_UpdateDone, ParamDirection.InputOutput, value); } }
        /// <summary>
        /// Setting new table data clears the cached list, so TableParams is rebuilt from the new
        /// data on next access.
        /// </summary>
        public ParamContextListData TableParamDatas { get { return InnerGetParams(PN_TableParamDatas, typeof(ParamContextListData), false) as ParamContextListData; } set { _TableParams = null; Add(PN_TableParamDatas, ParamDirection.Input, value); } }
        public Int64 MaxTimestamp { get { return TConvert.ToInt64(InnerGetParams(PN_MaxTimestamp, typeof(Int64), false)); } set { Add(PN_MaxTimestamp, ParamDirection.InputOutput, value); } }

        public TableUpdateContextList TableParams
        {
            get
            {
                // Built once and reused until TableParamDatas is set again. The explicit cast
                // throws InvalidCastException when Owner is a non-null object that is not an
                // IEntityServer.
                if (_TableParams == null)
                {
                    _TableParams = new TableUpdateContextList(this, (IEntityServer)Owner);
                }
                return _TableParams;
            }
        }
        #endregion

        /// <summary>
        /// Runs the two-argument constructor first, which sets the owner, the flags and the
        /// inherited parameters, and then stores the three save inputs on top.
        /// </summary>
        public EntityUpdateContext(object owner, DataSet Delta, ParamContextListData TableParams, ParamContext Params, bool NeedRefresh)
            : this(owner, Params)
        {
            this.Delta = Delta;
            this.TableParamDatas = TableParams;
            this.NeedRefresh = NeedRefresh;
        }

        /// <summary>
        /// Both constructors that take a base context pass InputOutput as the direction, record the
        /// sender as Owner, and start with Cancel and IsDone false.
        /// </summary>
        public EntityUpdateContext(object sender, ParamContext e)
            : base(sender, e, ParamDirection.InputOutput)
        {
            this.Owner = sender;
            this.Cancel = false;
            this.IsDone = false;
        }

        public EntityUpdateContext(object sender, ParamContextData e)
            : base(sender, e, ParamDirection.InputOutput)
        {
            this.Owner = sender;
            this.Cancel = false;
            this.IsDone = false;
        }

    }

    /// <summary>
    /// 表单事件参数类。
    /// </summary>
    public class FormOpenPluginContext : EventArgs
    {
        bool _Cancel;
        IBaseMDForm _FirstForm;
        IBaseMDForm _SecondForm;
        object _Context;

        /// <summary>
        /// 获得或设置该属性，以通知调用方取消事件处理。
        /// </summary>
        public bool Cancel { get { return _Cancel; } set { _Cancel = value; } }
        public IBaseMDForm FirstForm { get { return _FirstForm; } private set { _FirstForm = value; } }
        public IBaseMDForm SecondForm { get { return _SecondForm; } private set { _SecondForm = value; } }
        public object Context { get { return _Context; } private set { _Context = value; } }

        /// <summary>
        /// Returns Context only when it is a FunctionContext. Otherwise, including when it is null,
        /// it throws MDAException with the expected type filled into the message.
        /// </summary>
        public FunctionContext FunctionContext
        {
            get
            {
                FunctionContext l = Context as FunctionContext;
                if (l != null)
                    return l;
                else throw new MDAException("访问没有定义的动态属性{0}", typeof(FunctionContext));
            }
        }

        /// <summary>
        /// Same check as FunctionContext, for field-relation contexts.
        /// </summary>
        public TFieldRelationArgs FieldContext
        {
            get
            {
                TFieldRelationArgs l = Context as TFieldRelationArgs;
                if (l != null)
                    return l;
                else throw new MDAException("访问没有定义的动态属性{0}", typeof(TFieldRelationArgs));
            }
        }

        public FormOpenPluginContext(IBaseMDForm FirstForm, IBaseMDForm SecondForm, object Context)
        {
            this.FirstForm = FirstForm;
            this.SecondForm = SecondForm;
            this.Context = Context;
            this.Cancel = false;
        }

    }
}
