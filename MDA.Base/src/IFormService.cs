using System;
using System.Windows.Forms;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    //定义一个OEM开发服务接口: IFF and FormCreator
    /// <summary>模态窗口创建器
    /// 
    /// </summary>
    public interface IFormService
    {
        ///显示
        void Show(FormDefine define, Object where, TFormStyle style);

        /// <param name="where">
        /// Where:WhereInfo,main key,sparseList<FieldValue>,sparseList<String>,DataRow
        /// </param>
        void Show(IBaseMDForm form, Object where, TFormStyle style);

        IBaseMDForm Create(FormDefine define);

        IBaseMDForm Create(FormDefine define, MDEntityClient entity);

        /// <summary>
        /// 为窗口装载数据
        /// </summary>
        /// <param name="form">IBaseMDForm</param>
        /// <param name="where">LoadBy: WhereInfo, MainKey, RecContext,DataRow</param>
        bool LoadData(IBaseMDForm form, Object where);


    }
}
