/*
 * Declares an empty public class whose only member is a constructor that does nothing.
 */
using Welroren.MDA.Core;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using Welroren.MDA.Utils;


namespace Welroren.MDA.Base.Generator
{
    public class Base__EntityClientDefine
    {
        public Base__EntityClientDefine()
        {
        }
    }
}
