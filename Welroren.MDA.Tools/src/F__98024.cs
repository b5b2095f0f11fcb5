/*
 * Factory whose Create ignores the host and returns a new mdTicket_Edit__Form.
 */
namespace Welroren.MDA.Tools
{
    using Welroren.MDA.Base;

    public class F__98024 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new mdTicket_Edit__Form();
        }
    }
}
