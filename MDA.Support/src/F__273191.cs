/*
 * Creates a new role-permission edit form socket on every call and ignores the host.
 */
namespace MDA.Support {
    public class F__273191 : Welroren.MDA.Base.BaseSocketFactory
    {
    	public override object Create(Welroren.MDA.Base.ISocketDefine host)
    	{
    		return new mymda_RolePermission_Edit__Form();
    	}
    }
}
