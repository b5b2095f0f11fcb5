/*
 * Exposes a named value of a DynamicProps record as a RecField. The field reports that record and
 * the stored name, and has no field definition, since GetDefine here returns null.
 */
using System.ServiceModel;

namespace Welroren.MDA.Base
{
    #region DynamicProperty
    class DynamicProperty : RecField
    {
        protected DynamicProps _Rec;
        protected string _FieldName;
        public DynamicProperty(DynamicProps Rec, string fieldName)
        {
            _Rec = Rec;
            _FieldName = fieldName;
        }

        public override IRecContext GetRecord()
        {
            return _Rec;
        }

        protected override FieldDefine GetDefine()
        {
            return null;
        }

        public override string FieldName
        {
            get
            {
                return _FieldName;
            }
        }
    }
    #endregion
}
