/*
 * Two named child lists that look names up beyond their own items. The function adapter list first
 * tries the given name, then resolves that name through the owner's function definitions and
 * retries with the definition's Name. The function definition list falls back to each interface of
 * its entity in turn, and throws when NeedExists is set and nothing matches.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class MDFunctionAdapterCollection:NamedChildList<MDEntityServer,MDFunctionAdapter,int>
    {
        public MDFunctionAdapterCollection(MDEntityServer owner)
            : base(owner)
        {
        }


        protected override MDFunctionAdapter ITemByName(string ItemName, bool NeedExists)
        {
            // Passing false lets a miss fall through to the next lookup instead of throwing.
            MDFunctionAdapter result = base.ITemByName(ItemName, false);
            if (result!=null) return result;

            var def = base.Parent.Define.Funcs[ItemName, NeedExists];
            // The adapter is looked up by the definition's Name, which can differ from ItemName.
            if (def != null) return base.ITemByName(def.Name, NeedExists);

            return null;
        }
    }


    [Serializable]
    public class FunctionDefineList : NamedChildList<EntityDefine,FunctionDefine,int>
    {
        public FunctionDefineList(EntityDefine Owner)
            : base(Owner)
        {
        }

        protected override FunctionDefine ITemByName(string ItemName, bool NeedExists)
        {
            FunctionDefine result = base.ITemByName(ItemName, false);
            if (result != null) return result;

            foreach (var itf in base.Parent.Interfaces)
            {
                result = base.Parent.GetFuncByInterface(itf.FromEntity, ItemName, false);
                if (result != null) return result;
            }

            // Placeholder 2 is the owning entity, 1 the requested name and 0 the item type.
            if (NeedExists) throw new Exception(string.Format("【{2}】及其继承的接口不包含名称为【{1}】的【{0}】", typeof(FunctionDefine), ItemName, base.Parent));

            return null;
        }
    }
}
