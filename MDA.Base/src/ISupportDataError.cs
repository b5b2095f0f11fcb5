using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    //父亲是ISupportError的子类也是ISupportError
    /// <summary>支持数据错误类
    /// 
    /// </summary>
    public interface ISupportDataError
    {
        //为了ISupportDataError的子类也是ISupportError
        TDataError Errors { get;}
    }
}
