/*
 * Holds an input mask for a field: a pattern, a maximum length and whether the mask applies.
 * MDField.GetMask passes one to GettingMask handlers, which fill it in.
 */
using System.ComponentModel;

namespace Welroren.MDA.Base
{
    public class LsMask
    {
        private string FMask = string.Empty;
        private int FMaxLength = 0;
        private bool FIsApply = false;

        public LsMask (string Mask)
        {
            FMask = Mask;
        }
        /// <summary>
        /// 使用正则表达式规范,占位符使用_
        /// </summary>
        [Description("使用正则表达式规范,占位符使用_")]
        public string Mask
        {
            get { return FMask; }
            set { FMask = value; }
        }
        /// <summary>
        /// 0则为不限制长度
        /// </summary>
        [Description("0则为不限制长度")]
        public int MaxLength
        {
            get { return FMaxLength; }
            set {
                // A negative length is ignored and the old value stays. For example, setting -5
                // leaves 0, which means no limit.
                if (value < 0)
                    return; 
                FMaxLength = value; }
        }

        /// <summary>
        /// Defaults to false, so a mask has no effect until something turns it on.
        /// </summary>
        public bool IsApply
        {
            get { return FIsApply; }
            set { FIsApply = value; }
        }

       
    }
}
