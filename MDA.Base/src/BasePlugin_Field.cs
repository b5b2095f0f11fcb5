/*
 * Base for plugins whose owner is an MDField, built on BasePlugin<MDField>.
 */
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
	public  abstract class BasePlugin_Field : BasePlugin<MDField>
	{

		public BasePlugin_Field() { }
		protected BasePlugin_Field(MDField Owner) : base(Owner) { }

	
	}
}
