/*
 * Works as a record context that holds no data. Each field lookup gives a new EmptyRecField tied
 * to the one shared instance, and every field reads as null. Writes and parent lookups throw
 * MDAException. Callers can pass it where a context is required but no row exists.
 */
namespace Welroren.MDA.Base
{
    public class EmptyRecContext : BaseRecContext
    {
        /// <summary>
        /// The shared instance. The private constructor means no other instance can be made.
        /// </summary>
        public static EmptyRecContext Value = new EmptyRecContext();

        private EmptyRecContext()
        {
        }

        protected override RecField GetField(FieldDefine define)
        {
            return new EmptyRecField(this);
        }
        
        protected override RecContextList GetTables(string tableName)
        {
            return null;
        }
        
        protected override TableDefine GetDefine()
        {
            return null;
        }
        
        protected override bool CheckField(string name)
        {
            // Any field name is accepted, so lookups by name never fail here.
            return true;
        }
        
        public override string TableName
        {
            get { return "NullTable"; }
        }

        protected override IRecContext GetParent()
        {
            throw new MDAException("Do not have parent for here");
        }

        public override object GetFieldValue(RecField Field)
        {
            return null;
        }

        public override void SetFieldValue(RecField Field, object value)
        {
            throw new MDAException("Does not support change");
        }

        public override object Owner
        {
            get { return null; }
        }

    }
}
