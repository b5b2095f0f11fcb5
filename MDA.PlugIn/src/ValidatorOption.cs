using System;
using Welroren.MDA.Base;
using System.Windows.Forms;

namespace Welroren.MDA.PlugIn
{
    [Flags]
    public enum ValidatorOption
    {
        /// <summary>
        /// 是否当执行检查时做
        /// <see cref="Validator.DoCheck()"/>
        /// </summary>
        PostCheck = 0x0001,
        /// <summary>
        /// 是否值改变时做
        /// <see cref="Validator.Validate()"/>
        /// </summary>
        ManualChangeCheck = 0x0002,
        /// <summary>
        /// 是否 在Server端做, 主要是表级Validator时(<see cref="ValidatorAttribute"/>的OnServer属性)
        /// <see cref="Validator.ServerCheckType"/>
        /// </summary>
        ServerCheck = 0x0004,
        /// <summary>
        /// 界面上的检查
        /// <see cref="Validator.Validate()"/>
        /// </summary>
        FieldCheck = 0x0008,
        /// <summary>
        /// 当执行检查时先验证.
        /// 分别检查绑的表格/字段是否已经输入完成(不指定或是Blank全检查)
        /// </summary>
        CheckAsFieldIsReady = 0x0010,
        /// <summary>
        /// 是否执行检查遇错误时阻止窗体关闭
        /// </summary>
        IgnoreAsNotBlockOnError = 0x0020,
        /// <summary>
        /// 是否延迟验证(BindingSource Position改变之后, 验证)
        /// </summary>
        ValidateLater = 0x0040
    }
}
