/*
 * Builder for VendorDefine objects keyed by Guid, shared through one internal instance.
 */
using System;

using System.CodeDom;

using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class VendorDefineBuilder : BaseObjectBuilder<Guid, VendorDefine>
    {
        internal static VendorDefineBuilder Current = new VendorDefineBuilder();
    }
}
