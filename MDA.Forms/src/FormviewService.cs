using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 界面格式服务: the forms' layout formats through one FormviewManager (load the default,
    /// save, save as, manage; the format list loads a chosen format into the managed form).
    /// </summary>
    public static class FormviewService
    {
        private static readonly FormviewManager manager = new FormviewManager();

        public static bool HasFormat(int formID)
        {
            return manager.HasFormat(formID);
        }

        /// <summary>Whether a form is being managed, so a format can be loaded into it.</summary>
        public static bool HasFormat()
        {
            return manager.OwnerForm != null;
        }

        /// <summary>Loads the chosen format into the managed form.</summary>
        public static void Load()
        {
            manager.LoadFormFormat(manager.OwnerForm);
        }

        public static void LoadDefault(IBaseMDForm form)
        {
            manager.LoadDefaultFormat(form);
        }

        public static void Save(IBaseMDForm form)
        {
            if (form != null) manager.SaveFormFormat(form, false);
        }

        public static void SaveAs(IBaseMDForm form)
        {
            if (form != null) manager.SaveFormFormat(form, true);
        }

        public static void Manager(IBaseMDForm form)
        {
            if (form != null) manager.ManageFormFormat(form);
        }
    }
}
