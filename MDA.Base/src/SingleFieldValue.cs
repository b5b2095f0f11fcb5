/*
 * Holds a table name, a field name and a value, all set by the constructor and exposed through
 * get-only properties.
 */
namespace Welroren.MDA.Base
{
    public class SingleFieldValue
    {
        private string tableName;
        private string fieldName;
        private object value;

        /// <summary>
        /// No member shown changes the three fields after construction.
        /// </summary>
        public SingleFieldValue(string tableName, string fieldName, object value)
        {
        	this.tableName = tableName;
        	this.fieldName = fieldName;
        	this.value = value;
        }
        
        public string TableName
        {
        	get { return this.tableName; }
        }
        
        public string FieldName
        {
        	get { return this.fieldName; }
        }
        
        public object Value
        {
        	get { return this.value; }
        }
    }
}
