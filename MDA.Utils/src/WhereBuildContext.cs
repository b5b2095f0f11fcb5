/*
 * Event data that pairs a database type with the where item to build, plus a settable Result
 * string; all three are plain read-write properties, set by the constructor or by callers.
 */
using System;

namespace Welroren.MDA.Utils
{
    public class WhereBuildContext : EventArgs
    {
        DatabaseType fType;

        TBaseWhereItem fItem;

        string fResult;

        public DatabaseType Type
        {
            get { return fType; }
            set { fType = value; }
        }

        public TBaseWhereItem Item
        {
            get { return fItem; }
            set { fItem = value; }
        }

        public string Result
        {
            get { return fResult; }
            set { fResult = value; }
        }

        public WhereBuildContext(DatabaseType Type, TBaseWhereItem Item)
        {
            this.Type = Type;
            this.Item = Item;
        }

    }
}
