/*
 * Declares a configuration section with three required string settings: compileOutPath,
 * serverDllPath and clientDllPath. The constructor puts the three ConfigurationProperty objects
 * into one collection, and the Properties override hands that collection to the
 * ConfigurationSection base, which stores the values by attribute name. The typed properties cast
 * what the base indexer returns. Every setter first checks an internal read-only flag.
 */
namespace Welroren.MDA.Base
{
using System;
using System.Configuration;

	public sealed class PathServiceConfigurationSection: ConfigurationSection 
    {	
		/// <summary>
		/// Static, so all instances share one collection; each constructor call replaces it with a
		/// new collection holding the same three properties.
		/// </summary>
		private static ConfigurationPropertyCollection _Properties;
		/// <summary>
		/// The default strings are tokens between dollar signs, and the getters return them exactly
		/// as stored.
		/// </summary>
		private static readonly ConfigurationProperty _compileOutPath = new ConfigurationProperty("compileOutPath", typeof(string), "$LocalApplicationData$", ConfigurationPropertyOptions.IsRequired);
        private static readonly ConfigurationProperty _serverDllPath = new ConfigurationProperty("serverDllPath", typeof(string), "$AppDomain.CurrentDomain.BaseDirectory$\\Bin", ConfigurationPropertyOptions.IsRequired);
        private static readonly ConfigurationProperty _clientDllPath = new ConfigurationProperty("clientDllPath", typeof(string), "$AppDomain.CurrentDomain.BaseDirectory$", ConfigurationPropertyOptions.IsRequired);        

		protected override ConfigurationPropertyCollection Properties
		{
			get 
			{
				return _Properties;
			}
		}
		
		bool _ReadOnly;
		internal bool IsReadOnly
		{
			get 
			{
				return _ReadOnly;
			}
			set 
			{
				_ReadOnly = value;
			}
		}

		/// <summary>
		/// Every setter calls this before writing, so a section with IsReadOnly set rejects changes
		/// with a ConfigurationErrorsException that names the attribute.
		/// </summary>
		private void ThrowIfReadOnly(string propertyName)
		{
			if(IsReadOnly) throw new ConfigurationErrorsException("The property " + propertyName + " is read only.");
		}

		public PathServiceConfigurationSection()
		{
			_Properties = new ConfigurationPropertyCollection();
			_Properties.Add(_compileOutPath);
			_Properties.Add( _clientDllPath);
			_Properties.Add( _serverDllPath);
		}
	
		[StringValidator(InvalidCharacters=" ~!@#$%^&*()[]{}/;'\"|\\", MinLength = 1, MaxLength = 512)]
		public string CompileOutPath
		{
			get 
			{
                // The base indexer looks the value up by the attribute name, so this string must
                // match the name given to the ConfigurationProperty above.
                return (string)this["compileOutPath"];
			}
			set
			{
				ThrowIfReadOnly("compileOutPath");
                this["compileOutPath"] = value;
			}
		}

        [StringValidator(InvalidCharacters = " ~!@#$%^&*()[]{}/;\'\"|\\", MinLength = 1, MaxLength = 512)]
        public string ServerDllPath
        {
            get { return (string)this["serverDllPath"]; }
            set
            {
                ThrowIfReadOnly("serverDllPath");
                this["serverDllPath"] = value;
            }
        }     

        [StringValidator(InvalidCharacters = " ~!@#$%^&*()[]{}/;\'\"|\\", MinLength = 1, MaxLength = 512)]
        public string ClientDllPath
        {
            get { return (string)this["clientDllPath"]; }
            set
            {
                ThrowIfReadOnly("clientDllPath");
                this["clientDllPath"] = value;
            }
        }
    }
}
