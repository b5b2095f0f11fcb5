/*
 * Attaches client plugins to seven named functions of the entity client hosted as
 * "mdForm_Edit_Base", and holds the handlers those plugins call. OnLoadPlugins looks up Insert,
 * Duplicate, Form_Open, SychTitle, Form_Menu, Form_Edit and Form_ViewQuery by name. It attaches
 * one configured plugin to each function it finds. Insert and Duplicate open a second form and add
 * a new row to that form's master table before it appears. Form_Open and SychTitle run code
 * directly against the owner's current record and data sources. The last three open another form
 * filtered by Form_ID. F__196164 hands out a fresh socket each time it is asked.
 */
namespace Welroren.MDA.Tools
{
    using System;
    using System.Data;
    using Welroren.MDA.Utils;
    using Welroren.MDA.Base;
    using Welroren.MDA.PlugIn;
    
    
    /// <summary>
    /// Plugin 插件设置插座
    /// </summary>
    public class mdForm_Edit_Base__EntityClient : PluginSocket_MDEntityClient
    {
        
        /// <summary>
        /// Fixed host name for this socket; each socket in this namespace returns a different
        /// literal, and this one is the only thing tying these plugins to the mdForm_Edit_Base
        /// entity.
        /// </summary>
        public override string HostName
        {
            get
            {
                return "mdForm_Edit_Base";
            }
        }
        
