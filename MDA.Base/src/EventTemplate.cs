/*
 * Renders a template by passing the sender, the context and the output writer to a TemplateEvent
 * callback, which writes its output to that writer. The comma-separated dependency string becomes
 * RelFields; when it holds no names, as with the one-argument constructor, IsConst reports true.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace Welroren.MDA.Base
{
    /// <summary>
    /// 使用模板事件来对模板进行输出
    /// </summary>
    public class EventTemplate<C> : BaseTemplate<C>
    {
        List<string> m_DependFields;

        TemplateEvent<C> m_OnCalc;
        public TemplateEvent<C> OnCalc
        {
            get { return m_OnCalc; }
        }

        public EventTemplate(TemplateEvent<C> onCalc)
            : this(onCalc, "")
        {
        }

        public EventTemplate(TemplateEvent<C> onCalc, string dependFields)
        {
            m_OnCalc = onCalc;
            // Empty entries are removed, so "A,,B" gives the list A and B.
            m_DependFields = new List<string>(dependFields.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        protected override void DoTranslate(object sender, C e, TextWriter Response)
        {
            OnCalc(sender, e, Response);
        }

        public override List<string> RelFields
        {
            get { return m_DependFields; }
        }
        public override bool IsConst
        {
            get
            {
                return RelFields == null || RelFields.Count == 0;
            }
        }
    }
}
