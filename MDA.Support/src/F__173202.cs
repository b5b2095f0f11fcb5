/*
 * Creates a new report-format assignment form socket on every call and ignores the host.
 */
namespace MDA.Support {
    public class F__173202 : Welroren.MDA.Base.BaseSocketFactory
    {
    	public override object Create(Welroren.MDA.Base.ISocketDefine host)
    	{
    		return new mymda_ReportFmtAssign__Form();
    	}
    }
}
