/*
 * Declares an empty class with no members or behavior.
 */
using System.Xml.Serialization;
using System.Data.SqlClient;
 

namespace Welroren.MDA.Base.Generator
{
    public class Base__TableAdapterDefine
    {
    }
}
