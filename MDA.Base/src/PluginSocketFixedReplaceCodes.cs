namespace Welroren.MDA.Base
{
    /// <summary>
    /// 插座上固定的插件顺序号: the sockets add a plugin at ClientDefault, the order of plugins added in code
    /// </summary>
    public enum PluginSocketFixedReplaceCodes
    {
        ClientDefault = PluginSocketInfo.DefaultOrder
    }
}
