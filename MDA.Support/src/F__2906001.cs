/*
 * Creates a new socket of the form of a format's roles on every call.
 */
namespace MDA.Support {
    public class F__2906001 : Welroren.MDA.Base.BaseSocketFactory
    {
    	public override object Create(Welroren.MDA.Base.ISocketDefine host)
    	{
    		return new mymdaRoleReportAssign__Form();
    	}
    }
}
