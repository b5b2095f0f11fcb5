/*
 * Socket factory whose Create ignores the host and returns a new AbstractFormBase__Form each call.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.Codes
{
    public class F__49 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new AbstractFormBase__Form();
        }
    }
}
