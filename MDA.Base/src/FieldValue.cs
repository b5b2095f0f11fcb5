/*
 * Exposes one stored preference row as a record field. The field's definition is resolved from the
 * row's Table_ID and Field_ID, and its value is parsed from the ValueStr text. Writes go back
 * through the owning FieldValueHelper, which stores the text and persists it.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class FieldValue : RecField
    {
        private DataRow _Row;
        private FieldValueHelper _Parent;

        internal FieldValue(FieldValueHelper helper, DataRow row)
        {
            _Parent = helper;
            _Row = row;
        }

        protected override FieldDefine GetDefine()
        {
            // The definition is looked up through TableDefine.GetByID on every call, and FieldName
            // calls this directly each time.
            int tID = TConvert.ToInt(_Row["Table_ID"]);
            int fID = TConvert.ToInt(_Row["Field_ID"]);
            TableDefine t = TableDefine.GetByID(tID,true);
            return t.FieldByID(fID);
        }

        public int Atom_ID
        {
            get { return Define.Atom_ID; }
        }

        public FieldType FieldType
        {
            get { return Define.FieldType; }
        }

        public override String FieldName
        {
            get { return GetDefine().Field_Name; }
        }

        public override IRecContext GetRecord()
        {
            return null;
        }

        protected override object GetValue()
        {
            // For types other than Select and Multiselect, an empty ValueStr means no value. For
            // those two only a DB null does, so an empty string still reaches StrToValue.
            if ((Define.FieldType != FieldType.Select
                && Define.FieldType != FieldType.Multiselect)
                &&
                String.IsNullOrEmpty(TConvert.ToString(_Row["ValueStr"]))
             )
                return null;
            if (_Row.IsNull("ValueStr"))
                return null;
            // The text is parsed according to the DB type of the field's type.
            return TConvert.StrToValue((String)_Row["ValueStr"], Define.FieldType.DBType(), false);
        }

        public String GetStringValue()
        {
            if ((Define.FieldType != FieldType.Select
                && Define.FieldType != FieldType.Multiselect)
                &&
                String.IsNullOrEmpty(TConvert.ToString(_Row["ValueStr"]))
             )
                return null;
            if (_Row.IsNull("ValueStr"))
                return null;
            return (String)_Row["ValueStr"];
        }

        protected override void SetValue(object value)
        {
            // Writing delegates entirely to the helper, which converts the value to text, runs
            // option-change handlers, deletes the row when the text is empty and flushes.
            _Parent.SaveRec(_Row, value);
        }

        public override DateTime AsDate
        {
            get
            {
                return TConvert.ToDateTime(GetValue());
            }
            set
            {
                // Dates are stored as yyyy-MM-dd text, so any time part is dropped.
                SetValue(value.ToString("yyyy-MM-dd"));
            }
        }

        public override bool AsBool
        {
            get
            {
                return TConvert.ToBoolean(GetValue());
            }
            set
            {
                // Booleans are stored as 1 or 0 text, matching SaveRec's encoding.
                SetValue(this.Value = value ? "1" : "0");
            }
        }

        public override bool IsModified
        {
            get
            {
                // Always reports unmodified, whatever has been written.
                return false ;
            }
        }
    }
}
