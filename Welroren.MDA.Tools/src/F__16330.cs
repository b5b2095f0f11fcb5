/*
 * Creates a new mdQueryTable__EntityClient on every Create call, ignoring the host argument.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools
{
    /// <summary>
    /// 编辑线程__实体客户端工厂
    /// </summary>
    public class F__16330 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new Welroren.MDA.Tools.mdQueryTable__EntityClient();
        }
    }
}
