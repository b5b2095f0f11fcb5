/*
 * Declares a named collection of model definitions with an integer ID, tied to a ProviderDefine,
 * that supports full or single-ID refresh and clearing.
 */
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    //所有模型定义信息类的基本接口
    /// <summary>
    /// 所有模型定义信息类的基本接口
    /// </summary>
    public interface IModelObjectCollection : ISupportName, ISupportID<int>
    {
        void Refresh();

        void Refresh(int ID);

        ProviderDefine Define
        {
            get;
        }

        /// <summary>
        /// 清除定义对象中的所有已经定义的数据
        /// </summary>
        void Clear();
    }    
}
