/*
 * Creates a new company-settings entity-client socket on every call and ignores the host.
 */
namespace MDA.Support {
    public class F__107206 : Welroren.MDA.Base.BaseSocketFactory
    {
    	public override object Create(Welroren.MDA.Base.ISocketDefine host)
    	{
    		return new Option_CompanyInfo__EntityClient();
    	}
    }
}
