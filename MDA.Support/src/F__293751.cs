/*
 * Creates a new role-report-assignment entity-client socket on every call and ignores the host.
 */
namespace MDA.Support {
    public class F__293751 : Welroren.MDA.Base.BaseSocketFactory
    {
    	public override object Create(Welroren.MDA.Base.ISocketDefine host)
    	{
    		return new mymdaRoleReportAssign__EntityClient();
    	}
    }
}
