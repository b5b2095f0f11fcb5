/*
 * Base for one condition item of a where clause: a relation operator (And by default), opening and
 * closing bracket counts, and a negation flag. Subclasses supply NewItem so Clone can build a copy
 * of the same concrete type and fill it through AssignFrom. Where text is produced through
 * DoGetWhere, which hands the item to the record source held in the build context.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// KnownType lets data-contract serialization accept TFieldWhereItem where this base type is
    /// declared.
    /// </summary>
    [Serializable]
    [KnownType(typeof(TFieldWhereItem))]
    public abstract class TBaseWhereItem
    {
        protected int FLeftBracket;
        protected int FRightBracket;
        protected bool FIsNeg;
        /// <summary>
        /// Factory used by Clone. It must return a fresh instance of the concrete type, since Clone
        /// copies into it through AssignFrom.
        /// </summary>
        protected abstract TBaseWhereItem NewItem();
        protected TWhereItemOperator FRelation = TWhereItemOperator.And;
        public TBaseWhereItem() { }
        public TBaseWhereItem(TWhereItemOperator relation)
        {
            FRelation = relation;
        }

        /// <summary>
        /// The DefaultValue attributes match the field initialisers: And, 0, 0 and false.
        /// </summary>
        [DefaultValue(TWhereItemOperator.And)]
        public  TWhereItemOperator Relation
        {
            get { return FRelation; }
            set { FRelation = value; }
        }

        [DefaultValue(0)]
        public  int LeftBracket
        {
            get { return FLeftBracket; }
            set { FLeftBracket = value; }
        }

        [DefaultValue(0)]
        public  int RightBracket
        {
            get { return FRightBracket; }
            set { FRightBracket = value; }
        }

        [DefaultValue(false)]
        public  bool IsNeg
        {
            get { return FIsNeg; }
            set { FIsNeg = value; }
        }

        public void Reverse()
        {
            FIsNeg = !FIsNeg;
        }

        /// <summary>
        /// Clone relies on this for all state, so an override must call the base to keep relation,
        /// brackets and negation.
        /// </summary>
        public virtual void AssignFrom(TBaseWhereItem item)
        {
            FRelation = item.Relation;
            FLeftBracket = item.LeftBracket;
            FRightBracket = item.RightBracket;
            FIsNeg = item.IsNeg;
        }

        public TBaseWhereItem Clone()
        {
            var temp = NewItem();
            temp.AssignFrom(this);
            return temp;
        }

        /// <summary>
        /// The base returns null; text generation is left to overrides.
        /// </summary>
        public virtual string GetWhere(IRecordSource recordSource)
        {
            return null;
        }

        /// <summary>
        /// Stores itself in the context first, so the record source knows which item to render.
        /// Returns false when the context has no record source or the source declines.
        /// </summary>
        public virtual bool DoGetWhere(WhereBuildContext_New e)
        {
            e.WhereItem = this;
            if (e.RecordSource != null && e.RecordSource.DoGetWhere(e))
                return true;
            return false;
        }

        public  string RelationStr
        {
            get
            {
                // Only Or has a label, "或者". And and every other operator give null.
                switch (FRelation)
                {
                    case TWhereItemOperator.Or:
                        return "或者";
                    default:
                        break;
                }
                return null;
            }
        }
    }
}
