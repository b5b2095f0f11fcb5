/*
 * A socket factory whose Create ignores the host argument and returns a new
 * mymda_UserRole_Assign__Form each time.
 */
using System.Windows.Forms;
using Welroren.MDA;
using Welroren.MDA.Base;

namespace MDA.Support
{
public class F__276908 : BaseSocketFactory
{
	public override object Create(ISocketDefine host)
	{
		return new MDA.Support.mymda_UserRole_Assign__Form();
	}
}
}
