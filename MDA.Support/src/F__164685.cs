/*
 * Creates a new report-format preference form socket on every call and ignores the host.
 */
namespace MDA.Support {
    public class F__164685 : Welroren.MDA.Base.BaseSocketFactory
    {
    	public override object Create(Welroren.MDA.Base.ISocketDefine host)
    	{
    		return new mdReportFmt_Prefer__Form();
    	}
    }
}
