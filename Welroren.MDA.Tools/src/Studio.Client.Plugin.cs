/*
 * Binds metadata hosts (fields and tables, matched by HostName) to preconfigured client plugins,
 * plus one prompt expression for a prior database name. Each PluginSocket subclass overrides
 * OnLoadPlugins: it gets the hosting MDField or MDTable, builds plugin objects, sets their Owner
 * and options, and attaches them with AddPlugin. Table sockets find their target fields through
 * GetFieldByInterface and skip any field that lookup returns as null. Each BaseSocketFactory
 * subclass creates one socket type and ignores the host it is given. Nothing is shared between the
 * classes; every load builds fresh plugin instances.
 */
namespace Welroren.MDA.Tools
{
    using System;

    using Welroren.MDA.Base;
    using Welroren.MDA.Forms;
    using Welroren.MDA.Utils;

    /// <summary>
    /// Expression that asks the user for a database name, with a default already filled in.
    /// </summary>
    public class mdGetPreferDBName : BaseExpr<object, FunctionContext>
    {
        /// <summary>
        /// Returns the entered text, or null when the prompt does not succeed, so callers must
        /// treat null as "no name given".
        /// </summary>
        public override object GetValue(object sender, FunctionContext e)
        {
            // Fixed default shown in the input box; GetString can overwrite it through the ref
            // parameter.
            string result = "olympic_090810_std";
            // The prompt text asks for the previous version's database name; true means the user
            // confirmed, and result then holds what was entered.
            if (CommonBox.GetString("请输入前一版本数据库名:", ref result))
                return result;

            // Reached when GetString returns false, so the default is not returned in this case.
            return null;
        }
    }

    /// <summary>
    /// Socket for fields hosted under "App_ID"; unlike the other App_ID variants it attaches with
    /// Replace rather than Merge.
    /// </summary>
    public class App_ID__Field:PluginSocket_MDField
    {
        public override string HostName
        {
        	get { return "App_ID"; }
        }

