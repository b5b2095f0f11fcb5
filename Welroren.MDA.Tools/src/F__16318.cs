/*
 * Supplies the socket factory whose Create returns a new mdPermission__EntityClient.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.Tools
{
    public class F__16318 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new mdPermission__EntityClient();
        }
    }
}
