/*
 * Pairs an entity table definition with the list of its fields to include in an export; the list
 * starts empty and callers fill it.
 */
using System.Collections.Generic;
namespace Welroren.MDA.Base
{
    public class ExportTableDefine
    {
        public EntityTableDefine ETableDefine
        {
            get;
            private set;
        }

        public IList<EntityFieldDefine> Fields
        {
            get;
            private set;
        }

        public ExportTableDefine(EntityTableDefine ETableDefine)
        {
            this.ETableDefine = ETableDefine;
            Fields = new List<EntityFieldDefine>(); 
        }
    }

}
