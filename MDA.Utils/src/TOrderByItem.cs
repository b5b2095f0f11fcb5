/*
 * Describes one ordering term: a field name, a descending flag and an attached value, exposed
 * through the name interfaces so name-based code can read or rename the field.
 */
using System;

namespace Welroren.MDA.Utils
{
    [Serializable]
    public class TOrderByItem : ISupportNameEx, ISupportName
    {
        private string FFieldName;
        private bool FIsDesc;

        public string FieldName
        {
            get
            {
                return FFieldName;
            }
            set
            {
                FFieldName = value;
            }
        }

        public bool IsDesc
        {
            get
            {
                return FIsDesc;
            }
            set
            {
                FIsDesc = value;
            }
        }

        string ISupportName.ObjectName
        {
            get
            {
                return FFieldName;
            }
        }

        /// <summary>
        /// Both interfaces map onto FFieldName, so a rename through ISupportNameEx changes
        /// FieldName and ObjectName together.
        /// </summary>
        void ISupportNameEx.ChangObjectName(string value)
        {
            FFieldName = value;
        }

        private object FFieldValue;

        public object FieldValue
        {
            get
            {
                return FFieldValue;
            }
            set
            {
                FFieldValue = value;
            }
        }

        /// <summary>
        /// Leaves FieldName and FieldValue null and IsDesc false, which means ascending.
        /// </summary>
        public TOrderByItem()
        {

        }
    }
}
