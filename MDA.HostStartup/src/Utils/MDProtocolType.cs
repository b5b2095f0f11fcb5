namespace Welroren.MDA.Utils
{
    /// <summary>
    /// Enum types of Communication Protocol
    /// </summary>
    public enum MDProtocolType
    {
        WSHttpBinding,
        NetTcpBinding,
        NetNamedPipeBinding,
        BasicHttpBinding
    }
}
