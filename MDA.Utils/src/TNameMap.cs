using System;
using System.Collections.Generic;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 名称映射: a name and the name it is mapped to (e.g. a table and its alias).
    /// </summary>
    [Serializable]
    public class TNameMap
    {
        public TNameMap(string name, string mapName)
        {
            Name = name;
            MapName = mapName;
        }

        public string Name { get; set; }
        public string MapName { get; set; }
    }

    /// <summary>
    /// 名称映射列表; found by name through the indexer and by mapped name through FindMap (case-insensitive).
    /// </summary>
    [Serializable]
    public class TNameMapList : List<TNameMap>
    {
        public TNameMap Add(string name, string mapName)
        {
            TNameMap map = new TNameMap(name, mapName);
            Add(map);
            return map;
        }

        public TNameMap this[string name]
        {
            get { return Find(m => TStringHelper.Equal(m.Name, name)); }
        }

        public TNameMap FindMap(string mapName)
        {
            return Find(m => TStringHelper.Equal(m.MapName, mapName));
        }
    }

    /// <summary>
    /// 快速名称映射: looks a pair up in either direction through dictionaries.
    /// </summary>
    [Serializable]
    public class TQuickNameMaps
    {
        private readonly Dictionary<string, string> FMaps = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> FNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void Add(string name, string mapName)
        {
            FMaps[name] = mapName;
            FNames[mapName] = name;
        }

        /// <summary>The mapped name of a name, null when it has none.</summary>
        public string GetMapName(string name)
        {
            string result;
            return FMaps.TryGetValue(name, out result) ? result : null;
        }

        /// <summary>The name a mapped name belongs to, null when none.</summary>
        public string GetName(string mapName)
        {
            string result;
            return FNames.TryGetValue(mapName, out result) ? result : null;
        }
    }
}
