/*
 * Attaches a GridSeekHandler to the edit wrapper named SearchText on the TreeHelpForm form, and a
 * small factory class creates this socket.
 */
namespace Welroren.MDA.Codes
{
    using Welroren.MDA;
    using Welroren.MDA.Base;
    using Welroren.MDA.Forms;
    using Welroren.MDA.Utils;
    using Welroren.MDA.PlugIn;

    /// <summary>
    ///  维护类型树与数据表对应关系树型的窗体插口
    /// </summary>
    public class TreeHelpForm__Form : PluginSocket_IBaseMDForm
    {
        public override string HostName
        {
            get { return "TreeHelpForm"; }
        }

        protected override void OnLoadPlugins(IBaseMDForm sender)
        {
            IEditWrapper p = null;

            // When the form has no SearchText wrapper, the lookup returns null and no handler is
            // attached.
            p = sender.EditWrappers["SearchText", true];
            if (p != null)
            {
                GridSeekHandler newPlugIn = new GridSeekHandler(p);
                newPlugIn.Owner = p;
                newPlugIn.MergeWhere = true; //使用条件一起查询
                newPlugIn.CatchKey = true; //触发回车查询
                // UseFilter is left at its default value instead of being set on or off.
                newPlugIn.UseFilter = BoolWithDefault.Default;
                p.AddPlugin(1, newPlugIn);
            }
        } //OnLoadPlugins

    } //TreeHelpForm__Form


    /// <summary>
    ///  维护类型树与数据表对应关系树型的窗体插口
    ///  简化代码的创建方式
    /// </summary>
    public class F__58 : BaseSocketFactory
    {
        /// <summary>
        /// Returns a new socket on every call; host is not used.
        /// </summary>
        public override object Create(ISocketDefine host)
        {
            return new TreeHelpForm__Form(); //TreeHelpForm
        }
    }

}
