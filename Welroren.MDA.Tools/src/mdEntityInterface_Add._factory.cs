/*
 * Factory whose Create ignores its host and returns a new mdEntityInterface_Add client on each
 * call.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.Tools
{
    public class F__339437 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new mdEntityInterface_Add__EntityClient();
        }
    }
}
