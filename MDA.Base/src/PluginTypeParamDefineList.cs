/*
 * Typed list of PluginTypeParamDefine children tied to the PluginTypeDefine passed as owner.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class PluginTypeParamDefineList : NamedChildList<PluginTypeDefine, PluginTypeParamDefine, int>
    {
        public PluginTypeParamDefineList(PluginTypeDefine Owner):base(Owner)
        {
        }
    }
}
