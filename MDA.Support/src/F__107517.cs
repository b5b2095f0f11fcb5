/*
 * Creates a new system-settings entity-client socket on every call and ignores the host.
 */
namespace MDA.Support {
    public class F__107517 : Welroren.MDA.Base.BaseSocketFactory
    {
    	public override object Create(Welroren.MDA.Base.ISocketDefine host)
    	{
    		return new Option_SystemInfo__EntityClient();
    	}
    }
}
