/*
 * Creates a new form-view edit form socket on every call.
 */
namespace MDA.Support {
    public class F__91955 : Welroren.MDA.Base.BaseSocketFactory
    {
    	public override object Create(Welroren.MDA.Base.ISocketDefine host)
    	{
    		return new mdFormView_Edit__Form();
    	}
    }
}