        /// <summary>
        /// A null sender loads nothing; otherwise one AppControlorClient is built, tied to this
        /// field and attached.
        /// </summary>
        protected override void OnLoadPlugins(MDField sender)
        {
            if (sender != null)
            {
                Welroren.MDA.PlugIn.AppControlorClient CAS;

                // The field is passed to the constructor and also assigned to Owner; both steps
                // are kept the same way in every socket here.
                CAS = new Welroren.MDA.PlugIn.AppControlorClient(sender);
                CAS.Owner = sender;
                // ControlType 0 is the only setting that differs from the sibling sockets, which
                // use 1, 2, 3 and 5.
                CAS.ControlType = 0;

                // Uses 100 and PluginSocketReplaceCode.Replace, whereas every other AddPlugin call
                // in this code uses 1 or 2 with Merge.
                sender.AddPlugin(100, CAS, PluginSocketReplaceCode.Replace);
            }
        }
    }
    /// <summary>
    /// Factory that creates a new App_ID socket on each call; the host argument is not read.
    /// </summary>
    public class F__351572 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new App_ID__Field();
        }
    }
    
    /// <summary>
    /// Same construction as the App_ID socket, but with ControlType 1 and a merge at 1 instead of a
    /// replace at 100.
    /// </summary>
    public class App_ID_Edit__Field:PluginSocket_MDField
    {
        public override string HostName
        {
        	get { return "App_ID_Edit"; }
        }

        protected override void OnLoadPlugins(MDField sender)
        {
            if (sender != null)
            {
                Welroren.MDA.PlugIn.AppControlorClient CAS;

                CAS = new Welroren.MDA.PlugIn.AppControlorClient(sender);
                CAS.Owner = sender;
                CAS.ControlType = 1;

                // Merge adds this plugin next to what the field already holds, instead of
                // replacing it.
                sender.AddPlugin(1, CAS, PluginSocketReplaceCode.Merge);
            }
        }
    }
    /// <summary>
    /// Returns a new App_ID_Edit socket each time, whatever host is passed.
    /// </summary>
    public class F__2003715 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new App_ID_Edit__Field();
        }
    }
    
    /// <summary>
    /// Socket for "App_ID_Select"; only ControlType (2) separates it from the Edit variant.
    /// </summary>
    public class App_ID_Select__Field:PluginSocket_MDField
    {
        public override string HostName
        {
        	get { return "App_ID_Select"; }
        }

        protected override void OnLoadPlugins(MDField sender)
        {
            if (sender != null)
            {
                Welroren.MDA.PlugIn.AppControlorClient CAS;

                CAS = new Welroren.MDA.PlugIn.AppControlorClient(sender);
                CAS.Owner = sender;
                CAS.ControlType = 2;

                sender.AddPlugin(1, CAS, PluginSocketReplaceCode.Merge);
            }
        }
    }
    /// <summary>
    /// Creates the App_ID_Select socket; host is unused.
    /// </summary>
    public class F__2003726 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new App_ID_Select__Field();
        }
    }
    
    /// <summary>
    /// Socket for "App_ID_Self"; ControlType 5, merged at 1.
    /// </summary>
    public class App_ID_Self__Field:PluginSocket_MDField
    {
        public override string HostName
        {
        	get { return "App_ID_Self"; }
        }

        protected override void OnLoadPlugins(MDField sender)
        {
            if (sender != null)
            {
                Welroren.MDA.PlugIn.AppControlorClient CAS;

                CAS = new Welroren.MDA.PlugIn.AppControlorClient(sender);
                CAS.Owner = sender;
                CAS.ControlType = 5;

                sender.AddPlugin(1, CAS, PluginSocketReplaceCode.Merge);
            }
        }
    }
    /// <summary>
    /// Creates the App_ID_Self socket; host is unused.
    /// </summary>
    public class F__2017050 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new App_ID_Self__Field();
        }
    }
    
    /// <summary>
    /// Socket for "App_ID_Use"; ControlType 3, merged at 1.
    /// </summary>
    public class App_ID_Use__Field:PluginSocket_MDField
    {
        public override string HostName
        {
        	get { return "App_ID_Use"; }
        }

        protected override void OnLoadPlugins(MDField sender)
        {
            if (sender != null)
            {
                Welroren.MDA.PlugIn.AppControlorClient CAS;

                CAS = new Welroren.MDA.PlugIn.AppControlorClient(sender);
                CAS.Owner = sender;
                CAS.ControlType = 3;

                sender.AddPlugin(1, CAS, PluginSocketReplaceCode.Merge);
            }
        }
    }
    /// <summary>
    /// Creates the App_ID_Use socket; host is unused.
    /// </summary>
    public class F__2016977 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new App_ID_Use__Field();
        }
    }
    
    /// <summary>
    /// Attaches an edit checker to the "IsLocked" field whose message forbids changing or deleting
    /// a locked record.
    /// </summary>
    public class IsLocked__Field:PluginSocket_MDField
    {
        public override string HostName
        {
        	get { return "IsLocked"; }
        }

        protected override void OnLoadPlugins(MDField sender)
        {
            if (sender != null)
            {
                Welroren.MDA.PlugIn.DataEditChecker_ForField DEC_P;

                DEC_P = new Welroren.MDA.PlugIn.DataEditChecker_ForField(sender);
                DEC_P.Owner = sender;
                // The check reads the record's IsLocked value as a bool; the second argument names
                // that same field.
                DEC_P.CheckExpr = new EventExpr<bool, IRecContext>(delegate(object sender1, IRecContext e) { return e["IsLocked"].AsBool; }, "IsLocked");
                // Fixed message saying locked records cannot be modified or deleted and must first
                // have their lock state changed.
                DEC_P.Msg = new ConstExpr<String, IRecContext>("不能修改/删除已经锁定的记录! 如果需要修改请先设为为锁定状态。");
                DEC_P.LimitFields = new String[] { "" };
                // Flags combine Delete and Modify, so the check is set up for both kinds of
                // change.
                DEC_P.Options = PlugIn.BeforeEditCheckerOption.Delete | PlugIn.BeforeEditCheckerOption.Modify;
                // No fields are exempted from the check.
                DEC_P.ExceptFields = new String[] { };

                sender.AddPlugin(1, DEC_P, PluginSocketReplaceCode.Merge);
            }
        }
    }
    /// <summary>
    /// Creates the IsLocked socket; host is unused.
    /// </summary>
    public class F__158265 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new IsLocked__Field();
        }
    }
    
    /// <summary>
    /// Attaches a ClientRecSrcPlugIn to "ObjectSource" fields with no further settings beyond
    /// Owner.
    /// </summary>
    public class ObjectSource__Field:PluginSocket_MDField
    {
        public override string HostName
        {
        	get { return "ObjectSource"; }
        }

        protected override void OnLoadPlugins(MDField sender)
        {
            if (sender != null)
            {
                Welroren.MDA.PlugIn.ClientRecSrcPlugIn CS_P;

                CS_P = new Welroren.MDA.PlugIn.ClientRecSrcPlugIn(sender);
                CS_P.Owner = sender;
                sender.AddPlugin(1, CS_P, PluginSocketReplaceCode.Merge);
            }
        }
    }
    /// <summary>
    /// Creates the ObjectSource socket; host is unused.
    /// </summary>
    public class F__110 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new ObjectSource__Field();
        }
    }
    
    /// <summary>
    /// Table socket that links the creator and modifier fields to the user edit form named
    /// mymda_User_Edit.
    /// </summary>
    public class ISupportVersion2__Table:PluginSocket_MDTable
    {
        public override string HostName
        {
        	get { return "ISupportVersion2"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender)
        {
            MDField Sender;

            // Looks up the field mapped to the CreateUser interface member; a null result means
            // the table has none, and that step is skipped.
            Sender = sender.GetFieldByInterface(HostName, "CreateUser", true);
            if (Sender != null)
            {
                Welroren.MDA.PlugIn.OpenFormForField1 OFFF;

                OFFF = new Welroren.MDA.PlugIn.OpenFormForField1(Sender);
                OFFF.Owner = Sender;
                OFFF.FormName = "mymda_User_Edit";
                // The filter text compares User_Name with the record's Create_User parameter, so
                // the form opens on that user.
                OFFF.Where = new ConstExpr<String, IRecContext>("<User_Name> = @Create_User");
                OFFF.Options = Welroren.MDA.PlugIn.FormOpenerOption.Shift;

                Sender.AddPlugin(1, OFFF, PluginSocketReplaceCode.Merge);
            }

            // The same variable is reused for the ModifyUser lookup; each branch builds its own
            // plugin, so the two do not share state.
            Sender = sender.GetFieldByInterface(HostName, "ModifyUser", true);
            if (Sender != null)
            {
                Welroren.MDA.PlugIn.OpenFormForField1 OFFF;

                OFFF = new Welroren.MDA.PlugIn.OpenFormForField1(Sender);
                OFFF.Owner = Sender;
                OFFF.FormName = "mymda_User_Edit";
                // Differs from the CreateUser branch only in the parameter, Modified_User.
                OFFF.Where = new ConstExpr<String, IRecContext>("<User_Name> = @Modified_User");
                OFFF.Options = Welroren.MDA.PlugIn.FormOpenerOption.Shift;

                Sender.AddPlugin(1, OFFF, PluginSocketReplaceCode.Merge);
            }
        }
		
   }       
    /// <summary>
    /// Creates the ISupportVersion2 table socket; host is unused.
    /// </summary>
    public class F__1000094 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new ISupportVersion2__Table();
        }
    }
    
    /// <summary>
    /// Gives two table fields default values that hold SQL text for creating the cmuser and cmrole
    /// views.
    /// </summary>
    public class mdAdditionalDatabase__Table:PluginSocket_MDTable
    {
        public override string HostName
        {
        	get { return "mdAdditionalDatabase"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender)
        {
            MDField Sender;

            // Field that receives the cmuser view definition; skipped when the lookup returns
            // null.
            Sender = sender.GetFieldByInterface(HostName, "DBCreateUser_View", true);
            if (Sender != null)
            {
                Welroren.MDA.PlugIn.TFieldDefaultValuePlugin FDVP;

                FDVP = new Welroren.MDA.PlugIn.TFieldDefaultValuePlugin(Sender);
                FDVP.Owner = Sender;
                // A constant true condition, so the default applies every time the plugin
                // evaluates it.
                FDVP.Condition = new ConstExpr<bool, IRecContext>(true);
                // The SQL is rebuilt inside the delegate, so GetDBRealName(10) is resolved each
                // time the expression is evaluated, not once at load; the empty second argument
                // matches a delegate that reads no record field.
                FDVP.Expression = new EventExpr<object, IRecContext>(delegate(object sender1, IRecContext e) { string SQLString = "create view cmuser as \r\nselect \r\n[FieldName] User_ID,\r\n[FieldName] User_no,\r\n[FieldName] User_Name0,\r\n[FieldName] User_Name,\r\n[FieldName] Cus_id,\r\n[FieldName] Dept_ID,\r\n[FieldName] IsActive,\r\n[FieldName] IsNameAsEmp,\r\n[FieldName] Emp_id,\r\n[FieldName] RABits0,\r\n[FieldName] RABits1 \r\nfrom " + DBDefine.GetDBRealName(10) + "..cmUser"; return SQLString; }, "");
                // Trigger is the only assignor option set here.
                FDVP.Options = Welroren.MDA.PlugIn.AssignorOption.Trigger;

                Sender.AddPlugin(1, FDVP, PluginSocketReplaceCode.Merge);
            }

            // Same setup for the role view; only the column list and the source table (cmRole)
            // differ.
            Sender = sender.GetFieldByInterface(HostName, "DBCreateRole_View", true);
            if (Sender != null)
            {
                Welroren.MDA.PlugIn.TFieldDefaultValuePlugin FDVP;

                FDVP = new Welroren.MDA.PlugIn.TFieldDefaultValuePlugin(Sender);
                FDVP.Owner = Sender;
                FDVP.Condition = new ConstExpr<bool, IRecContext>(true);
                FDVP.Expression = new EventExpr<object, IRecContext>(delegate(object sender1, IRecContext e) { string SQLString = "create view cmrole as \r\nselect \r\n[FieldName] Role_ID,\r\n[FieldName] Role_No,\r\n[FieldName] Role_Title,\r\n[FieldName] Remark,\r\n[FieldName] IsUser,\r\n[FieldName] Modified_User,\r\n[FieldName]  Modified_time,\r\n[FieldName] IsActive \r\nfrom " + DBDefine.GetDBRealName(10) + "..cmRole"; return SQLString; }, "");
                FDVP.Options = Welroren.MDA.PlugIn.AssignorOption.Trigger;

                Sender.AddPlugin(1, FDVP, PluginSocketReplaceCode.Merge);
            }
        }
		
   }       
    /// <summary>
    /// Creates the mdAdditionalDatabase table socket; host is unused.
    /// </summary>
    public class F__77539 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new mdAdditionalDatabase__Table();
        }
    }
    
    /// <summary>
    /// Copies App_Name into App_Title on the mdApp_AddBox table.
    /// </summary>
    public class mdApp_AddBox__Table:PluginSocket_MDTable
    {
        public override string HostName
        {
        	get { return "mdApp_AddBox"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender)
        {
            MDField Sender;

            Sender = sender.GetFieldByInterface(HostName, "App_Title", true);
            if (Sender != null)
            {
                Welroren.MDA.PlugIn.ClientAssignor2_ForField CA2;

                CA2 = new Welroren.MDA.PlugIn.ClientAssignor2_ForField(Sender);
                CA2.Owner = Sender;
                // Returns App_Name as a string; for example, entering "Sales" in App_Name gives
                // "Sales" as the value for App_Title.
                CA2.Expr = new EventExpr<object, IRecContext>(delegate(object sender1, IRecContext e) { return e["App_Name"].AsString; }, "App_Name");
                CA2.TrigPoint = Welroren.MDA.PlugIn.ClientTableHookerPoint.TableField;
                // Only a change to App_Name triggers the assignment, matching the TableField
                // trigger point.
                CA2.TriggerFields = new String[] { "App_Name" };
                CA2.NoOverride = false;
                CA2.NoTrig = false;
                CA2.NoLookUp = false;
                CA2.NoModifyAssignedField = false;
                CA2.AJAXType = Welroren.MDA.Base.AJAXTypeCode.None;
                // All the No* flags are false and there is no AJAX mode and no delay, so the
                // assignment keeps its default behaviour and runs immediately.
                CA2.DelayMilliseconds = 0;

                Sender.AddPlugin(1, CA2, PluginSocketReplaceCode.Merge);
            }
        }
		
   }       
    public class F__119531 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new mdApp_AddBox__Table();
        }
    }
    
    /// <summary>
    /// Adds a duplicate check on App_Name for the mdApp_Edit table; the message says module names
    /// must not repeat.
    /// </summary>
    public class mdApp_Edit__Table:PluginSocket_MDTable
    {
        public override string HostName
        {
        	get { return "mdApp_Edit"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender)
        {
            if (sender != null)
            {
                Welroren.MDA.PlugIn.ClientDupChecker_ForTable DC_P;

                DC_P = new Welroren.MDA.PlugIn.ClientDupChecker_ForTable(sender);
                DC_P.Owner = sender;
                DC_P.Fields = new String[] { "App_Name" };
                DC_P.Msg = new ConstExpr<String, IRecContext>("模组名 不能重复");
                // IsWarning false sets the duplicate check up as an error rather than a warning.
                DC_P.IsWarning = false;

                // Attached at 2, unlike most plugins here, which use 1.
                sender.AddPlugin(2, DC_P, PluginSocketReplaceCode.Merge);
            }
        }
		
   }       
    /// <summary>
    /// Creates the mdApp_Edit table socket; host is unused.
    /// </summary>
    public class F__77639 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new mdApp_Edit__Table();
        }
    }
    
    /// <summary>
    /// Links two fields of the assembly edit table to forms filtered by the current Assembly_ID.
    /// </summary>
    public class mdAssembly_Edit__Table:PluginSocket_MDTable
    {
        public override string HostName
        {
        	get { return "mdAssembly_Edit"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender)
        {
            MDField Sender;

            // Assembly_Name opens mdAssembly.Edit for the same Assembly_ID.
            Sender = sender.GetFieldByInterface(HostName, "Assembly_Name", true);
            if (Sender != null)
            {
                Welroren.MDA.PlugIn.OpenFormForField1 OFFF;

                OFFF = new Welroren.MDA.PlugIn.OpenFormForField1(Sender);
                OFFF.Owner = Sender;
                OFFF.FormName = "mdAssembly.Edit";
                OFFF.Where = new ConstExpr<String, IRecContext>("<Assembly_ID> = @Assembly_ID");
                OFFF.Options = Welroren.MDA.PlugIn.FormOpenerOption.Shift;

                Sender.AddPlugin(1, OFFF, PluginSocketReplaceCode.Merge);
            }

            // ClassNums opens mdClass.Edit with the same filter, so both links use one key.
            Sender = sender.GetFieldByInterface(HostName, "ClassNums", true);
            if (Sender != null)
            {
                Welroren.MDA.PlugIn.OpenFormForField1 OFFF;

                OFFF = new Welroren.MDA.PlugIn.OpenFormForField1(Sender);
                OFFF.Owner = Sender;
                OFFF.FormName = "mdClass.Edit";
                OFFF.Where = new ConstExpr<String, IRecContext>("<Assembly_ID> = @Assembly_ID");
                OFFF.Options = Welroren.MDA.PlugIn.FormOpenerOption.Shift;

                Sender.AddPlugin(1, OFFF, PluginSocketReplaceCode.Merge);
            }
        }
		
   }       
    /// <summary>
    /// Creates the mdAssembly_Edit table socket; host is unused.
    /// </summary>
    public class F__77542 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new mdAssembly_Edit__Table();
        }
    }
    
    /// <summary>
    /// Links ClassNums on the assembly image table to the class list form.
    /// </summary>
    public class mdAssemblyImage__Table:PluginSocket_MDTable
    {
        public override string HostName
        {
        	get { return "mdAssemblyImage"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender)
        {
            MDField Sender;

            Sender = sender.GetFieldByInterface(HostName, "ClassNums", true);
            if (Sender != null)
            {
                Welroren.MDA.PlugIn.OpenFormForField1 OFFF;

                OFFF = new Welroren.MDA.PlugIn.OpenFormForField1(Sender);
                OFFF.Owner = Sender;
                OFFF.FormName = "mdClass.List";
                // The filter spells the column as Assembly_id with no spaces around "="; the
                // parameter is still @Assembly_ID.
                OFFF.Where = new ConstExpr<String, IRecContext>("<Assembly_id>=@Assembly_ID");
                OFFF.Options = Welroren.MDA.PlugIn.FormOpenerOption.Shift;

                Sender.AddPlugin(1, OFFF, PluginSocketReplaceCode.Merge);
            }
        }
		
   }       
    /// <summary>
    /// Creates the mdAssemblyImage table socket; host is unused.
    /// </summary>
    public class F__77543 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new mdAssemblyImage__Table();
        }
    }
    
    /// <summary>
    /// Adds a delete/modify checker to the atom edit table and loaders for three of its fields.
    /// </summary>
    public class mdAtom_Edit__Table:PluginSocket_MDTable
    {
        public override string HostName
        {
        	get { return "mdAtom_Edit"; }
        }
        
        protected override void OnLoadPlugins(MDTable sender)
        {
            if (sender != null)
            {
                Welroren.MDA.PlugIn.DeleteCheckerClientPlugIn DCCP;

                DCCP = new Welroren.MDA.PlugIn.DeleteCheckerClientPlugIn(sender);
                DCCP.Owner = sender;
                // True only for IDs below 1000: 999 gives true and 1000 gives false. It is paired
                // with a message saying system-level elements cannot be deleted.
                DCCP.CheckExpr = new EventExpr<bool, IRecContext>(delegate(object sender1, IRecContext e) { return e["Atom_ID"].AsInt < 1000; }, "Atom_ID");
                DCCP.Msg = new ConstExpr<String, IRecContext>("不能删除系统级元素");
                // Both Delete and Modify are set, so the check covers edits as well as deletes.
                DCCP.Options = Welroren.MDA.PlugIn.DeleteCheckerOption.Delete | Welroren.MDA.PlugIn.DeleteCheckerOption.Modify;

                sender.AddPlugin(1, DCCP, PluginSocketReplaceCode.Merge);
            }
            {
             	// The field lookups sit in a separate block, so they run whether or not the
             	// checker above was attached.
             	MDField Sender;

                Sender = null;
                // Field for the PlugIn member; its loader is attached at 2, while the other two
                // loaders use 1.
                Sender = sender.GetFieldByInterface(HostName, "PlugIn", true);
                if (Sender != null)
                {
                    Welroren.MDA.PlugIn.PluginFormLoader PFL;

                    PFL = new Welroren.MDA.PlugIn.PluginFormLoader(Sender);
                    PFL.Owner = Sender;
                    // Each of the three loaders is given ClassCode Atom, so all of them work on
                    // atom records.
                    PFL.ClassCode = Welroren.MDA.Base.MDClassCode.Atom;

                    Sender.AddPlugin(2, PFL, PluginSocketReplaceCode.Merge);
                }

                Sender = null;
                // PartialCode field gets a PartialCodeFormLoader; skipped if the lookup returns
                // null.
                Sender = sender.GetFieldByInterface(HostName, "PartialCode", true);
                if (Sender != null)
                {
                    Welroren.MDA.PlugIn.PartialCodeFormLoader PCFL;

                    PCFL = new Welroren.MDA.PlugIn.PartialCodeFormLoader(Sender);
                    PCFL.Owner = Sender;
                    PCFL.ClassCode = Welroren.MDA.Base.MDClassCode.Atom;

                    Sender.AddPlugin(1, PCFL, PluginSocketReplaceCode.Merge);
                }

                Sender = null;
                // Documents field gets a DocumentFormLoader under the same null rule.
                Sender = sender.GetFieldByInterface(HostName, "Documents", true);
                if (Sender != null)
                {
                    Welroren.MDA.PlugIn.DocumentFormLoader DFL;

                    DFL = new Welroren.MDA.PlugIn.DocumentFormLoader(Sender);
                    DFL.Owner = Sender;
                    DFL.ClassCode = Welroren.MDA.Base.MDClassCode.Atom;

                    Sender.AddPlugin(1, DFL, PluginSocketReplaceCode.Merge);
                }
            }
        }
    }    
    /// <summary>
    /// Creates the mdAtom_Edit table socket; host is unused.
    /// </summary>
    public class F__77545 : BaseSocketFactory
    {
        public override Object Create(ISocketDefine host)
        {
            return new mdAtom_Edit__Table();
        }
    }
    
}
