/*
 * Derives an initials code from another field's text. Activate resolves the source field and
 * subscribes to its Changed event. Each change then rewrites this field for the changed row with
 * the result of GetPYShort.
 */
using System;
using System.Text;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 拼音简码: 源字段 (SourceFieldName) 改变时, 以其各汉字的拼音首字母 (字母、数字照录) 填入本字段
    /// </summary>
    public class GenPYShortPlugIn : BasePlugin_Field
    {
        /// <summary>GB2312 一级汉字 (按拼音排列) 中各声母首字的区位码, 末项为一级汉字之后</summary>
        static readonly int[] LetterStarts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC,
            0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        /// <summary>
        /// Holds one letter per range of LetterStarts, 23 letters for 24 bounds; I, U and V do not
        /// appear.
        /// </summary>
        const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        private MDField source;

        public string SourceFieldName { get; set; }

        public GenPYShortPlugIn(MDField owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            source = Owner.Table.GetField(SourceFieldName, true);
            // Removing before adding keeps the handler from being attached twice on repeated
            // activation.
            source.Changed -= Source_Changed;
            source.Changed += Source_Changed;
        }

        protected override void Deactivate()
        {
            if (source != null)
                source.Changed -= Source_Changed;
            base.Deactivate();
        }

        private void Source_Changed(object sender, TFieldChangeArgs e)
        {
            Owner[e.Row] = GetPYShort(TConvert.ToString(e.Row[source]));
        }

        private static string GetPYShort(string text)
        {
            StringBuilder sb = new StringBuilder();
            Encoding gb = Encoding.GetEncoding(936);
            foreach (char c in text ?? string.Empty)
            {
                // ASCII letters and digits are kept in upper case and other ASCII characters are
                // dropped, so "ab-1" gives "AB1".
                if (c < 128)
                {
                    if (char.IsLetterOrDigit(c))
                        sb.Append(char.ToUpperInvariant(c));
                    continue;
                }
                byte[] b = gb.GetBytes(c.ToString());
                // Characters that do not encode to exactly two bytes in code page 936 are skipped.
                if (b.Length != 2)
                    continue;
                // The two bytes form one number, high byte first. Because the table ascends, at
                // most one range from LetterStarts[i] up to LetterStarts[i + 1] contains it, and
                // that range's letter is appended. Codes outside every range add nothing.
                int code = b[0] << 8 | b[1];
                for (int i = 0; i < Letters.Length; i++)
                    if (code >= LetterStarts[i] && code < LetterStarts[i + 1])
                        sb.Append(Letters[i]);
            }
            return sb.ToString();
        }
    }
}
