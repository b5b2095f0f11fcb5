/*
 * Attaches plugins to an entity client's functions and tables, and supplies factories that create
 * the socket objects. OnLoadPlugins looks up the ResetParams and GeneraterPatch functions and the
 * Main and Group tables by name, adding a configured plugin to each one it finds and skipping any
 * that is absent. GeneraterPatch gets three plugins, and the last of them runs __DD75233, which
 * wraps the function's result under a dated SQL file name, lets the user review the text and then
 * offers to save it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Forms;

namespace Welroren.MDA.Tools
{
    public class F__16319 : BaseSocketFactory
    {
        /// <summary>
        /// Returns a new mdPlugin_Edit__EntityClient on every call and does not use the host
        /// argument.
        /// </summary>
        public override object Create(ISocketDefine host)
        {
            return new mdPlugin_Edit__EntityClient();
        }
    }

    
    public class mdPluginType_Edit__EntityClient : PluginSocket_MDEntityClient
    {
        #region Base framework

        public override string HostName
        {
            get { return "mdPluginType_Edit"; }
        }
        /// <summary>
        /// Each lookup reuses the func or tb variable, so each block tests for null before building
        /// its plugin.
        /// </summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient func = null;
            func = sender.Funcs["ResetParams"];
            if (func != null)
            {
                    FuncClient functionClient = new FuncClient(func);
                    functionClient.Owner = func;
                    // The check expression is a constant false, the options bypass parameter
                    // handling and the data context, and the next line supplies a fixed message
                    // expression.
                    functionClient.CheckExpr = new ConstExpr<bool, IRecContext>(false);
                    functionClient.MsgExpr = new ConstExpr<string, FunctionContext>("请确认是否重新设置所有插件应用的参数？");
                    functionClient.Options = FuncArgsHandleOption.SkipParamHandle | FuncArgsHandleOption.RaiseException | FuncArgsHandleOption.ReturnValueParamAssign | FuncArgsHandleOption.SkipDataContext;
                    func.AddPlugin(1, functionClient, PluginSocketReplaceCode.Append);
            }

            
            func = sender.Funcs["GeneraterPatch"];
            if (func != null)
            {
                FuncClient functionClient = new FuncClient(func);
                functionClient.Owner = func;
                functionClient.CheckExpr = new ConstExpr<bool, IRecContext>(false);
                functionClient.Options = FuncArgsHandleOption.SkipParamHandle | FuncArgsHandleOption.RaiseException | FuncArgsHandleOption.ReturnValueParamAssign | FuncArgsHandleOption.SkipDataContext;
                func.AddPlugin(1, functionClient, PluginSocketReplaceCode.Append);
            }

            
            //*FuncParam_GeneraterPatch_DBName
            func = sender.Funcs["GeneraterPatch"];
            if (func != null)
            {
                FuncParamClient funcParamClient = new FuncParamClient(func);
                funcParamClient.Owner = func;
                funcParamClient.Options = FuncExecutorOption.NotVirtualCall;
                funcParamClient.ParamName = "DBName";
                // The DBName parameter gets a value constructed from the constant 12693.
                funcParamClient.ParamValue = BaseExpr<object, FunctionContext>.Construct(12693);
                func.AddPlugin(5, funcParamClient, PluginSocketReplaceCode.Append);
            }

            //*FuncExecutor_GeneraterPatch_Event
            func = sender.Funcs["GeneraterPatch"];
            if (func != null)
            {
                FuncClientExecutor executor = new FuncClientExecutor(func);
                executor.Owner = func;
                // Binds __DD75233 as the run expression, so the patch-saving dialog below runs
                // through this executor.
                executor.RunExpr = new EventExpr<bool, FunctionContext>(__DD75233, "");
                executor.Options = FuncExecutorOption.SkipExecute | FuncExecutorOption.RaiseException;
                func.AddPlugin(50, executor, PluginSocketReplaceCode.Append);
            }

            MDTable tb = null;
            //*ModelUpdator_Main
            tb = sender.GetTable("Main");
            if (tb != null)
            {
                ModelUpdatorClient client = new ModelUpdatorClient(tb);
                client.Owner = tb;
                tb.AddPlugin(1, client, PluginSocketReplaceCode.Append);
            }

            //*TableRelatedControlor_Group
            tb = sender.GetTable("Group");
            if (tb != null)
            {
                // Links Group to its child table Main through the PluginTypeGroup_ID field.
                TableRelatedControlorPlugin client = new TableRelatedControlorPlugin(tb);
                client.Owner = tb;
                client.ChildTable = "Main";
                client.RelationField = "PluginTypeGroup_ID";
                tb.AddPlugin(1, client, PluginSocketReplaceCode.Append);
            }

        }

        #endregion// Base frameword

        #region Plugin_Declaration

        #endregion//Plugin_Declaration

        //*FuncEvent_GeneraterPatch_Event
        private bool __DD75233(object sender, FunctionContext e)
        {
            PluginTypeDefine define = PluginTypeDefine.GetByID(e.BillID,true);
            DateTime now = DateTime.Now;
            // Month, day and hour are zero-padded to two digits, so on 5 March at 09:xx with a
            // define named X the name is "03-05 09-Plugin -X.SQL".
            string fileName = string.Format("{0}-{1} {2}-Plugin -{3}.SQL", now.Month.ToString("D2"), now.Day.ToString("D2"), now.Hour.ToString("D2"), define.Name);

            // Puts the file name first as an SQL comment line, then CRLF, then the function's
            // result cast to string.
            String txt = string.Format("-- {0}\r\n{1}", fileName, (string)e.Result);
            // txt is passed by ref, so any edits made in the box are what gets saved, and nothing
            // is saved unless GetText returns true.
            if (CommonBox.GetText(string.Format("补丁：{0}-{1} ", define.Name,define.Title), ref txt))
            {
                SaveFileDialog f = new SaveFileDialog();
                f.Filter = "All SQLFile (*.sql)|*.sql |txt files (*.txt)|*.txt ";
                // The suggested file name joins a fixed folder with the generated name.
                f.FileName = "D:\\SampleProject\\Patch\\20090810\\160 MDA\\" + fileName;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // Encoding.Unicode writes UTF-16 little-endian text with its byte-order mark.
                    System.IO.File.WriteAllText(f.FileName, txt, System.Text.Encoding.Unicode);
                }
            }

            // Returns false whether the file was saved or the box was cancelled.
            return false;
        }

    }

    public class F__16325 : BaseSocketFactory
    {
        /// <summary>
        /// Returns a new mdPluginType_Edit__EntityClient on every call and ignores host.
        /// </summary>
        public override object Create(ISocketDefine host)
        {
            return new mdPluginType_Edit__EntityClient();
        }
    }
}
