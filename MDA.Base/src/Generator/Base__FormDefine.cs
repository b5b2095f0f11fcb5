/*
 * Declares an empty generator class with no members or behaviour.
 */
namespace Welroren.MDA.Base.Generator
{
    public class Base__FormDefine
    {
    }
}
