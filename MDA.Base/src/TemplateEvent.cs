using System;
using System.IO;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 模板事件: writes the template's output for the context e to response.
    /// </summary>
    public delegate void TemplateEvent<C>(object sender, C e, TextWriter response);
}
