/*
 * Factory that returns a new mdEntity_List client on every Create call, ignoring its host
 * argument.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.Tools
{
    public class F__165665 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new mdEntity_List__EntityClient();
        }
    }
}
