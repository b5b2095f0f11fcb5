/*
 * Acts as a field with no definition, an empty name and no modifications. GetRecord returns the
 * empty context that created it.
 */
namespace Welroren.MDA.Base
{
    public class EmptyRecField : RecField
    {
        protected EmptyRecContext _Rec;

        /// <summary>
        /// The constructor is internal, so these fields come from EmptyRecContext.GetField.
        /// </summary>
        internal EmptyRecField(EmptyRecContext Rec)
        {
            this._Rec = Rec;
        }

        public override IRecContext GetRecord()
        {
            return this._Rec;
        }

        protected override FieldDefine GetDefine()
        {
            return null;
        }

        public override string FieldName
        {
            get { return string.Empty; }
        }

        public override bool IsModified
        {
            get { return false; }
        }
    }
}
