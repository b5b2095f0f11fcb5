using System;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 回调的 CALLBACk
    /// </summary>
    /// <param name="sender">调用者</param>
    /// <param name="data">调用传入对象</param>
    public delegate void ProcCallBack(object sender, object data);


    /// <summary>
    /// 带返回值的 CALLBACk
    /// </summary>
    /// <param name="result">返回值</param>
    /// <param name="tag">标签</param>
    public delegate void ProcValueCall(object result, object tag);



    /// <summary>
    /// 处理存储过程返回的结果集
    /// </summary>
    /// <typeparam name="T">临时结果集的业务对象类型</typeparam>
    /// <param name="reader">原数据集</param>
    /// <param name="value">临时业务对象</param>
    public delegate void SmartReader<T>(System.Data.IDataReader reader, out T value);

    /// <summary>
    /// 无参数代理
    /// </summary>
    public delegate void ProcCall();
    /// <summary>
    /// 无参数，有返回值代理
    /// </summary>
    public delegate object FuncCall();

    public delegate T FillBusinessObject<T>(System.Data.IDataReader AReader);
    /// <summary>
    /// token分析
    /// </summary>
    public enum TSingleToken
    {
        /// <summary>
        /// 末尾
        /// </summary>
        tkEof = 0,
        /// <summary>
        /// 分割符
        /// </summary>
        tkSepa = 1,
        /// <summary>
        /// 符号
        /// </summary>
        tkSymbol = 2,
        /// <summary>
        /// 数字
        /// </summary>
        tkNumber = 3,
        /// <summary>
        /// 字符串
        /// </summary>
        tkString = 4,
        Word = tkSymbol,
        Other = tkSepa
    };

    public interface IInheritedChildItem<TKey> : ISupportName, ISupportID<TKey>
    {


        bool IsActive { get; }

        IInheritedChildItem<TKey> Clone(Object Parent);
    }

    /// <summary>
    /// 数据类型
    /// </summary>
    public enum TDataType
    {
        /// <summary>
        /// 一般对象类型
        /// </summary>
        
        Object = System.TypeCode.Object,

        /// <summary>
        /// A Boolean value
        /// </summary>
        
        Boolean = System.TypeCode.Boolean,
        /// <summary>
        /// A Unicode Character
        /// </summary>
        
        Char = System.TypeCode.Char,
        /// <summary>
        /// An 8 bit unsigned integer
        /// </summary>
        
        Byte = System.TypeCode.Byte,
        /// <summary>
        /// A 16 bit signed integer
        /// </summary>
        
        Int16 = System.TypeCode.Int16,
        /// <summary>
        /// A 32 bit signed integer
        /// </summary>
        
        Int32 = System.TypeCode.Int32,
        /// <summary>
        /// A 64 bit signed integer
        /// </summary>
        
        Int64 = System.TypeCode.Int64,

        /// <summary>
        /// A 64 bit unsigned integer
        /// </summary>
        
        UInt64 = System.TypeCode.UInt64,

        /// <summary>
        /// 单精度浮点类型
        /// </summary>
        
        Single = System.TypeCode.Single,
        /// <summary>
        /// A double precision floating point number
        /// </summary>
        
        Double = System.TypeCode.Double,
        /// <summary>
        /// A fixed point number with 28 digits
        /// </summary>
        
        Decimal = System.TypeCode.Decimal,

        /// <summary>
        /// A Time instant. A point in time.  Refer to DateTime for further explanation
        /// </summary>
        
        DateTime = System.TypeCode.DateTime,
        /// <summary>
        /// An immutable fixed length string up to 2^30 characters
        /// </summary>
        
        String = System.TypeCode.String,

        Guid = 101,

        Binary = 102,

        Timestamp = 103,

        dtMemo = 104,
        dtBLOB = 105,
        dtSByte = System.TypeCode.SByte,
        dtBoolean = Boolean,
        dtString = String,
        dtBytes = Byte,
        dtInt16 = Int16,
        dtInt32 = Int32,
        dtInt = Int32,
        dtInt64 = Int64,
        dtLargeint = Int64,
        dtSingle = Single,
        dtDouble = Double,
        dtExtended = Decimal,
        Currency = Timestamp,
        dtDateTime = DateTime,
        dtGuid = Guid,
        dtbinary = Binary
    }
    /// <summary>
    /// 条件操作符
    /// </summary>
    public enum TWhereOperator
    {
        Equal,
        Great,
        GreateEqual,
        Less,
        LessEqual,
        NoEqual,
        Between,
        In,
        Start,
        Like,
        GLike,
        Include,
        woEqual = Equal,
        wEqual = Equal,
        Eq = Equal,
        EQ = Equal,
        eq = Equal,
        Equ = Equal,
        Equals = Equal,
        Gt = Great,
        MoreOrEqual = GreateEqual,
        LessOrEqual = LessEqual,
        ne = NoEqual,
        Range = Between,
        InList = In,
        woIn = In,
        En = In

    }

            /// <summary>
    /// 多个条件连接操作符
    /// </summary>
    public enum TWhereItemOperator
    {
        And,
        Or,
        woAnd = And,
        wioAnd = And,
        OR = Or
    }
    /// <summary>
    /// 文件对比
    /// </summary>
    public enum FileSyncType
    {
        /// <summary>
        /// 系统错误
        /// </summary>
        None,
        /// <summary>
        /// 文件不存在
        /// </summary>
        NotExists,
        /// <summary>
        /// 完全相同
        /// </summary>
        SameFile,
        /// <summary>
        /// 日期与文件，文件不相同
        /// </summary>
        ExistsNotSame

    }
    /// <summary>
    /// 字段类型
    /// </summary>
    public enum FieldType : sbyte
    {
        ID = 1,

        NVarchar = 2,


        NText = 3,
        Int16 = 4,
        Integer = 5,
        Bigint = 6,
        CodeType = 7,
        Bit = 8,
        Date = 10,
        Datetime = 11,
        Time = 12,
        Month = 13,
        Money = 20,
        Rate = 30,
        Float = 31,
        Decimal = 32,
        Binary = 40,
        Guid = 41,
        Timestamp = 42,
        AutoID = 51,
        SubTable = 90,
        /// <summary>
        /// 用户操作字段,没有实际意义
        /// </summary>
        Action = 91,
        ByteField = 9,
        MoneyField_s = 21,
        BigIntField = 43,
        GroupField = 92,
        RowGroupField = 93,
        Multiselect = 94,
        MultiRef = 95,
        IntField = Integer,
        Int = Integer,
        ShortField = Int16,
        LongField = Bigint,
        Long = Bigint,
        IdentityField = AutoID,
        TimestampField = Timestamp,
        StringField = NVarchar,
        VarChar = NVarchar,
        EntryCode = NVarchar,
        fdtString = NVarchar,
        fdtUString = NVarchar,
        TextField = NText,
        Cmt = NText,
        BoolField = Bit,
        Bool = Bit,
        Enum = CodeType,
        Select = CodeType,
        DateTimeField = Datetime,
        DateField = Date,
        TimeField = Time,
        SrcBinary = Binary,
        MoneyField = Money,
        DoubleField = Float,
        DoubleField_s = Rate,
        DecimalField = Decimal,
        GuidField = Guid,
        DsField = SubTable,
        FunctionField = Action
    }
    /// <summary>
    ///协议类型
    /// </summary>
    public enum MDProtocolType
    {
        WSHttpBinding,
        NetTcpBinding,
        NetNamedPipeBinding,
        BasicHttpBinding,
        webHttp
    }

    /// <summary>
    /// 增删改
    /// </summary>
    [Flags]
    public enum TUpdateKind
    {
        /// <summary>
        /// 插入
        /// </summary>
        Insert = 1,
        /// <summary>
        /// 更新
        /// </summary>
        Update = 2,
        /// <summary>
        /// 删除
        /// </summary>
        Delete = 4,
        ukInsert = Insert,
        ukModify = Update,
        Modify = Update,
        ukDelete = Delete,
        yuDelete = Delete,
        DeleteRecord = Delete
    }

    /// <summary>
    /// 更新采用的提交方式
    /// </summary>
    public enum TUpdateWhere
    {
        Default = 0,

        Key = 1
    }

    /// <summary>
    /// 获取当前跟踪状态
    /// </summary>
    public delegate Boolean GetTraceMode();

    /// <summary>
    /// 广播消息，通过聊天等方式广播
    /// </summary>
    public interface IBroadcastHandler
    {
        void Send(String msg);
    }

    /// <summary>
    /// 数据源
    /// </summary>
    public interface IRecordSource
    {
        DatabaseType DatabaseType { get; }
        String GetFieldName(String fieldName);
        String GetWhere(TBaseWhereItem qryItem);
        bool DoGetWhere(WhereBuildContext_New e);
    }

    public interface ISupportName
    {
        String ObjectName { get; }
    }
    public interface ISupportNameEx : ISupportName
    {
        void ChangObjectName(String value);
    }



    public interface ISupportID<T>
    {
        T ID { get; }
    }


    public interface IAsynExecPresent
    {
        System.Windows.Forms.Control AsyncInit(EventHandler onCancel, out System.Windows.Forms.Control[] excludeCtrls);
        void AsyncStart(String hintInfo, Boolean canCancle);
        void AsyncEnd();
        void AsyncTimer(Boolean canCancle);
    }

    public interface IValidator
    {
        void Validate(Object target, ErrorManager manager);
    }
}
