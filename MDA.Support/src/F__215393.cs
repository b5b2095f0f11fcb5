/*
 * Creates a new user-role entity-client socket on every call and ignores the host.
 */
namespace MDA.Support {
    public class F__215393 : Welroren.MDA.Base.BaseSocketFactory
    {
    	public override object Create(Welroren.MDA.Base.ISocketDefine host)
    	{
    		return new mymda_UserRole_Change__EntityClient();
    	}
    }
}
