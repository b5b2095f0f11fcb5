/*
 * Declares an empty public class with no members or behaviour.
 */
using Welroren.MDA.Utils;


namespace Welroren.MDA.Base.Generator
{
	public class Base__TableDefine
	{
	}
}
