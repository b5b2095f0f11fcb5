/*
 * Socket factory whose Create ignores the host definition and returns a new
 * mdForm_Edit__EntityClient on every call.
 */
namespace Welroren.MDA.Tools
{
    using System;
    using Welroren.MDA.Utils;
    using Welroren.MDA.Base;
    using Welroren.MDA.PlugIn;
    
    
    /// <summary>
    /// Extension 类厂
    /// </summary>
    public class F__16290 : BaseSocketFactory
    {
        
        public override Object Create(ISocketDefine host)
        {
            return (Object) new mdForm_Edit__EntityClient();
        }
    }
}
