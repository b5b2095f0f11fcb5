/*
 * Declares Base__EntityServerDefine in the generator namespace, a class with no members.
 */
using Welroren.MDA.Utils;
using Welroren.MDA.Base;

namespace Welroren.MDA.Base.Generator
{
    public class Base__EntityServerDefine
    {    
    }
}
