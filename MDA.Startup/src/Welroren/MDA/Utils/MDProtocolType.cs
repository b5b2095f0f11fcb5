/*
 * Lists four WCF binding kinds, each pinned to an explicit integer from 0 to 3.
 */
using System.ServiceModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Utils
{
    public enum MDProtocolType
    {
        WSHttpBinding = 0,
        NetTcpBinding = 1,
        NetNamedPipeBinding = 2,
        BasicHttpBinding = 3
    }
}
