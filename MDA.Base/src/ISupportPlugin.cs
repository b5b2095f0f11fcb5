/*
 * Declares plugin hosting for a type T. The host holds a PluginSocket of plugins, builds them from
 * element descriptions, activates and deactivates them, and adds instances by sequence number with
 * a replace code. The flags enum PluginSocketReplaceCode has four distinct bits, and all of its
 * other names are aliases of those bits.
 */
using System;

namespace Welroren.MDA.Base
{
    ///对于PluginPoint包含接口的功能入口，接口方法并不是如此方法：

    /// <summary>接口：插件功能，技术要点三步曲：1，建立实例 2，加载到Plugins(调用Add Plugins函数) 3，调用Active()方法
    /// 
    /// </summary>
    public interface ISupportPlugin<T> : IExtendAsType
    {
        PluginSocket<T> Plugins
        {
            get;
        }

        /// <summary>根据Element元素描述列表来自动装载
        /// 
        /// </summary>
        void BuildPlugins();

        //激活全部装载到本身插件接口集合的
        void ActivatePlugins();

        //取消激活实例插件
        void DeactivatePlugins();

        /// <summary>
        /// Marked Obsolete, so calls to it compile with a warning; the overload below also takes a
        /// PluginSocketReplaceCode.
        /// </summary>
        [Obsolete]
        void AddPlugin(Int32 Seq_no, IPlugin<T> instance);

        void AddPlugin(Int32 Seq_no, IPlugin<T> instance,PluginSocketReplaceCode AppendCode);//新增接口时常用AddPlugin方法
    }

    /// <summary>设置替换标识代码
    /// </summary>
    [Flags]
    public enum PluginSocketReplaceCode
    {
        /// <summary>
        /// Aliases share values, so Replace and Stop both equal 4 and cannot be told apart once
        /// stored; combining Append and ToReplaceSameType gives 9.
        /// </summary>
        None = 0
        , Append = 1
        , BeOverride = 2
        , ToReplaceSameNo = 4
        , ToReplaceSameType = 8
        // 各版本生成代码所用的名称
        , NoTranscend = Append, Add = Append, Insert = Append, OnlyAppend = Append, LastestInsert = Append
        , New = Append, NoReplace = Append, Default = Append, Auto = Append, Before = Append
        , Replaceable = BeOverride, Base = BeOverride, Inherited = BeOverride, Old = BeOverride
        , DevelopKeep = BeOverride, System = BeOverride, BeforeReplaced = BeOverride
        , Replace = ToReplaceSameNo, NormalReplace = ToReplaceSameNo, ReplaceCode = ToReplaceSameNo
        , New_Host_Replace = ToReplaceSameNo, Replace_InsteadIntherit = ToReplaceSameNo, Stop = ToReplaceSameNo
        , ReplaceType = ToReplaceSameType, Implement = ToReplaceSameType, PlugAndSlot = ToReplaceSameType, Merge = ToReplaceSameType, ReplaceOnly = ToReplaceSameType
    }
}
