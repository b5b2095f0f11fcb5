using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 插件重载服务: after plugins were edited, the form's, its entity's or its tables' plugins are
    /// dropped and built and activated again from their definitions.
    /// </summary>
    public static class PluginLoadService
    {
        public static void FormPlugins(IBaseMDForm form)
        {
            if (form == null) return;
            Reload(form);
        }

        public static void EntityPlugins(IBaseMDForm form)
        {
            if (form == null || form.Entity == null) return;
            Reload(form.Entity);
        }

        public static void TablePlugins(IBaseMDForm form)
        {
            if (form == null || form.Entity == null) return;
            foreach (System.Data.DataTable table in form.Entity.Tables)
                if (table is MDTable)
                    Reload((MDTable)table);
        }

        private static void Reload<T>(ISupportPlugin<T> host)
        {
            host.DeactivatePlugins();
            host.BuildPlugins();
            host.ActivatePlugins();
        }
    }
}