        /// <summary>
        /// Each braced block is independent: it looks a function up by name, builds one plugin
        /// whose Owner is that same function, configures it and registers it with AddPlugin. A
        /// block whose lookup returns null adds nothing, and the remaining blocks still run, so an
        /// entity lacking, say, "Duplicate" still gets its other six plugins.
        /// </summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            try{
                {
                    MDFunctionClient __rs_202803207 = null;
                    __rs_202803207 = sender.Funcs[ "Insert", true];
                    if( __rs_202803207 != null)
                    {
                        // Insert opens the "mdForm.AddBox" form; its work is done in the
                        // BeforeOpen hook, and AfterOpen is set to null so nothing runs once the
                        // form is shown.
                        OpenFormForFunc1 __p_202803207 = new OpenFormForFunc1( __rs_202803207);
                        __p_202803207.Owner = __rs_202803207;
                        __p_202803207.FormName = @"mdForm.AddBox";
                        // The handler is wrapped twice, first as an ExprEvent delegate and then as
                        // an EventExpr with an empty second argument, so that it can be stored
                        // where the plugin expects an IExpr returning Boolean.
                        __p_202803207.BeforeOpen = new EventExpr<Boolean, FormOpenPluginContext>( 
                                new ExprEvent<Boolean, FormOpenPluginContext>(
                                    __DD196219
                                 ), "")
                         as IExpr<Boolean, FormOpenPluginContext>;
                        __p_202803207.AfterOpen = null;
                        __p_202803207.OpenOptions = (FormOpenerOption)(1);
                        __p_202803207.Options = (FuncExecutorOption)(8);
                        // Registered with the same arguments as most plugins in this method; only
                        // the Duplicate block passes 5 instead of 1 as the first argument.
                        __rs_202803207.AddPlugin(1, __p_202803207, (PluginSocketReplaceCode)(1));
                    }
                }
                {
                    MDFunctionClient __rs_294178140 = null;
                    __rs_294178140 = sender.Funcs[ "Duplicate", true];
                    if( __rs_294178140 != null)
                    {
                        // Duplicate opens "mdForm_Dup". Its BeforeOpen handler pre-fills the new
                        // row from the owner's current record, so the copy starts from the
                        // selected form rather than from a blank row.
                        OpenFormForFunc1 __p_294178140 = new OpenFormForFunc1( __rs_294178140);
                        __p_294178140.Owner = __rs_294178140;
                        __p_294178140.FormName = @"mdForm_Dup";
                        __p_294178140.BeforeOpen = new EventExpr<Boolean, FormOpenPluginContext>( 
                                new ExprEvent<Boolean, FormOpenPluginContext>(
                                    __DD352551
                                 ), "")
                         as IExpr<Boolean, FormOpenPluginContext>;
                        __p_294178140.OpenOptions = (FormOpenerOption)(32);
                        __p_294178140.Options = (FuncExecutorOption)(8);
                        __rs_294178140.AddPlugin(5, __p_294178140, (PluginSocketReplaceCode)(1));
                    }
                }
                {
                    MDFunctionClient __rs_139409603 = null;
                    __rs_139409603 = sender.Funcs[ "Form_Open", true];
                    if( __rs_139409603 != null)
                    {
                        // Form_Open does not open a form through an opener plugin; it uses an
                        // executor whose RunExpr calls __DD302170 directly.
                        FuncClientExecutor __p_139409603 = new FuncClientExecutor( __rs_139409603);
                        __p_139409603.Owner = __rs_139409603;
                        __p_139409603.RunExpr = new EventExpr<Boolean, FunctionContext>( 
                                new ExprEvent<Boolean, FunctionContext>(
                                    __DD302170
                                 ), "")
                         as IExpr<Boolean, FunctionContext>;
                        __p_139409603.Options = (FuncExecutorOption)(32);
                        __rs_139409603.AddPlugin(1, __p_139409603, (PluginSocketReplaceCode)(1));
                    }
                }
                {
                    MDFunctionClient __rs_24203397 = null;
                    __rs_24203397 = sender.Funcs[ "SychTitle", true];
                    if( __rs_24203397 != null)
                    {
                        // SychTitle also uses an executor, which runs __DD196204 to rewrite titles
                        // and numbers in two data sources.
                        FuncClientExecutor __p_24203397 = new FuncClientExecutor( __rs_24203397);
                        __p_24203397.Owner = __rs_24203397;
                        __p_24203397.RunExpr = new EventExpr<Boolean, FunctionContext>( 
                                new ExprEvent<Boolean, FunctionContext>(
                                    __DD196204
                                 ), "")
                         as IExpr<Boolean, FunctionContext>;
                        __p_24203397.Options = (FuncExecutorOption)(8);
                        __rs_24203397.AddPlugin(1, __p_24203397, (PluginSocketReplaceCode)(1));
                    }
                }
                {
                    MDFunctionClient __rs_295533003 = null;
                    __rs_295533003 = sender.Funcs[ "Form_Menu", true];
                    if( __rs_295533003 != null)
                    {
                        // Form_Menu, Form_Edit and Form_ViewQuery share one pattern: open a named
                        // form with a constant Where text that compares <Form_ID> with the
                        // @Form_ID parameter. The text is the same whatever record context it is
                        // evaluated in.
                        OpenFormForFunc1 __p_295533003 = new OpenFormForFunc1( __rs_295533003);
                        __p_295533003.Owner = __rs_295533003;
                        __p_295533003.FormName = @"mdMenu.Edit";
                        __p_295533003.Where = new ConstExpr<String, IRecContext>("<Form_ID> = @Form_ID");
                        __p_295533003.OpenOptions = (FormOpenerOption)(2);
                        __p_295533003.Options = (FuncExecutorOption)(8);
                        __rs_295533003.AddPlugin(1, __p_295533003, (PluginSocketReplaceCode)(1));
                    }
                }
                {
                    MDFunctionClient __rs_88154282 = null;
                    __rs_88154282 = sender.Funcs[ "Form_Edit", true];
                    if( __rs_88154282 != null)
                    {
                        OpenFormForFunc1 __p_88154282 = new OpenFormForFunc1( __rs_88154282);
                        __p_88154282.Owner = __rs_88154282;
                        __p_88154282.FormName = @"mdForm.Edit";
                        __p_88154282.Where = new ConstExpr<String, IRecContext>("<Form_ID> = @Form_ID");
                        __p_88154282.OpenOptions = (FormOpenerOption)(2);
                        __p_88154282.Options = (FuncExecutorOption)(8);
                        __rs_88154282.AddPlugin(1, __p_88154282, (PluginSocketReplaceCode)(1));
                    }
                }
                {
                    MDFunctionClient __rs_294910138 = null;
                    __rs_294910138 = sender.Funcs[ "Form_ViewQuery", true];
                    if( __rs_294910138 != null)
                    {
                        OpenFormForFunc1 __p_294910138 = new OpenFormForFunc1( __rs_294910138);
                        __p_294910138.Owner = __rs_294910138;
                        __p_294910138.FormName = @"mdFormView";
                        // Same filter as the two blocks above except that this copy of the text
                        // has no spaces around the equals sign.
                        __p_294910138.Where = new ConstExpr<String, IRecContext>("<Form_ID>=@Form_ID");
                        __p_294910138.OpenOptions = (FormOpenerOption)(2);
                        __p_294910138.Options = (FuncExecutorOption)(8);
                        __rs_294910138.AddPlugin(1, __p_294910138, (PluginSocketReplaceCode)(1));
                    }
                }
            }
            finally{
                
            }
        }
        
        /// <summary>
        /// BeforeOpen handler for Insert. It marks the function context done, then creates a row
        /// from the second form's master table and adds it. NewRow returns a detached row, so the
        /// Rows.Add through that row's own Table is what actually puts it into the table that
        /// created it.
        /// </summary>
        private Boolean __DD196219(Object sender, FormOpenPluginContext e)
        {
            e.FunctionContext.IsDone = true;
            DataRow __lv_newRow_202803207 = @e.SecondForm.Entity.MTable.NewRow(true);
            @__lv_newRow_202803207.Table.Rows.Add( @__lv_newRow_202803207);
            return true;
        }
        
        /// <summary>
        /// BeforeOpen handler for Duplicate. It builds the new row in the second form's master
        /// table and fills it from the current record of this socket owner's master table. The row
        /// is added only after all three fields are set.
        /// </summary>
        private Boolean __DD352551(Object sender, FormOpenPluginContext e)
        {
            e.FunctionContext.IsDone = true;
            IBaseMDForm __lv_form_294178140 = @e.SecondForm;
            DataRow __lv_newRow_294178140 = @__lv_form_294178140.Entity.MTable.NewRow(true);
            RecEventContext __lv_record_294178140 = base.Owner.MTable.CurrentRecord(true);
            // Only the name, source id and path are copied; the new row's Form_ID keeps whatever
            // NewRow gave it. Example: a current Form_Name of "Orders" yields "Orders_Copy", and
            // FromForm_ID receives the original Form_ID.
            @__lv_newRow_294178140["Form_Name"] = @__lv_record_294178140["Form_Name"].AsString + "_Copy";
            @__lv_newRow_294178140["FromForm_ID"] = @__lv_record_294178140["Form_ID"].Value;
            @__lv_newRow_294178140["Path_ID"] = @__lv_record_294178140["Path_ID"].Value;
            @__lv_newRow_294178140.Table.Rows.Add( @__lv_newRow_294178140);
            return true;
        }
        
        /// <summary>
        /// Reads Form_ID from the owner's current master record as an int, loads that form
        /// definition with FormDefine.GetByID and shows it through FormService.
        /// </summary>
        private Boolean __DD302170(Object sender, FunctionContext e)
        {
            FormDefine __lv_form_139409603 = FormDefine.GetByID(base.Owner.MTable.CurrentRecord(true)["Form_ID"].AsInt, true);
            FormService.Show( __lv_form_139409603);
            return false;
        }
        
        /// <summary>
        /// Runs two passes. The first goes over the "mdControl" source and the second over
        /// "mdCommand". Each pass moves the source's Position to every row in turn, so after the
        /// method the source is left positioned on its last row. Count is read again on every loop
        /// test, not taken from the stored count.
        /// </summary>
        private Boolean __DD196204(Object sender, FunctionContext e)
        {
            DMSource __lv_dms_24203397 = base.Owner.SourceList[ "mdControl"];
            Int32 __lv_count_24203397 = @__lv_dms_24203397.Source.Count;
            Int32 __lv_i_24203397 = 0;
            while ((__lv_i_24203397 < __lv_dms_24203397.Source.Count))
            {
                @__lv_dms_24203397.Source.Position = __lv_i_24203397;
                DataRowView __lv_drv_24203397 = @__lv_dms_24203397.Source.RowView;
                // Title fallback order is Field_Title, then ETable_Title, then Function_Title.
                // Example: Field_Title empty and ETable_Title "Customer" gives Control_Title
                // "Customer". When all three are empty, Control_Title is left as it was.
                String __lv_title_24203397 = TConvert.ToString(@__lv_drv_24203397["Field_Title"]);
                if (String.IsNullOrEmpty( @__lv_title_24203397)) {
                    __lv_title_24203397 = TConvert.ToString(@__lv_drv_24203397["ETable_Title"]);
                }
                if (String.IsNullOrEmpty( @__lv_title_24203397)) {
                    __lv_title_24203397 = TConvert.ToString(@__lv_drv_24203397["Function_Title"]);
                }
                if ((String.IsNullOrEmpty( @__lv_title_24203397) == false)) {
                    @__lv_drv_24203397["Control_Title"] = @__lv_title_24203397;
                }
                // Control_No is overwritten only when Field_No is non-zero and differs from it.
                // For example, Field_No 3 with Control_No 5 becomes 3, and a Field_No of 0 leaves
                // Control_No untouched.
                Int32 __lv_no_24203397 = TConvert.ToInt(@__lv_drv_24203397["Field_No"]);
                if ((@__lv_no_24203397 != 0 && TConvert.ToInt(@__lv_drv_24203397["Control_No"]) != @__lv_no_24203397)) {
                    @__lv_drv_24203397["Control_No"] = @__lv_no_24203397;
                }
                __lv_i_24203397 = (__lv_i_24203397 + 1);
            }
            // Second pass reuses the same locals for the "mdCommand" source.
            @__lv_dms_24203397 = base.Owner.SourceList[ "mdCommand"];
            @__lv_count_24203397 = @__lv_dms_24203397.Source.Count;
            @__lv_i_24203397 = 0;
            while ((__lv_i_24203397 < __lv_dms_24203397.Source.Count))
            {
                @__lv_dms_24203397.Source.Position = __lv_i_24203397;
                DataRowView __lv_drv_24203397 = @__lv_dms_24203397.Source.RowView;
                // Command_Title takes Function_Title only when that title is non-empty; otherwise
                // the existing value stays.
                String __lv_title_24203397 = TConvert.ToString(@__lv_drv_24203397["Function_Title"]);
                if ((String.IsNullOrEmpty( @__lv_title_24203397) == false)) {
                    @__lv_drv_24203397["Command_Title"] = @__lv_title_24203397;
                }
                // Command_Name is replaced by Function_Name only when the name is non-empty and
                // Ancestor_ID is non-zero; rows with Ancestor_ID 0 keep their own Command_Name.
                __lv_title_24203397 = TConvert.ToString(@__lv_drv_24203397["Function_Name"]);
                if (String.IsNullOrEmpty( @__lv_title_24203397) == false && TConvert.ToInt(@__lv_drv_24203397["Ancestor_ID"]) != 0) {
                    @__lv_drv_24203397["Command_Name"] = @__lv_title_24203397;
                }
                __lv_i_24203397 = (__lv_i_24203397 + 1);
            }
            return false;
        }
    }
    
    /// <summary>
    /// Extension 类厂
    /// </summary>
    public class F__196164 : BaseSocketFactory
    {
        
        /// <summary>
        /// Returns a new socket instance per call; the host argument is not used.
        /// </summary>
        public override Object Create(ISocketDefine host)
        {
            return (Object) new mdForm_Edit_Base__EntityClient();
        }
    }
}
