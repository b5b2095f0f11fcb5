/*
 * Declares loading an object's state from an IRecContext record.
 */
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    //自定义RowSet类型
    public interface ILoadByRecord
    {
        void Load(IRecContext reader);
    }
}
