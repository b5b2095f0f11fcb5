
namespace Welroren.MDA.Base
{
    // 接口：动态属性，实际值只保存在 Props 中，别无它用，与实际类型保持互相独立(但如果标识名一样则会冲掉原有的参数附加值)
    /// <summary>
    /// 接口：动态属性持有器
    /// 实际值只保存在 Props 中，别无它用，与实际类型保持互相独立(但如果标识名一样则会冲掉原有的参数附加值)
    /// </summary>
    public interface ISupportDynamicProperties
    {
        ParamContext Props
        {
            get;
        }
    }
}
