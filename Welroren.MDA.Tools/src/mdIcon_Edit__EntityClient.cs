/*
 * Wires plugins onto the mdIcon_Edit entity's functions and tables. ImportIcon receives two
 * plugins, ordered 2 and 3: a parameter collector on the mdIcon identity field with output
 * direction, and a client executor that reads chosen .ico files into mdIcon rows. Useage opens
 * mdForm.Edit filtered by the current Icon_ID. The mdIconGroup table gets a model updater and a
 * related-control plugin that ties mdIcon rows to it through IconGroup_ID. Each block looks up its
 * own host and skips its plugin when the lookup returns null.
 */
namespace Welroren.MDA.Tools
{
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;
    using Welroren.MDA.Utils;
    using Welroren.MDA.Base;
    using Welroren.MDA.PlugIn;
    
    
    /// <summary>
    /// Plugin 插件设置插座
    /// </summary>
    public class mdIcon_Edit__EntityClient : PluginSocket_MDEntityClient
    {
        
        public override string HostName
        {
            get
            {
                return "mdIcon_Edit";
            }
        }
        
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            {
                MDFunctionClient __rs_286440749 = null;
                __rs_286440749 = sender.Funcs[ "ImportIcon", true];
                if( __rs_286440749 != null)
                {
                    FuncParamCollector __p_286440749 = new FuncParamCollector( __rs_286440749);
                    __p_286440749.Owner = __rs_286440749;
                    __p_286440749.ParamType = FunctionParamType.fpBuffer;
                    __p_286440749.TableName = @"mdIcon";
                    __p_286440749.FieldSelector = FieldSelectType.ft_IdentityField;
                    __p_286440749.FieldNames = new System.String[]{
                            @""};
                    __p_286440749.ParamDirection = ParamDirection.pdOut;
                    __p_286440749.Options = (FuncExecutorOption)(8);
                    __rs_286440749.AddPlugin(2, __p_286440749, (PluginSocketReplaceCode)(1));
                }
            }
            {
                MDFunctionClient __rs_28278898 = null;
                __rs_28278898 = sender.Funcs[ "ImportIcon", true];
                if( __rs_28278898 != null)
                {
                    FuncClientExecutor __p_28278898 = new FuncClientExecutor( __rs_28278898);
                    __p_28278898.Owner = __rs_28278898;
                    __p_28278898.RunExpr = new EventExpr<Boolean, FunctionContext>( 
                            new ExprEvent<Boolean, FunctionContext>(
                                __DD285829
                             ), "")
                     as IExpr<Boolean, FunctionContext>;
                    __p_28278898.Options = (FuncExecutorOption)(16);
                    __rs_28278898.AddPlugin(3, __p_28278898, (PluginSocketReplaceCode)(1));
                }
            }
            {
                MDFunctionClient __rs_286440706 = null;
                __rs_286440706 = sender.Funcs[ "Useage", true];
                if( __rs_286440706 != null)
                {
                    OpenFormForFunc1 __p_286440706 = new OpenFormForFunc1( __rs_286440706);
                    __p_286440706.Owner = __rs_286440706;
                    __p_286440706.FormName = @"mdForm.Edit";
                    // The constant filter limits the opened form to rows whose Icon_ID equals the
                    // @Icon_ID parameter.
                    __p_286440706.Where = new ConstExpr<String, IRecContext>("<Icon_ID>=@Icon_ID");
                    __p_286440706.OpenOptions = (FormOpenerOption)(2);
                    __p_286440706.Options = (FuncExecutorOption)(8);
                    __rs_286440706.AddPlugin(1, __p_286440706, (PluginSocketReplaceCode)(1));
                }
            }
            {
                MDTable __rs_32794606 = null;
                // mdIconGroup is looked up again for each plugin, so each block stands alone.
                __rs_32794606 = sender.GetTable( @"mdIconGroup", true);
                if( __rs_32794606 != null)
                {
                    ModelUpdatorClient __p_32794606 = new ModelUpdatorClient( __rs_32794606);
                    __p_32794606.Owner = __rs_32794606;
                    __rs_32794606.AddPlugin(1, __p_32794606, (PluginSocketReplaceCode)(1));
                }
            }
            {
                MDTable __rs_32794607 = null;
                __rs_32794607 = sender.GetTable( @"mdIconGroup", true);
                if( __rs_32794607 != null)
                {
                    TableRelatedControlorPlugin __p_32794607 = new TableRelatedControlorPlugin( __rs_32794607);
                    __p_32794607.Owner = __rs_32794607;
                    // Child mdIcon rows are related to this table through the IconGroup_ID field.
                    __p_32794607.ChildTable = "mdIcon";
                    __p_32794607.RelationField = "IconGroup_ID";
                    __rs_32794607.AddPlugin(2, __p_32794607, (PluginSocketReplaceCode)(1));
                }
            }
        }
        
        /// <summary>
        /// The executor behind ImportIcon shows a multi-select file dialog for .ico files and
        /// writes each chosen file into mdIcon. The name without its extension goes to Icon_Name
        /// and the raw bytes go to ImageBin. It returns false on every path.
        /// </summary>
        private Boolean __DD285829(Object sender, FunctionContext e)
        {
            OpenFileDialog __lv_dlgOpenFile_28278898 = new OpenFileDialog();
            @__lv_dlgOpenFile_28278898.Filter = "图标文件 (*.ICO)|*.ICO";
            @__lv_dlgOpenFile_28278898.Multiselect = true;
            @__lv_dlgOpenFile_28278898.Title = "导入图标";
            // A cancelled dialog leaves mdIcon untouched.
            if ((__lv_dlgOpenFile_28278898.ShowDialog() == DialogResult.OK)) {
                Byte[] __lv_buffer_28278898 = null;
                // base.Owner is the entity client this socket serves, and the cast expects its
                // mdIcon table to be an MDTable.
                MDTable __lv_table_28278898 = ((MDTable)(base.Owner.Tables[ "mdIcon"]));
                // CurrentRecord(true) supplies the row that the first file fills, so the first
                // file overwrites the current record instead of adding one.
                RecEventContext __lv_record_28278898 = __lv_table_28278898.CurrentRecord(true);
                String[] __lv_fNames_28278898 = @__lv_dlgOpenFile_28278898.FileNames;
                Int32 __lv_i_28278898 = 0;
                while ((__lv_i_28278898 < __lv_fNames_28278898.Length))
                {
                    @__lv_buffer_28278898 = File.ReadAllBytes(@__lv_fNames_28278898[ __lv_i_28278898]);
                    DataRow __lv_newRow_28278898;
                    // Example: choosing a.ico, b.ico and c.ico puts a into the current row, then
                    // takes rows from NewRow(true) for b and c, named a, b and c.
                    if ((__lv_i_28278898 == 0))
                        __lv_newRow_28278898 = __lv_record_28278898.Row;
                    else
                        __lv_newRow_28278898 = __lv_table_28278898.NewRow(true);
                    FileInfo __lv_info_28278898 = new FileInfo(@__lv_fNames_28278898[ __lv_i_28278898]);
                    @__lv_newRow_28278898["Icon_Name"] = Path.GetFileNameWithoutExtension(@__lv_info_28278898.Name);
                    @__lv_newRow_28278898["ImageBin"] = @__lv_buffer_28278898;
                    // The owner's edit is ended after every file, before the next row is taken.
                    base.Owner.EndEdit();
                    __lv_i_28278898 = (__lv_i_28278898 + 1);
                }
            }
            return false;
        }
    }
}
