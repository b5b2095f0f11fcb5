/*
 * Defines the settings of a configuration section: a compile output path, server and client DLL
 * paths, a data path, a local cache database name and the model providers to use. Each setting is
 * declared once as a static ConfigurationProperty with a default value. Each is then registered in
 * a static property collection, which the Properties override hands to the configuration system.
 * The accessors read and write through the base indexer under the same names. Every setter first
 * checks a read-only flag that is static and therefore shared by all instances.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
	public sealed class MDAConfigurationSection : System.Configuration.ConfigurationSection
	{
		/// <summary>
		/// Defaults such as "$LocalApplicationData$" are stored as the literal token text; nothing
		/// in this class expands them into real paths.
		/// </summary>
		private static readonly System.Configuration.ConfigurationProperty _CompileOutPath= new System.Configuration.ConfigurationProperty("CompileOutPath", typeof(string),
			// 默认当前程序对于的包括当前应用程序“工作目录”的物理目录路径。
			"$LocalApplicationData$"
			, System.Configuration.ConfigurationPropertyOptions.IsRequired);

		private static readonly System.Configuration.ConfigurationProperty _ServerDllPath = new System.Configuration.ConfigurationProperty("ServerDllPath", typeof(string)
			// 默认为'\'+Bin目录
			, @"$AppDomain.CurrentDomain.BaseDirectory$\Bin"
			, System.Configuration.ConfigurationPropertyOptions.IsRequired);

		private static readonly System.Configuration.ConfigurationProperty _ClientDllPath = new System.Configuration.ConfigurationProperty("ClientDllPath", typeof(string)
			// 默认为当前应用程序域的基目录
			, "$AppDomain.CurrentDomain.BaseDirectory$"
			, System.Configuration.ConfigurationPropertyOptions.IsRequired);

		private static readonly System.Configuration.ConfigurationProperty _DataPath = new System.Configuration.ConfigurationProperty("DataPath", typeof(string)
			// 默认为当前应用程序域的基目录
			, "$AppDomain.CurrentDomain.BaseDirectory$"
			, System.Configuration.ConfigurationPropertyOptions.IsRequired);

		private static readonly System.Configuration.ConfigurationProperty _LocalCacheDBName= new System.Configuration.ConfigurationProperty("LocalCacheDBName", typeof(string), "Cache.DB"
			, System.Configuration.ConfigurationPropertyOptions.IsRequired);

		/// <summary>
		/// The default is the combination of the Memory and Builder flags, so both providers are
		/// selected unless the configuration says otherwise.
		/// </summary>
		private static readonly System.Configuration.ConfigurationProperty _ModelProviders = new System.Configuration.ConfigurationProperty("ModelProviders", typeof(DataProviderType), DataProviderType.Memory | DataProviderType.Builder
			, System.Configuration.ConfigurationPropertyOptions.IsRequired);


		/// <summary>
		/// Shared by every instance and built lazily by the first constructor call, so the
		/// Properties override always returns this one collection.
		/// </summary>
		private static System.Configuration.ConfigurationPropertyCollection _Properties;
		private static bool _ReadOnly = false;

		/// <summary>
		/// The validator rejects values shorter than 1 or longer than 512 characters, or any value
		/// that contains one of the listed characters, including space and backslash.
		/// </summary>
		[System.Configuration.StringValidator(InvalidCharacters=@" ~!@#$%^&*()[]{}/;'""|\", MinLength=1, MaxLength=512)]
		public string CompileOutPath
		{
			get { return (string)base["CompileOutPath"]; }
			set
			{
				ThrowIfReadOnly("CompileOutPath");
				base["CompileOutPath"] = value;
			}
		}

		[System.Configuration.StringValidator(InvalidCharacters = @" ~!@#$%^&*()[]{}/;'""|\", MinLength = 1, MaxLength = 512)]
		public string ServerDllPath
		{
			get { return (string)base["ServerDllPath"]; }
			set
			{
				ThrowIfReadOnly("ServerDllPath");
				base["ServerDllPath"] = value;
			}
		}

		[System.Configuration.StringValidator(InvalidCharacters=@" ~!@#$%^&*()[]{}/;'""|\", MinLength=1, MaxLength=512)]
		public string ClientDllPath
		{
			get { return (string)base["ClientDllPath"]; }
			set
			{
				ThrowIfReadOnly("ClientDllPath");
				base["ClientDllPath"] = value;
			}
		}

		[System.Configuration.StringValidator(InvalidCharacters = @" ~!@#$%^&*()[]{}/;'""|\", MinLength = 1, MaxLength = 512)]
		public string DataPath
		{
			get { return (string)base["DataPath"]; }
			set
			{
				ThrowIfReadOnly("DataPath");
				base["DataPath"] = value;
			}
		}

		[System.Configuration.StringValidator(InvalidCharacters = @" ~!@#$%^&*()[]{}/;'""|\", MinLength = 1, MaxLength = 512)]
		public string LocalCacheDBName
		{
			get { return (string)base["LocalCacheDBName"]; }
			set
			{
				ThrowIfReadOnly("LocalCacheDBName");
				base["LocalCacheDBName"] = value;
			}
		}

		public DataProviderType ModelProviders
		{
			get { return (DataProviderType)base["ModelProviders"]; }
			set
			{
				ThrowIfReadOnly("ModelProviders");
				base["ModelProviders"] = value;
			}
		}

		/// <summary>
		/// Backed by a static field, so setting it through any one instance makes the setters of
		/// every instance throw ConfigurationErrorsException.
		/// </summary>
		internal bool IsReadOnly
		{
			get { return MDAConfigurationSection._ReadOnly; }
			set { MDAConfigurationSection._ReadOnly = value; }
		}

		private void ThrowIfReadOnly(string propertyName)
		{
			if(this.IsReadOnly)
				throw new System.Configuration.ConfigurationErrorsException("The property " + propertyName + " is read only.");
		}

		public MDAConfigurationSection()
		{
			// Only the first constructed instance builds the collection; later instances find it
			// already set and reuse it.
			if (_Properties == null)
			{
				InitProperties();
			}
		}

		protected override System.Configuration.ConfigurationPropertyCollection Properties
		{
			get
			{
				return MDAConfigurationSection._Properties;
			}
		}

		static void InitProperties()
		{
			// The names given to these properties are the keys that the accessors pass to
			// base[...], so each name here must match its accessor's string.
			_Properties = new System.Configuration.ConfigurationPropertyCollection();
			_Properties.Add(MDAConfigurationSection._CompileOutPath);
			_Properties.Add(MDAConfigurationSection._ClientDllPath);
			_Properties.Add(MDAConfigurationSection._ServerDllPath);
			_Properties.Add(MDAConfigurationSection._DataPath);
			_Properties.Add(MDAConfigurationSection._LocalCacheDBName);
			_Properties.Add(MDAConfigurationSection._ModelProviders);
		}
	}
}
