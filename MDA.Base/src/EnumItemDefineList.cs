/*
 * Serializable list of EnumItemDefine children owned by an EnumDefine, with Int32 as
 * NamedChildList's third type argument.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
	[Serializable]
	public class EnumItemDefineList : NamedChildList<EnumDefine, EnumItemDefine, System.Int32>
	{
		public EnumItemDefineList(EnumDefine Owner): base(Owner)
		{
		}
 	}
	
}
