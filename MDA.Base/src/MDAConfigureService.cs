/*
 * Lazily fetches the "mda" section through ConfigurationManager and caches it in a static field
 * for later reads.
 */
using System.Configuration;

namespace Welroren.MDA.Base
{
	public static class MDAConfigureService
	{
		static MDAConfigurationSection _Current = null;
		public static MDAConfigurationSection Current
		{
			get
			{
				if (_Current == null)
					_Current = (MDAConfigurationSection)ConfigurationManager.GetSection("mda");
				return _Current;
			}
		}
	}
}
