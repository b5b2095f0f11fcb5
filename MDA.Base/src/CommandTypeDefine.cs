/*
 * Holds command-type records and caches all of them in the shared static Provider collection,
 * keyed by ID. DoLoadAll fills Provider by reading rows newer than the newest cached timestamp, so
 * each refresh loads only what changed. GetByID and GetByName look records up in Provider.
 * Ancestor, App and the builder are resolved on demand through other cached define collections.
 * The builder instance and the ancestor chain are cached per object in fields marked
 * NonSerialized, so a deserialized copy rebuilds them on first use.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;
using System.Data;

namespace Welroren.MDA.Base
{
	[Serializable]
	public class CommandTypeDefine : BaseModalObject<int>, ISocketDefine
	{
        /// <summary>
        /// IDs of specific command types: IsLink and IsLinkChild compare this record's own ID
        /// against these values, not its ancestor or builder.
        /// </summary>
        internal const int AbstractItem = 41;
        internal const int LinkItem = 42;
        internal const int LinkBarItem = 43;
        internal const int BaseToolBar = 44;
        internal const int BaseBarItem = 48;



       /// <summary>
       /// Kept out of serialization, so a deserialized copy builds a new builder the first time
       /// Builder is read.
       /// </summary>
       [NonSerialized]
       private Object _SaveBuilder = null;

       /// <summary>
       /// DoLoadAll is passed as the loader, so filling or refreshing Provider goes through the
       /// incremental query below.
       /// </summary>
       public static ModelObjectCollection<CommandTypeDefine> Provider = new ModelObjectCollection<CommandTypeDefine>(DoLoadAll, null);     
              	  
		public CommandTypeDefine()
		{}

      /// <summary>
      /// Maps one row to this object by column name; m_ID becomes the key under which DoLoadAll
      /// stores the object in Provider.
      /// </summary>
      public override void Load(IRecContext reader)
      {
         m_ID = reader["CommandType_ID"].AsInt;
         CommandType_Name = reader["CommandType_Name"].AsString;
         BuilderClass_ID = reader["BuilderClass_ID"].AsInt;
         App_ID = reader["App_ID"].AsInt;
         PluginLoader_ID = reader["PluginLoader_ID"].AsInt;
         HintText = reader["HintText"].AsString;
         IsContainer = reader["IsContainer"].AsBool;
         Icon_ID = reader["Icon_ID"].AsInt;
         Timestamp = reader["Timestamp"].AsTimestamp;
      }

      #region Property
      #region DataBaseField
      public int CommandType_ID
      {
         get { return this.m_ID; }
      }

      private string _CommandType_Name;
      public string CommandType_Name
      {
         get { return _CommandType_Name; }
         private set { _CommandType_Name = value; }
      }
      private int _BuilderClass_ID;
      public int BuilderClass_ID
      {
         get { return _BuilderClass_ID; }
         private set { _BuilderClass_ID = value; }
      }
      private int _App_ID;
      public int App_ID
      {
         get { return _App_ID; }
         private set { _App_ID = value; }
      }
      private int _PluginLoader_ID;
      public int PluginLoader_ID
      {
         get { return _PluginLoader_ID; }
         private set { _PluginLoader_ID = value; }
      }
      private string _HintText;
      public string HintText
      {
         get { return _HintText; }
         set { _HintText = value; }
      }
      private long _Timestamp;
      public override long Timestamp
      {
         get { return _Timestamp; }
         set { _Timestamp = value; }
      }
      private bool _IsContainer;
      public bool IsContainer
      {
         get { return _IsContainer; }
         private set { _IsContainer = value; }
      }
      private int _Icon_ID;
      public int Icon_ID
      {
         get { return _Icon_ID; }
         private set { _Icon_ID = value; }
      }
      private int _Ancestor_ID;
      public int Ancestor_ID
      {
         get { return _Ancestor_ID; }
         private set { _Ancestor_ID = value; }
      }
      #endregion

      /// <summary>
      /// An Ancestor_ID of 0 means there is no parent; any other value is looked up with checkExits
      /// set to true.
      /// </summary>
      public CommandTypeDefine Ancestor
      {
         get
         {
            return Ancestor_ID == 0 ? null : CommandTypeDefine.GetByID(Ancestor_ID, true);
         }
      }

      [NonSerialized]
      private List<CommandTypeDefine> _AncestorList = null;

      public bool IsLinkChild
      {
         get { return this.ID == LinkBarItem; }
      }

      public bool IsLink
      {
         get { return this.ID == LinkItem; }
      }

      public AppDefine App
      {
         get { return AppDefine.GetByID(App_ID, true); }
      }

      public AssemblyDefine GetFormAssembly()
      {
         return AssemblyDefine.GetByID(App.ClientDll_ID, true);
      }

      /// <summary>
      /// Creates the builder from BuilderClass_ID on first read and reuses it afterwards; if the
      /// instance does not implement ICommandBuilder, the `as` cast yields null.
      /// </summary>
      public ICommandBuilder Builder
      {
         get
         {
            if (_SaveBuilder == null)
            {
               _SaveBuilder = ClassDefine.GetByID(BuilderClass_ID, true).GetInstance();
            }
            return _SaveBuilder as ICommandBuilder;
         }
      }

      /// <summary>
      /// No, Name and Title all read and write CommandType_Name, so setting any one of them changes
      /// all three.
      /// </summary>
      public override string No
      {
         get { return CommandType_Name; }
         set { CommandType_Name = value; }
      }

      public override string Name
      {
         get { return CommandType_Name; }
         set { CommandType_Name = value; }
      }

      public string Title
      {
         get
         {
            return CommandType_Name;
         }
         set
         {
            CommandType_Name = value;
         }
      }


      #endregion

      internal AssemblyDefine GetAssembly()
      {
         return AssemblyDefine.GetByID(App.ClientDll_ID, true);
      }

      /// <summary>
      /// Example: if the cached items have timestamps 5 and 9, lastTS is 9 and is passed to the
      /// refresh SQL. An empty cache passes 0. Each returned row replaces the entry with the same
      /// ID, and Clear is called on the replaced object first. The reader is disposed in the
      /// finally block even if Load throws.
      /// </summary>
      private static void DoLoadAll(ModelObjectCollection<CommandTypeDefine> mro)
      {
         long lastTS = 0;
         foreach (CommandTypeDefine item in mro.List.Values)
         {
            if (lastTS < item.Timestamp)
               lastTS = item.Timestamp;
         }

         TConnection conn = DBCacheService.GetConnnection(1, mro.Define.RelatedTables);
         var queryReader = DBHelper.ExecuteReader(conn, mro.Define.GetRefreshSQL(), lastTS);
         TDataReader list = new TDataReader(queryReader);
         try
         {
            while (list.Read())
            {
               CommandTypeDefine newItem = new CommandTypeDefine();
               newItem.Load(list);

               CommandTypeDefine item;
               if (mro.List.TryGetValue(newItem.ID, out item))
                  item.Clear();

               mro.List[newItem.ID] = newItem;
            }
         }
         finally
         {
            if (list != null)
               list.Dispose();
         }
      }

      private void Clear()
      {
      }

      public static void ReloadAll()
      {
         Provider.Refresh();
      }

      public static CommandTypeDefine GetByID(int CommandType_ID)
      {
         return Provider[CommandType_ID, true];
      }

      /// <summary>
      /// checkExits is passed straight to the Provider indexer; the one-argument overload above
      /// always passes true.
      /// </summary>
      public static CommandTypeDefine GetByID(int CommandType_ID, bool checkExits)
      {
         return Provider[CommandType_ID, checkExits];
      }

      public static CommandTypeDefine GetByName(string CommandTypeName, bool checkExits)
      {
         return Provider[CommandTypeName, checkExits];
      }

      public MDClassCode ClassCode
      {
         get { return MDClassCode.CommandType; }
      }

      /// <summary>
      /// Example: for child → parent → root, the list is [child, parent, root], starting with this
      /// object itself. The result is cached on first call, so later changes to ancestors'
      /// Ancestor_ID are not reflected until the object is reloaded. The loop stops when it reaches
      /// an Ancestor_ID of 0.
      /// </summary>
      public List<CommandTypeDefine> GetAncestorList()
      {
         if (_AncestorList == null)
         {
            List<CommandTypeDefine> list = new List<CommandTypeDefine>(1);

            for (CommandTypeDefine cur = this; cur != null; cur = cur.Ancestor)
            {
               list.Add(cur);
               if (cur.Ancestor_ID == 0)
               {
                  break;
               }
            }
            _AncestorList = list;
         }
         return _AncestorList;
      }
	}
}
