/*
 * Declares an action with a settable Enabled state and a System.Drawing Image.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Welroren.MDA.Base
{
    public interface ITAction
    {
        bool Enabled
        {
            get;
            set;
        }

        Image Image
        {
            get;
            set;
        }
    }
}
