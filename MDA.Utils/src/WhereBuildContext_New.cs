/*
 * Collects WHERE clause text in a StringBuilder together with numbered parameters. AddSQL appends
 * text and stores each value under the next @n name. GetPosition and Insert let a builder remember
 * an offset and later insert text at it, ahead of text appended since.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Welroren.MDA.Utils
{
    public class WhereBuildContext_New : EventArgs
    {
        StringBuilder Builder = new StringBuilder();
        private IRecordSource fRecordSource;
        private TBaseWhereItem fWhereItem;
        int fParamNo;
        string fSQLWhere;
        Dictionary<string, object> fParameters;

        bool fIsDone;

        public IRecordSource RecordSource
        {
            get { return fRecordSource; }
            private set { fRecordSource = value; }
        }

        public TBaseWhereItem WhereItem
        {
            get { return fWhereItem; }
            set { fWhereItem = value; }
        }

        public int ParamNo
        {
            get { return fParamNo; }
            private set { fParamNo = value; }
        }

        public string SQLWhere
        {
            get { return fSQLWhere; }
            private set { fSQLWhere = value; }
        }

        public Dictionary<string, object> ParamList
        {
            get { return fParameters; }
            set { fParameters = value; }
        }

        public bool IsDone
        {
            get { return fIsDone; }
            set { fIsDone = value; }
        }

        public void AddSQL(string sql, params object[] args)
        {
            Builder.Append(sql);
            foreach (object p in args)
                ParamList.Add("@" + ParamNo++, p);
        }

        public string GetWhere()
        {
            return Builder.ToString();
        }

        internal int GetPosition()
        {
            return Builder.Length;
        }

        internal void Insert(int StartPosition, string sql)
        {
            Builder.Insert(StartPosition, sql);
        }

    }
}
