/*
 * Keeps an in-memory cache of plugin type definitions, each with its name, title, hint text,
 * implementation and editor class IDs, an interface ID and a list of entry parameter definitions.
 * The shared Provider collection is built with DoLoadAll as its loader, and every static lookup
 * goes through it. DoLoadAll reads only rows newer than the cached maximum timestamp. It reads
 * plugin type rows first and parameter rows second, so each parameter can find its parent already
 * in the list. Load fills one object from a record and resets its parameter list to empty.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 插件类型对象定义
    /// </summary>
    [Serializable]
    public class PluginTypeDefine : BaseModalObject<int>
    {
        /// <summary>
        /// Backs Name, No and PluginTypeName alike, so setting any one of the three changes all of
        /// them.
        /// </summary>
        private string m_Name;
        private string m_Title;
        /// <summary>
        /// DoLoadAll takes the largest of these values across the cache to decide which rows to
        /// fetch next.
        /// </summary>
        private long m_Timestamp;

        /// <summary>
        /// 访问插件类型定义的提供对象
        /// </summary>
        public static ModelObjectCollection<PluginTypeDefine> Provider = new ModelObjectCollection<PluginTypeDefine>(DoLoadAll, null);

        /// <summary>
        /// 构造函数
        /// </summary>
        public PluginTypeDefine()
        {
        }

        /// <summary>
        /// 重写对象加载方法, 使之从数据库中加载对象
        /// </summary>
        /// <param name="reader">数据库中的当前记录行</param>
        public override void Load(IRecContext reader)
        {
            // Column names here must match the first result set of the refresh SQL, because
            // DoLoadAll calls Load on those rows.
            m_ID = reader["PluginType_ID"].AsInt;
            this.Name = reader["PluginType_Name"].AsString;
            this.Title = reader["PluginType_Title"].AsString;
            this.MDClass_Code = reader["MDClass_Code"].AsInt16;
            this.HintText = reader["HintText"].AsString;
            this.ClientClass_ID = reader["ClientClass_ID"].AsInt;
            this.ServerClass_ID = reader["ServerClass_ID"].AsInt;
            this.EditorEntity_ID = reader["EditorEntity_ID"].AsInt;
            this.Interface_ID = reader["Interface_ID"].AsInt;
            this.Timestamp = reader["Timestamp"].AsTimestamp;

            // Created only after the fields are read, with this object as owner; the list always
            // starts empty and is filled only by the parameter rows in DoLoadAll.
            this.Params = new PluginTypeParamDefineList(this);
        }

        /// <summary>
        /// 客户端实现类（程序集）的类定义ID
        /// </summary>
        public int ClientClass_ID
        {
            get;
            private set;
        }
        /// <summary>
        /// 服务器节点实现类（程序集）的类定义ID。如果等于0，则表示不在服务器节点执行
        /// </summary>
        public int ServerClass_ID
        {
            get;
            private set;
        }
        /// <summary>
        /// 插件配置编辑组件的类定义ID
        /// </summary>
        public int EditorEntity_ID
        {
            get;
            private set;
        }
        /// <summary>
        /// 相关接口的定义ID
        /// </summary>
        public int Interface_ID
        {
            get;
            private set;
        }
        /// <summary>
        /// 帮助文档
        /// </summary>
        public string HelpDoc
        {
            get;
            private set;
        }
        /// <summary>
        /// 拥有的入口参数定义列表
        /// </summary>
        public PluginTypeParamDefineList Params
        {
            get;
            private set;
        }
        /// <summary>
        /// 建模类型基元，参见MDClass
        /// </summary>
        public Int16 MDClass_Code
        {
            get;
            private set;
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string PluginTypeName
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }
        /// <summary>
        /// 客户端实现类（程序集）的类定义
        /// </summary>
        public ClassDefine ClientClass
        {
            get
            {
                // A zero ID means no client class; any other ID is resolved with the true flag
                // passed to GetByID.
                if (this.ClientClass_ID == 0)
                    return null;
                else
                    return ClassDefine.GetByID(this.ClientClass_ID, true);
            }
        }
        /// <summary>
        /// 服务器节点实现类（程序集）的类定义
        /// </summary>
        public ClassDefine ServerClass
        {
            get
            {
                // A zero ID yields null here, which matches the rule that the plugin does not run
                // on the server node.
                if (this.ServerClass_ID == 0)
                    return null;
                else
                    return ClassDefine.GetByID(this.ServerClass_ID, true);
            }
        }
        /// <summary>
        /// 插件配置编辑组件
        /// </summary>
        public EntityDefine EditorEntity
        {
            get
            {
                // Like the class properties, a zero ID gives null instead of a lookup.
                if (this.EditorEntity_ID == 0)
                    return null;
                else
                    return EntityDefine.GetByID(this.EditorEntity_ID, true);
            }
        }
        #region ModelObject members
        /// <summary>
        /// 编号
        /// </summary>
        public override string No
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }
        /// <summary>
        /// Returns the same field as No, so a plugin type's number and name are always equal.
        /// </summary>
        public override string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }
        /// <summary>
        /// 时间邮戳
        /// </summary>
        public override long Timestamp
        {
            get
            {
                return m_Timestamp;
            }
            set
            {
                m_Timestamp = value;
            }
        }
        #endregion

        #region Public Properties
        ///<summary>
        ///标题
        ///</summary>
        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
            }
        }
        /// <summary>
        /// 插件运行提示信息
        /// </summary>
        public string HintText
        {
            get;
            set;
        }
        #endregion
        ///<summary>
        ///指示插件是否已定义实现类
        ///</summary>
        internal bool IsHandling(bool isClient)
        {
            // For example, ServerClass_ID 0 with isClient false returns false, while
            // ClientClass_ID 7 with isClient true returns true.
            if (isClient)
                return this.ClientClass_ID != 0;
            return this.ServerClass_ID != 0;
        }
        /// <summary>
        /// 通过ID获取对象的入口参数定义
        /// </summary>
        /// <param name="paramID"></param>
        /// <param name="checkExits"></param>
        /// <returns></returns>
        public PluginTypeParamDefine GetParamByID(Int32 paramID, bool checkExits)
        {
            // This is a linear scan over Params, and the first parameter with a matching ID wins.
            foreach (PluginTypeParamDefine p in this.Params)
            {
                if (p.ID == paramID)
                    return p;
            }

            // Only when the loop finds nothing: checkExits selects between throwing MDAException
            // with the ID and returning null.
            if (checkExits)
                throw new MDAException("不存在的 ID = {0} 的 插件参数对象.", paramID);
            return null;
        }

        private static void DoLoadAll(ModelObjectCollection<PluginTypeDefine> e)
        {
            // With an empty cache maxTS stays 0. With cached timestamps 100 and 250 it becomes
            // 250, and only rows the refresh SQL selects for that value are read.
            long maxTS = 0;
            foreach (PluginTypeDefine obj in e.List.Values)
            {
                if (maxTS < obj.Timestamp)
                    maxTS = obj.Timestamp;
            }

            // The reader is disposed by the using block even if Load or a lookup throws partway
            // through.
            using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(DBCacheService.GetConnnection(1, e.Define.RelatedTables),
                e.Define.GetRefreshSQL(), maxTS)))
            {
                PluginTypeDefine obj;
                PluginTypeDefine oldObj;
                while (reader.Read())
                {
                    obj = new PluginTypeDefine();
                    obj.Load(reader);
                    // A changed row replaces the cached object with a new one instead of updating
                    // it, and Clear is called on the old object first.
                    if (e.List.TryGetValue(obj.ID, out oldObj))
                        oldObj.Clear();

                    e.List[obj.ID] = obj;
                }

                PluginTypeDefine parent = null;
                // The refresh SQL must return a second result set with parameter rows after the
                // plugin type rows.
                reader.NextResult();
                while (reader.Read())
                {
                    PluginTypeParamDefine iface = new PluginTypeParamDefine();
                    iface.Load(reader);
                    // The false flag asks for no exception on a missing ID, and a parameter whose
                    // plugin type is not in the list is dropped.
                    parent = e.List[iface.PluginType_ID, false];
                    if (parent != null)
                        parent.Params.Add(iface);
                }
            }
        }

        private void Clear()
        {
        }

        #region Static API

        /// <summary>
        /// 按ID获取插件类型
        /// </summary>
        /// <param name="PluginType_ID"></param>
        /// <returns></returns>
        public static PluginTypeDefine GetByID(int PluginType_ID)
        {
            // Passes true, so a missing ID follows the throwing path, as with checkExits set to
            // true.
            return Provider[PluginType_ID, true];
        }

        /// <summary>
        /// 按ID获取插件类型
        /// </summary>
        /// <param name="PluginType_ID"></param>
        /// <param name="checkExits">对象不存在时，是否抛出异常</param>
        /// <returns></returns>
        public static PluginTypeDefine GetByID(int PluginType_ID, bool checkExits)
        {
            return Provider[PluginType_ID, checkExits];
        }

        /// <summary>
        /// 按名称获取插件类型
        /// </summary>
        /// <param name="PluginTypeName"></param>
        /// <param name="checkExits">对象不存在时，是否抛出异常</param>
        /// <returns></returns>
        public static PluginTypeDefine GetByName(string PluginTypeName, bool checkExits)
        {
            // Uses the same Provider as the ID lookups, with checkExits deciding whether a missing
            // name throws.
            return Provider[PluginTypeName, checkExits];
        }
        #endregion
    }
}
