using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;



namespace Welroren.MDA.Base {
}
