/*
 * Maps named field and table definitions to the plugins they receive. Each socket class returns a
 * fixed host name. In OnLoadPlugins it builds plugin objects, sets their Owner to the field or
 * table being loaded, configures them and registers them with AddPlugin under a numeric slot and a
 * replace code. Each small factory class only returns a new instance of one socket. Some plugins
 * take delegates to private methods that supply run-time values, such as the current user name,
 * the session server time or the section ID, or that write filter text to a TextWriter.
 */
namespace Welroren.MDA.Codes {
    using Welroren.MDA.Base;
    using Welroren.MDA.PlugIn;
    using Welroren.MDA.Utils;
    using System;
    using System.IO;
    
    
    /// <summary>
    /// Socket for the "BaseAbstractAtom" host, which attaches up to six checker and handler plugins
    /// in slots 100 to 105.
    /// </summary>
    public class BaseAbstractAtom__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "BaseAbstractAtom";
            }
        }
        
        /// <summary>
        /// Each plugin comes from a static Build call on the sender rather than a constructor. A
        /// null result is skipped, so the field gets only the plugins whose Build returned an
        /// object, and the slot numbers stay fixed whichever ones are missing. The sender null
        /// check is repeated before each block, so a null sender adds nothing and no Build is
        /// called.
        /// </summary>
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                FieldRegexChecker __Instance__0 = Welroren.MDA.Base.FieldRegexChecker.Build(sender);
                if ((__Instance__0 != null)) {
                    // Owner is set before AddPlugin, so the plugin already points back to its
                    // field when the field registers it.
                    __Instance__0.Owner = sender;
                    sender.AddPlugin(100, __Instance__0, PluginSocketReplaceCode.Auto);
                }
            }
            if ((sender != null)) {
                FieldValueRangeChecker __Instance__1 = Welroren.MDA.Base.FieldValueRangeChecker.Build(sender);
                if ((__Instance__1 != null)) {
                    __Instance__1.Owner = sender;
                    sender.AddPlugin(101, __Instance__1, PluginSocketReplaceCode.Auto);
                }
            }
            if ((sender != null)) {
                FieldEnumHandler __Instance__2 = Welroren.MDA.PlugIn.FieldEnumHandler.Build(sender);
                if ((__Instance__2 != null)) {
                    __Instance__2.Owner = sender;
                    sender.AddPlugin(102, __Instance__2, PluginSocketReplaceCode.Auto);
                }
            }
            if ((sender != null)) {
                ClientDupChecker_ForField __Instance__3 = Welroren.MDA.PlugIn.ClientDupChecker_ForField.Build(sender);
                if ((__Instance__3 != null)) {
                    __Instance__3.Owner = sender;
                    sender.AddPlugin(103, __Instance__3, PluginSocketReplaceCode.Auto);
                }
            }
            if ((sender != null)) {
                FieldRefHandler __Instance__4 = Welroren.MDA.Base.FieldRefHandler.Build(sender);
                if ((__Instance__4 != null)) {
                    __Instance__4.Owner = sender;
                    sender.AddPlugin(104, __Instance__4, PluginSocketReplaceCode.Auto);
                }
            }
            if ((sender != null)) {
                DefaultValuePlugin __Instance__5 = Welroren.MDA.PlugIn.DefaultValuePlugin.Build(sender);
                if ((__Instance__5 != null)) {
                    __Instance__5.Owner = sender;
                    sender.AddPlugin(105, __Instance__5, PluginSocketReplaceCode.Auto);
                }
            }
        }
    }
    
    /// <summary>
    /// Factory for BaseAbstractAtom__Field; Create ignores the host argument and returns a fresh
    /// socket on each call.
    /// </summary>
    public class F__17 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new BaseAbstractAtom__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "CreateUser" host, which assigns the current user name to the field through a
    /// single assignor plugin.
    /// </summary>
    public class CreateUser__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "CreateUser";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                // The plugin is created directly, with no null check after the constructor, unlike
                // the Build-based sockets above.
                ClientAssignor2_ForField __Instance__1 = new ClientAssignor2_ForField(sender);
                __Instance__1.Owner = sender;
                // The value expression calls __DD180851 when it is evaluated, so the user name is
                // read at that moment, not when the plugin is loaded.
                __Instance__1.Expr = new EventExpr<object, IRecContext>(__DD180851, "");
                __Instance__1.TrigPoint = ClientTableHookerPoint.On_Server_Before_Load;
                // The trigger list holds exactly one entry, the empty string, rather than being an
                // empty array.
                __Instance__1.TriggerFields = new string[] {
                        string.Empty};
                // NoOverride is true while the other No* flags are false, and DelayMilliseconds is
                // zero; AJAXType is None.
                __Instance__1.NoOverride = true;
                __Instance__1.NoTrig = false;
                __Instance__1.NoLookUp = false;
                __Instance__1.NoModifyAssignedField = false;
                __Instance__1.AJAXType = AJAXTypeCode.None;
                __Instance__1.DelayMilliseconds = 0;
                sender.AddPlugin(1, __Instance__1, PluginSocketReplaceCode.New_Host_Replace);
            }
        }
        
        /// <summary>
        /// Returns the user name of the current application environment each time the assignor
        /// evaluates its expression.
        /// </summary>
        private object __DD180851(object sender, IRecContext e) {
            return AppEnv.Current.UserName;
        }
    }
    
    /// <summary>
    /// Factory for CreateUser__Field; Create ignores the host argument and returns a new socket on
    /// each call.
    /// </summary>
    public class F__180832 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new CreateUser__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "DateRange" host, which adds one DateRangeHelpPlugIn in slot 1 with no
    /// further settings.
    /// </summary>
    public class DateRange__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "DateRange";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                DateRangeHelpPlugIn __Instance__2 = new DateRangeHelpPlugIn(sender);
                __Instance__2.Owner = sender;
                sender.AddPlugin(1, __Instance__2, PluginSocketReplaceCode.New_Host_Replace);
            }
        }
    }
    
    /// <summary>
    /// Factory for DateRange__Field; Create ignores the host argument and returns a new socket on
    /// each call.
    /// </summary>
    public class F__273 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new DateRange__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "Enum16bit" host, which adds a modal form opener whose filter comes from the
    /// field's enum ID; no FormName is set here.
    /// </summary>
    public class Enum16bit__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "Enum16bit";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                OpenFormForField1 __Instance__4 = new OpenFormForField1(sender);
                __Instance__4.Owner = sender;
                // The Where template is a delegate, so the filter text is written fresh for each
                // record context rather than fixed at load time.
                __Instance__4.Where = new EventTemplate<IRecContext>(__DD70789, "");
                __Instance__4.Options = FormOpenerOption.Modal;
                sender.AddPlugin(1, __Instance__4, PluginSocketReplaceCode.Auto);
            }
        }
        
        /// <summary>
        /// Writes a filter of the form "&lt;Enum_Id&gt;=" followed by the enum ID of the field's
        /// TDefine, so an ID of 7 gives "&lt;Enum_Id&gt;=7". The cast to FieldEventContext throws
        /// InvalidCastException if e is another IRecContext type.
        /// </summary>
        private void __DD70789(object sender, IRecContext e, TextWriter Response) {
            Response.Write("<Enum_Id>=");
            Response.Write(((FieldEventContext)(e)).Field.TDefine.Enum_ID);
        }
    }
    
    /// <summary>
    /// Factory for Enum16bit__Field; Create ignores the host argument and returns a new socket on
    /// each call.
    /// </summary>
    public class F__10074 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new Enum16bit__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "Enum8bit" host, which opens the "mdEnum.Edit" form in slot 3 with the CanNew
    /// option instead of Modal.
    /// </summary>
    public class Enum8bit__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "Enum8bit";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                OpenFormForField1 __Instance__6 = new OpenFormForField1(sender);
                __Instance__6.Owner = sender;
                __Instance__6.FormName = "mdEnum.Edit";
                __Instance__6.Where = new EventTemplate<IRecContext>(__DD170940, "");
                __Instance__6.Options = FormOpenerOption.CanNew;
                sender.AddPlugin(3, __Instance__6, PluginSocketReplaceCode.Auto);
            }
        }
        
        /// <summary>
        /// Builds the same "&lt;Enum_Id&gt;=" filter as the Enum16bit handler, taken from the
        /// current field's TDefine.Enum_ID.
        /// </summary>
        private void __DD170940(object sender, IRecContext e, TextWriter Response) {
            Response.Write("<Enum_Id>=");
            Response.Write(((FieldEventContext)(e)).Field.TDefine.Enum_ID);
        }
    }
    
    /// <summary>
    /// Factory for Enum8bit__Field; Create ignores the host argument and returns a new socket on
    /// each call.
    /// </summary>
    public class F__250 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new Enum8bit__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "Image_Index" host, which adds one AtomImageIndexPlugin in slot 1.
    /// </summary>
    public class Image_Index__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "Image_Index";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                AtomImageIndexPlugin __Instance__7 = new AtomImageIndexPlugin(sender);
                __Instance__7.Owner = sender;
                sender.AddPlugin(1, __Instance__7, PluginSocketReplaceCode.New_Host_Replace);
            }
        }
    }
    
    /// <summary>
    /// Factory for Image_Index__Field; Create ignores the host argument and returns a new socket on
    /// each call.
    /// </summary>
    public class F__175380 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new Image_Index__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "Line_no" host, which pairs a line-number plugin in slot 1 with a record-move
    /// plugin in slot 2, the same layout Seq_No uses.
    /// </summary>
    public class Line_no__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "Line_no";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                ClientLineNoPlugin __Instance__9 = new ClientLineNoPlugin(sender);
                __Instance__9.Owner = sender;
                sender.AddPlugin(1, __Instance__9, PluginSocketReplaceCode.New_Host_Replace);
            }
            if ((sender != null)) {
                ClientRecordMovePlugIn __Instance__10 = new ClientRecordMovePlugIn(sender);
                __Instance__10.Owner = sender;
                sender.AddPlugin(2, __Instance__10, PluginSocketReplaceCode.New_Host_Replace);
            }
        }
    }
    
    /// <summary>
    /// Factory for Line_no__Field; Create ignores the host argument and returns a new socket on
    /// each call.
    /// </summary>
    public class F__340 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new Line_no__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "Modified_User" host, which adds three plugins in slots 1 to 3: an ID plugin,
    /// a user form opener and a default value set to the current user name.
    /// </summary>
    public class Modified_User__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "Modified_User";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                ModifiedIDPlugIn __Instance__13 = new ModifiedIDPlugIn(sender);
                __Instance__13.Owner = sender;
                sender.AddPlugin(1, __Instance__13, PluginSocketReplaceCode.New_Host_Replace);
            }
            if ((sender != null)) {
                OpenFormForField1 __Instance__14 = new OpenFormForField1(sender);
                __Instance__14.Owner = sender;
                __Instance__14.FormName = "mymda_User_Edit";
                // This filter is a constant string that refers to the @Modified_User parameter by
                // name, unlike the delegate-built filters of the enum sockets.
                __Instance__14.Where = new ConstExpr<string, IRecContext>("<User_Name> = @Modified_User");
                __Instance__14.Options = FormOpenerOption.CanNew;
                sender.AddPlugin(2, __Instance__14, PluginSocketReplaceCode.Auto);
            }
            if ((sender != null)) {
                TFieldDefaultValuePlugin __Instance__16 = new TFieldDefaultValuePlugin(sender);
                __Instance__16.Owner = sender;
                // The default value is computed by __DD2017525 each time the expression is
                // evaluated.
                __Instance__16.Expression = new EventExpr<object, IRecContext>(__DD2017525, "");
                sender.AddPlugin(3, __Instance__16, PluginSocketReplaceCode.New_Host_Replace);
            }
        }
        
        /// <summary>
        /// Returns the current environment's user name, the same value the CreateUser assignor
        /// uses.
        /// </summary>
        private object __DD2017525(object sender, IRecContext e) {
            return AppEnv.Current.UserName;
        }
    }
    
    /// <summary>
    /// Factory for Modified_User__Field; Create ignores the host argument and returns a new socket
    /// on each call.
    /// </summary>
    public class F__335 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new Modified_User__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "ModifyTime" host, which registers only slot 2: a default value taken from
    /// the session's server time.
    /// </summary>
    public class ModifyTime__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "ModifyTime";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                TFieldDefaultValuePlugin __Instance__20 = new TFieldDefaultValuePlugin(sender);
                __Instance__20.Owner = sender;
                __Instance__20.Expression = new EventExpr<object, IRecContext>(__DD2017518, "");
                sender.AddPlugin(2, __Instance__20, PluginSocketReplaceCode.New_Host_Replace);
            }
        }
        
        /// <summary>
        /// Reads ServerTime from the current session, not the local machine clock, at the moment
        /// the default is evaluated.
        /// </summary>
        private object __DD2017518(object sender, IRecContext e) {
            return AppEnv.Current.Session.ServerTime;
        }
    }
    
    /// <summary>
    /// Factory for ModifyTime__Field; Create ignores the host argument and returns a new socket on
    /// each call.
    /// </summary>
    public class F__337 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new ModifyTime__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "Percent" host, which hooks OnValidateChange in slot 3 to check that a
    /// proposed value lies between 0 and 100.
    /// </summary>
    public class Percent__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "Percent";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                MDFieldEventPlugin __Instance__22 = new MDFieldEventPlugin(sender);
                __Instance__22.Owner = sender;
                __Instance__22.Event = new EventExpr<bool, object>(__DD69699, "");
                __Instance__22.EventType = MDFieldEventType.OnValidateChange;
                sender.AddPlugin(3, __Instance__22, PluginSocketReplaceCode.New_Host_Replace);
            }
        }
        
        /// <summary>
        /// Converts the proposed value to decimal and raises an error on the changed row when it
        /// falls below 0 or above 100. Both bounds are inclusive, so 0 and 100 pass and 100.5
        /// fails. The method returns false in every case, whether or not an error was raised.
        /// </summary>
        private bool __DD69699(object sender, object e) {
            MDField __Local__0_Field = (sender as MDField);
            TFieldChangeArgs __Local__1_Args = (e as TFieldChangeArgs);
            decimal __Local__2_Value = TConvert.ToDecimal(__Local__1_Args.ProposedValue);
            if (((__Local__2_Value < 0)
                        || (__Local__2_Value > 100))) {
                __Local__0_Field.RaiseError(__Local__1_Args.Row, "必须在0到100之间取值");
            }
            return false;
        }
    }
    
    public class F__10090 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new Percent__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "Seq_No" host, which uses the same two-slot layout as Line_no but with a
    /// sequence-number plugin in slot 1.
    /// </summary>
    public class Seq_No__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "Seq_No";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                ClientSeqNoPlugin __Instance__25 = new ClientSeqNoPlugin(sender);
                __Instance__25.Owner = sender;
                sender.AddPlugin(1, __Instance__25, PluginSocketReplaceCode.New_Host_Replace);
            }
            if ((sender != null)) {
                ClientRecordMovePlugIn __Instance__26 = new ClientRecordMovePlugIn(sender);
                __Instance__26.Owner = sender;
                sender.AddPlugin(2, __Instance__26, PluginSocketReplaceCode.New_Host_Replace);
            }
        }
    }
    
    /// <summary>
    /// Factory for Seq_No__Field; Create ignores the host argument and returns a new socket on each
    /// call.
    /// </summary>
    public class F__283 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new Seq_No__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "User_Name" host, which opens the "cmUserAll" form modally, filtered to the
    /// field's current text.
    /// </summary>
    public class User_Name__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "User_Name";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                OpenFormForField1 __Instance__28 = new OpenFormForField1(sender);
                __Instance__28.Owner = sender;
                __Instance__28.FormName = "cmUserAll";
                __Instance__28.Where = new EventTemplate<IRecContext>(__DD59936, "");
                __Instance__28.Options = FormOpenerOption.Modal;
                sender.AddPlugin(1, __Instance__28, PluginSocketReplaceCode.Auto);
            }
        }
        
        /// <summary>
        /// Writes the filter &lt;User_Name&gt; = 'value' and doubles each single quote first, so
        /// a'b becomes a''b and stays inside the quoted literal. When the field is null,
        /// TextWriter.Write writes nothing and the filter ends as &lt;User_Name&gt; = ''.
        /// </summary>
        private void __DD59936(object sender, IRecContext e, TextWriter Response) {
            string __Local__0_Value = ((FieldEventContext)(e)).ThisField.AsString;
            if ((__Local__0_Value != null)) {
                __Local__0_Value = __Local__0_Value.Replace("\'", "\'\'");
            }
            Response.Write("<User_Name> = \'");
            Response.Write(__Local__0_Value);
            Response.Write("\'");
        }
    }
    
    /// <summary>
    /// Factory for User_Name__Field; Create ignores the host argument and returns a new socket on
    /// each call.
    /// </summary>
    public class F__344 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new User_Name__Field();
        }
    }
    
    /// <summary>
    /// Socket for the "ValueRange" host, which adds one ClientComnRangePlugIn in slot 1.
    /// </summary>
    public class ValueRange__Field : PluginSocket_MDField {
        
        public override string HostName {
            get {
                return "ValueRange";
            }
        }
        
        protected override void OnLoadPlugins(MDField sender) {
            if ((sender != null)) {
                ClientComnRangePlugIn __Instance__29 = new ClientComnRangePlugIn(sender);
                __Instance__29.Owner = sender;
                sender.AddPlugin(1, __Instance__29, PluginSocketReplaceCode.New_Host_Replace);
            }
        }
    }
    
    /// <summary>
    /// Factory for ValueRange__Field; Create ignores the host argument and returns a new socket on
    /// each call.
    /// </summary>
    public class F__10108 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new ValueRange__Field();
        }
    }
    
    /// <summary>
    /// Table socket for the "BaseAbstractTable" host, which adds a cache handler in slot 110 when
    /// its Build call returns one.
    /// </summary>
    public class BaseAbstractTable__Table : PluginSocket_MDTable {
        
        public override string HostName {
            get {
                return "BaseAbstractTable";
            }
        }
        
        protected override void OnLoadPlugins(MDTable sender) {
            if ((sender != null)) {
                TableCacheHandler __Instance__0 = Welroren.MDA.Base.TableCacheHandler.Build(sender);
                if ((__Instance__0 != null)) {
                    __Instance__0.Owner = sender;
                    sender.AddPlugin(110, __Instance__0, PluginSocketReplaceCode.Auto);
                }
            }
        }
    }
    
    /// <summary>
    /// Factory for BaseAbstractTable__Table; Create ignores the host argument and returns a new
    /// socket on each call.
    /// </summary>
    public class F__61 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new BaseAbstractTable__Table();
        }
    }
    
    /// <summary>
    /// Table socket for the "IRecordSection" host, which attaches its plugin to the table's
    /// Section_ID field instead of to the table itself.
    /// </summary>
    public class IRecordSection__Table : PluginSocket_MDTable {
        
        public override string HostName {
            get {
                return "IRecordSection";
            }
        }
        
        protected override void OnLoadPlugins(MDTable sender) {
            MDField __Local__8_Field = null;
            // The field is found by the interface name returned by HostName plus the member name
            // "Section_ID". Changing HostName would therefore change which field is found, and
            // when none is found no plugin is added.
            __Local__8_Field = sender.GetFieldByInterface(this.HostName, "Section_ID", true);
            if ((__Local__8_Field != null)) {
                RecordSectionClient __Instance__8 = new RecordSectionClient(__Local__8_Field);
                __Instance__8.Owner = __Local__8_Field;
                __Instance__8.Value = new EventExpr<object, FieldDefine>(__DD338191, "");
                // ViewValues is an empty array, not null.
                __Instance__8.ViewValues = new IExpr<object, FieldDefine>[] {
                        };
                __Local__8_Field.AddPlugin(1, __Instance__8, PluginSocketReplaceCode.New_Host_Replace);
            }
        }
        
        /// <summary>
        /// Returns the ID of the current environment's section at evaluation time.
        /// </summary>
        private object __DD338191(object sender, FieldDefine e) {
            return AppEnv.Current.Section.Section_ID;
        }
    }
    
    /// <summary>
    /// Factory for IRecordSection__Table; Create ignores the host argument and returns a new socket
    /// on each call.
    /// </summary>
    public class F__336534 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new IRecordSection__Table();
        }
    }
    
    /// <summary>
    /// Table socket for the "ISupportPYShort" host, which adds a plugin to the PYShort field that
    /// reads from the "Title" field.
    /// </summary>
    public class ISupportPYShort__Table : PluginSocket_MDTable {
        
        public override string HostName {
            get {
                return "ISupportPYShort";
            }
        }
        
        protected override void OnLoadPlugins(MDTable sender) {
            MDField __Local__9_Field = null;
            // The field is looked up through the interface named by HostName; when it is not
            // found, the table gets no plugin.
            __Local__9_Field = sender.GetFieldByInterface(this.HostName, "PYShort", true);
            if ((__Local__9_Field != null)) {
                GenPYShortPlugIn __Instance__9 = new GenPYShortPlugIn(__Local__9_Field);
                __Instance__9.Owner = __Local__9_Field;
                __Instance__9.SourceFieldName = "Title";
                __Local__9_Field.AddPlugin(1, __Instance__9, PluginSocketReplaceCode.New_Host_Replace);
            }
        }
    }
    
    /// <summary>
    /// Factory for ISupportPYShort__Table; Create ignores the host argument and returns a new
    /// socket on each call.
    /// </summary>
    public class F__310729 : BaseSocketFactory {
        
        public override object Create(ISocketDefine host) {
            return new ISupportPYShort__Table();
        }
    }
}
