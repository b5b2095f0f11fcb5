using System.Linq;
using System.Windows.Forms;
using Welroren.MDA.Base;

namespace MDA.Tests
{
    /// <summary>Opens a form of the logged-in app by its name, as its menu entry does.</summary>
    public static class MenuForms
    {
        /// <summary>Shows the form and gives the window that it opened (the last open one of that name).</summary>
        public static IBaseMDForm Show(string name)
        {
            FormService.Show(name);
            return Application.OpenForms.OfType<IBaseMDForm>().Last(f => f.Define != null && f.Define.Form_Name == name);
        }
    }
}
