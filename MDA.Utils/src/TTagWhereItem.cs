/*
 * Implements a where item that stores only a tag name. NewItem and AssignFrom extend the base copy
 * so copies are TTagWhereItem instances with the same name.
 */
using System;

namespace Welroren.MDA.Utils {
    /// <summary>
    /// 标签查询项
    /// </summary>
    [Serializable]
    public class TTagWhereItem: TBaseWhereItem {
        private string FTagName;

        public TTagWhereItem() {
        }

        public TTagWhereItem(TWhereItemOperator relation, string tagName)
            : base(relation) {
            FTagName = tagName;
        }

        /// <summary>
        /// 标签名
        /// </summary>
        public string TagName {
            get { return FTagName; }
            set { FTagName = value; }
        }

        protected override TBaseWhereItem NewItem() {
            return new TTagWhereItem();
        }
        
        public override void AssignFrom(TBaseWhereItem item) {
            base.AssignFrom(item);
            // A source of another kind leaves the tag name unchanged.
            if (item is TTagWhereItem)
                FTagName = (item as TTagWhereItem).TagName;
        }
    }

}
