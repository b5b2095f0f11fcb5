/*
 * Holds one plugin configured on a host, together with its parameter values, both read from record
 * rows by column name. PluginDefine copies its row in the constructor and starts with an empty
 * parameter list. LoadParams then reads the following rows of a reader as PluginParamDefine
 * objects for as long as their Plugin_ID equals this plugin's ID. Both classes look up their type
 * definitions on each access through static GetByID calls, passing true as the check flag.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 宿主上配置的一个插件（mdPlugin）及其参数
    /// </summary>
    public class PluginDefine
    {
        public PluginDefine(IRecContext reader)
        {
            ID = reader["Plugin_ID"].AsInt;
            PluginType_ID = reader["PluginType_ID"].AsInt;
            MDObj_ID = reader["MDObj_ID"].AsInt;
            Owner_ID = reader["Owner_ID"].AsInt;
            Owner_Name = reader["Owner_Name"].AsString;
            Parent_Name = reader["Parent_Name"].AsString;
            Plugin_Title = reader["Plugin_Title"].AsString;
            // Integer columns are cast to the enums without range checks, so an unknown number
            // gives an undefined enum value, not an exception.
            MDClass_Code = (MDClassCode)reader["MDClass_Code"].AsInt;
            Seq_No = reader["seq_no"].AsInt;
            Replace_Code = (PluginSocketReplaceCode)reader["Replace_Code"].AsInt;
            IsDebug = reader["IsDebug"].AsBool;
            IsDebugParam = reader["IsDebugParam"].AsBool;
            IsStaticBuild = reader["IsStaticBuild"].AsBool;
            Debugger_ID = reader["Debugger_ID"].AsInt;
            OwnerIsActive = reader["OwnerIsActive"].AsBool;
            // Starts empty; only LoadParams adds to it.
            Params = new List<PluginParamDefine>();
        }

        public int ID { get; private set; }
        public int PluginType_ID { get; private set; }
        /// <summary>插件宿主（插座）ID</summary>
        public int MDObj_ID { get; private set; }
        public int Owner_ID { get; private set; }
        public string Owner_Name { get; private set; }
        public string Parent_Name { get; private set; }
        public string Plugin_Title { get; private set; }
        public MDClassCode MDClass_Code { get; private set; }
        public int Seq_No { get; private set; }
        public PluginSocketReplaceCode Replace_Code { get; private set; }
        public bool IsDebug { get; private set; }
        public bool IsDebugParam { get; private set; }
        /// <summary>插件由其静态 Build(owner) 建立</summary>
        public bool IsStaticBuild { get; private set; }
        public int Debugger_ID { get; private set; }
        public bool OwnerIsActive { get; private set; }
        public List<PluginParamDefine> Params { get; private set; }

        /// <summary>插件类型</summary>
        public PluginTypeDefine Define
        {
            // Looked up again on every access and never stored.
            get { return PluginTypeDefine.GetByID(PluginType_ID, true); }
        }

        /// <summary>
        /// 读入本插件的参数行（参数按 Plugin_ID 连续排列），停在下一插件的第一行
        /// </summary>
        internal void LoadParams(TDataReader reader, ref bool isEof)
        {
            // The reader must stand on a row of this plugin or on a later one, with rows grouped
            // by Plugin_ID. On a row with another Plugin_ID the loop stops without reading, which
            // leaves that row for the next plugin. For example, with ID 5 and rows 5, 5, 7, two
            // parameters are added and the reader stops on the row for 7 with isEof still false.
            while (!isEof && reader["Plugin_ID"].AsInt == ID)
            {
                Params.Add(new PluginParamDefine(reader));
                // isEof is passed by reference, so the caller also sees when Read reports that no
                // rows are left.
                isEof = !reader.Read();
            }
        }

        public override string ToString()
        {
            // For example, owner Orders, title Audit and ID 12 give Orders.Audit(Plugin_ID=12).
            return string.Format("{0}.{1}(Plugin_ID={2})", Owner_Name, Plugin_Title, ID);
        }
    }

    /// <summary>
    /// 插件的一个参数值（mdPluginParam）
    /// </summary>
    public class PluginParamDefine
    {
        public PluginParamDefine(IRecContext reader)
        {
            PluginParam_id = reader["PluginParam_id"].AsInt;
            Plugin_ID = reader["Plugin_ID"].AsInt;
            PluginType_ID = reader["PluginType_ID"].AsInt;
            PluginTypeParam_ID = reader["PluginTypeParam_ID"].AsInt;
            ParamValue = reader["ParamValue"].AsString;
            ArrayIndex = reader["ArrayIndex"].AsInt;
            IsConstValue = reader["IsConstValue"].AsBool;
            TreeLevel = reader["TreeLevel"].AsInt;
            Parent_ID = reader["Parent_ID"].AsInt;
            ParamExpr_ID = reader["ParamExpr_ID"].AsInt;
        }

        public int PluginParam_id { get; private set; }
        public int Plugin_ID { get; private set; }
        public int PluginType_ID { get; private set; }
        public int PluginTypeParam_ID { get; private set; }
        public string ParamValue { get; private set; }
        public int ArrayIndex { get; private set; }
        public bool IsConstValue { get; private set; }
        public int TreeLevel { get; private set; }
        /// <summary>数组参数的父项，0 为数组本身（占位）</summary>
        public int Parent_ID { get; private set; }
        /// <summary>参数所用的表达式类ID</summary>
        public int ParamExpr_ID { get; private set; }

        /// <summary>参数的定义</summary>
        public PluginTypeParamDefine Define
        {
            // Looked up by the pair of plugin type ID and parameter ID on each access.
            get { return PluginTypeParamDefine.GetByID(PluginType_ID, PluginTypeParam_ID, true); }
        }
    }
}
