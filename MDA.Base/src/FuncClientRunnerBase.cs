/*
 * Base runner that holds its owning MDFunctionClient; Run does nothing unless a subclass overrides
 * it.
 */
namespace Welroren.MDA.Base
{
	public class FuncClientRunnerBase : IFunctionClientRunner
	{
		MDFunctionClient _Owner;
		public MDFunctionClient Owner
		{
			get
			{
				return _Owner;
			}
			set
			{
				_Owner = value;
			}
		}

		public virtual void Run()
		{
		}
	}
}
