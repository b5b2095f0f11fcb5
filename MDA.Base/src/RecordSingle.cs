/*
 * Declares a serializable list of repository field definitions owned by a repository table, plus a
 * plain list of record contexts.
 */
using System;
using Welroren.MDA.Utils;
using System.Collections.Generic;

namespace Welroren.MDA.Base {
	[Serializable]
	public class RepositoryFieldDefineList : NamedChildList<RepositoryTableDefine, RepositoryFieldDefine, Guid>
	{
        public RepositoryFieldDefineList (RepositoryTableDefine Owner): base(Owner){
        }
    }

    /// <summary>
    /// 记录集上下文的集合
    /// </summary>
    public class RecContextList : List<IRecContext> {}
	
}
