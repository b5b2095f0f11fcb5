/*
 * Keyed list of the table definitions owned by an EntityDefine. Its name lookup falls back from
 * the entity's own tables to tables reachable through the interfaces the entity inherits.
 */
using System;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class EntityTableDefineList : NamedChildList<EntityDefine, EntityTableDefine, int>
    {
        public EntityTableDefineList(EntityDefine Owner)
            : base(Owner)
        {
        }

        protected override EntityTableDefine ITemByName(string ItemName, bool NeedExists)
        {
            // Searches its own items with NeedExists false, so a miss returns null rather than
            // failing before the interfaces are tried.
            EntityTableDefine result = base.ITemByName(ItemName, false);
            if (result != null)
                return result;
            else
            {
                // Interfaces are tried in order, and the first table found wins.
                foreach (EntityInterfaceDefine eid in Parent.Interfaces)
                {
                    result = Parent.GetTableByInterface(eid.FromEntity, ItemName, false);
                    if (result != null)
                        return result;
                }

                // NeedExists decides between throwing and returning null only after every
                // interface has missed.
                if (NeedExists)
                    throw new Exception(string.Format("【{2}】及其继承的接口不包含名称为【{1}】的【{0}】", typeof(EntityTableDefine), ItemName, Parent));
                return null;
            }
        }
    }

}
