/*
 * Adds client behaviour to the enum list entity "mdEnum_List". OnLoadPlugins registers handlers
 * and form openers on the entity's functions and tables. CreatePatch asks for confirmation, passes
 * a DBName parameter and then offers the generated SQL for saving. CodeGenerate shows text
 * produced by a class generator. ExtractItem brings the mdEnumItem rows of the current enum in
 * line with a .NET enum type. After an entity update commits, the shared enum cache is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Forms;
using Welroren.MDA.Core;
namespace Welroren.MDA.Tools
{
    public class mdEnum_List__EntityClient : PluginSocket_MDEntityClient
    {
        public override string HostName
        {
            get { return "mdEnum_List"; }
        }

        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            if (sender != null)
            {
                EntityClientExecutor p = new EntityClientExecutor(sender);
                p.Owner = sender;
                // Runs after the update is committed, so EnumHelper reloads data that has already
                // been saved.
                p.CheckExpr = new EventExpr<bool, EntityUpdateContext>(__DD74498, "");
                p.Options = EntityClientExecutorOption.UpdateCommitAfter;
                sender.AddPlugin((int)PluginSocketInfo.DefaultOrder, p, PluginSocketReplaceCode.None);
            }
            MDFunctionClient f = null;
            f = sender.Funcs["CreatePatch", true];
            if (f != null)
            {
                FuncClient p = new FuncClient(f);
                p.Owner = f;
                // The check always yields false. With CheckMsgYesNo and CheckCurrentRecord set,
                // CreatePatch needs a current record and a yes answer to the message before it
                // runs, and AfterCommit ties it to committed data.
                p.CheckExpr = new ConstExpr<bool, IRecContext>(false);
                p.MsgExpr = new ConstExpr<string, FunctionContext>("请确认是否继续？");
                p.Options = FuncArgsHandleOption.CheckMsgYesNo | FuncArgsHandleOption.CheckCurrentRecord | FuncArgsHandleOption.AfterCommit;
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder, p, PluginSocketReplaceCode.None);
            }
            f = sender.Funcs["CreatePatch", true];
            if (f != null)
            {
                FuncParamClient p = new FuncParamClient(f);
                p.Owner = f;
                p.Options = FuncExecutorOption.Exec;
                p.ParamName = "DBName";
                // Sends the constant 0 as the DBName parameter when CreatePatch executes. At
                // offset 1 it is ordered after the confirmation plugin.
                p.ParamValue = new ConstExpr<object, FunctionContext>(0);
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder + 1, p, PluginSocketReplaceCode.None);
            }
            f = sender.Funcs["CreatePatch", true];
            if (f != null)
            {
                FuncClientExecutor p = new FuncClientExecutor(f);
                p.Owner = f;
                // Offset 6 places the save handler after the confirmation and parameter plugins on
                // CreatePatch, and it runs with the Close option.
                p.RunExpr = new EventExpr<bool, FunctionContext>(__DD74531, "");
                p.Options = FuncExecutorOption.Close;
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder + 6, p, PluginSocketReplaceCode.None);
            }
            f = sender.Funcs["CodeGenerate", true];
            if (f != null)
            {
                FuncClientExecutor p = new FuncClientExecutor(f);
                p.Owner = f;
                p.RunExpr = new EventExpr<bool, FunctionContext>(__DD74509, "");
                p.Options = FuncExecutorOption.Exec;
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder + 1, p, PluginSocketReplaceCode.None);
            }
            f = sender.Funcs["ExtractItem", true];
            if (f != null)
            {
                FuncClientExecutor p = new FuncClientExecutor(f);
                p.Owner = f;
                p.RunExpr = new EventExpr<bool, FunctionContext>(__DD209844, "");
                p.Options = FuncExecutorOption.Exec;
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder, p, PluginSocketReplaceCode.None);
            }
            f = sender.Funcs["OpenEdit", true];
            if (f != null)
            {
                OpenFormForFunc1 p = new OpenFormForFunc1(f);
                p.Owner = f;
                p.FormName = "mdEnum.Edit";
                // The @Enum_ID parameter is filled from the current record, so the opened form
                // shows only rows for that enum.
                p.Where = new ConstExpr<string, IRecContext>("<Enum_ID> = @Enum_ID");
                p.OpenOptions = FormOpenerOption.NewEvenActived;
                p.Options = FuncExecutorOption.Exec;
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder, p, PluginSocketReplaceCode.None);
            }
            f = sender.Funcs["FieldRefence", true];
            if (f != null)
            {
                OpenFormForFunc1 p = new OpenFormForFunc1(f);
                p.Owner = f;
                p.FormName = "mdField.List";
                p.Where = new ConstExpr<string, IRecContext>("<Enum_ID> = @Enum_ID");
                p.OpenOptions = FormOpenerOption.NewEvenActived;
                p.Options = FuncExecutorOption.Exec;
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder, p, PluginSocketReplaceCode.None);
            }
            f = sender.Funcs["PluginTypeRefer", true];
            if (f != null)
            {
                OpenFormForFunc1 p = new OpenFormForFunc1(f);
                p.Owner = f;
                p.FormName = "mdPluginType.Edit";
                // Opens the plugin types that have at least one mdPluginTypeParam using the
                // current enum, through a subquery on Enum_ID.
                p.Where = new ConstExpr<string, IRecContext>("<PluginType_ID> in (select x.PluginType_ID from mdPluginTypeParam x where x.Enum_ID = @Enum_ID)");
                p.OpenOptions = FormOpenerOption.Parent;
                p.Options = FuncExecutorOption.Exec;
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder, p, PluginSocketReplaceCode.None);
            }
            f = sender.Funcs["AtomRefer", true];
            if (f != null)
            {
                OpenFormForFunc1 p = new OpenFormForFunc1(f);
                p.Owner = f;
                p.FormName = "mdAtom.List";
                p.Where = new ConstExpr<string, IRecContext>("<Enum_ID> =@Enum_id");
                p.OpenOptions = FormOpenerOption.Parent;
                p.Options = FuncExecutorOption.Exec;
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder, p, PluginSocketReplaceCode.None);
            }
            MDTable t = null;
            t = sender.GetTable("mdEnum", true);
            if (t != null)
            {
                ModelUpdatorClient p = new ModelUpdatorClient(t);
                p.Owner = t;
                t.AddPlugin((int)PluginSocketInfo.DefaultOrder + 1, p, PluginSocketReplaceCode.None);
            }
            t = sender.GetTable("mdEnumGroup", true);
            if (t != null)
            {
                // Makes mdEnumGroup the parent of mdEnum, related through the EnumGroup_ID field.
                TableRelatedControlorPlugin p = new TableRelatedControlorPlugin(t);
                p.Owner = t;
                p.ChildTable = "mdEnum";
                p.RelationField = "EnumGroup_ID";
                t.AddPlugin((int)PluginSocketInfo.DefaultOrder + 0, p, PluginSocketReplaceCode.None);
            }
        }

        bool  __DD74498(object sender, EntityUpdateContext e)
        {
            EnumHelper.Current.Refresh();
            return false;
        }

        /// <summary>
        /// Builds a file name from the current time and the enum's name. For example, March 5 at
        /// 09:xx with the name Color gives "03-05 09-Enum -Color.SQL". The SQL from the function's
        /// result is prefixed with a "--" comment line that holds this name.
        /// </summary>
        bool  __DD74531(object sender, FunctionContext e)
        {
            EnumDefine def = EnumDefine.GetByID(e.BillID, true);
            DateTime now = DateTime.Now;
            string FileName = string.Format("{0}-{1} {2}-Enum -{3}.SQL",
                now.Month.ToString("D2"), now.Day.ToString("D2"), now.Hour.ToString("D2"), def.Name);
            string SQL = string.Format("-- {0}\r\n{1}", FileName, e.Result);
            // GetText takes SQL by ref and lets the user edit it. The save dialog appears only
            // when GetText returns true.
            if (CommonBox.GetText("补丁：" + def.Name + "-" + def.Title + " ", ref SQL))
            {
                SaveFileDialog sd = new SaveFileDialog();
                sd.Filter = "All SQLFile (*.sql)|*.sql |txt files (*.txt)|*.txt ";
                sd.FileName = @"D:\Olympic\Patch\20090722\160 MDA\" + FileName;
                if (sd.ShowDialog() == DialogResult.OK)
                {
                    // Writes the text in UTF-16 (Encoding.Unicode) to the path the user picked.
                    System.IO.File.WriteAllText(sd.FileName, SQL, System.Text.Encoding.Unicode);
                }
            }
            return false;
        }

        bool  __DD74509(object sender, FunctionContext e)
        {
            // Looks up the generator class by name, casts its singleton to a string expression and
            // evaluates it on the current mdEnum record.
            IExpr<string, IRecContext> g = (IExpr<string, IRecContext>)ClassDefine.GetByName("Studio.Define.Generate",
                "mdEnum_ClassGenerator", true).GetSingleton(true);
            string VTableName = g.GetValue(this.Owner, this.Owner.CurrentRecord("mdEnum", true));
            CommonBox.GetText("自动生成的", ref VTableName);
            return false;
        }

        /// <summary>
        /// Brings the mdEnumItem rows for the current enum in line with the members of its .NET
        /// enum type. It changes only rows already in the client table and makes no commit here.
        /// </summary>
        bool  __DD209844(object sender, FunctionContext e)
        {

            MDTable client = Owner.GetTable("mdEnumItem");
            var currEr = Owner.CurrentRecord(true);
            int EnumID = currEr["Enum_ID"].AsInt;
            int EnumClass_ID = currEr["EnumClass_ID"].AsInt;
            // Returns with no changes when no class is linked or the linked type is not an enum.
            if (EnumClass_ID == 0) return false;
            var classType = ClassDefine.GetByID(EnumClass_ID, true).GetClassType(true);
            if (classType == null || !classType.IsEnum) return false;
            // A result of -1 stops here. A result of 0 deletes rows whose codes are not in the
            // enum. Any other value keeps those rows and sets their name to "Non".
            int DA = MessageService.ShowYesNoCancle("删除和代码不相符的字典条目?");
            if (DA == -1) return false;
            string[] names = Enum.GetNames(classType);
            var arr = Enum.GetValues(classType);
            Dictionary<int, string> nameTable = new Dictionary<int, string>(arr.Length);
            // GetNames and GetValues list members in the same order, so names[i] matches arr[i].
            // When two members share one value, the first name found is the one kept.
            for (int i = 0;i < arr.Length;i++)
            {
                var code = TConvert.ToInt(arr.GetValue(i));
                if (!nameTable.ContainsKey(code))
                    nameTable.Add(code, names[i]);
            }
            string filter = string.Format("Enum_ID={0} ", EnumID);
            DataRow[] rows = client.Select(filter);
            Dictionary<int, DataRow> codeTable = new Dictionary<int, DataRow>(rows.Length);
            // Each stored code must be unique for the enum, because Dictionary.Add throws on a
            // repeated EnumItem_Code.
            foreach (var r in rows)
            {
                var code = TConvert.ToInt(r["EnumItem_Code"]);
                codeTable.Add(code, r);
            }
            // Only the DataRows change inside this loop and the dictionary stays as it is, so
            // deleting rows while going over its keys is allowed.
            foreach (var code in codeTable.Keys)
            {
                if (!nameTable.ContainsKey(code))
                {
                    if (DA == 0)
                        codeTable[code].Delete();
                    else
                        codeTable[code]["EnumItem_Name"] = "Non";
                }
            }

            // An enum value with no row gets a new active row whose name and title are the member
            // name. For a row that already exists, only a differing name is overwritten.
            foreach (var code in nameTable.Keys)
            {
                if (!codeTable.ContainsKey(code))
                {
                    string nameValue = nameTable[code];
                    var nr = client.NewRow(true);
                    // New IDs come from the main table's GetNextID and not from mdEnumItem.
                    nr["EnumItem_ID"] = this.Owner.MTable.GetNextID();
                    nr["Enum_ID"] = EnumID;
                    nr["EnumItem_Code"] = code;
                    nr["EnumItem_Title"] = nameValue;
                    nr["EnumItem_Name"] = nameValue;
                    nr["IsActive"] = true;
                    client.Rows.Add(nr);
                }
                else if (TConvert.ToString(codeTable[code]["EnumItem_Name"]) != nameTable[code])
                    codeTable[code]["EnumItem_Name"] = nameTable[code];
            }
            return false;
        }
    }
    public class F__16273 : BaseSocketFactory
    {
        public override object  Create(ISocketDefine host)
        {
            return new mdEnum_List__EntityClient();
        }
    }
}
