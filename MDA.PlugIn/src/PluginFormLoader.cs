/*
 * Two field-level plugins that differ only in the form name they hand to the shared
 * PartialCodeFormLoader base: one names the plugin box form, the other the document box form.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 插件窗体加载插件（字段级）: 管理本记录的插件 (Owner_ID 为本记录的主键, MDClass_Code 为 ClassCode)
    /// </summary>
    public class PluginFormLoader : PartialCodeFormLoader
    {
        public PluginFormLoader(MDField owner) : base(owner) { }

        /// <summary>
        /// This override is the only member either subclass supplies.
        /// </summary>
        protected override string FormName
        {
            get { return "mdPlugin.Box"; }
        }
    }

    /// <summary>
    /// 文档窗体加载插件（字段级）: 管理本记录的文档
    /// </summary>
    public class DocumentFormLoader : PartialCodeFormLoader
    {
        public DocumentFormLoader(MDField owner) : base(owner) { }

        protected override string FormName
        {
            get { return "mdDocument.Box"; }
        }
    }
}
