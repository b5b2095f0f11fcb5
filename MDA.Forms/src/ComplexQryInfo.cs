/*
 * Holds one pair of query conditions: FixQry holds the fixed condition and Qry holds the query
 * condition. The constructor sets both, and both stay writable through their properties.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class ComplexQryInfo
    {
        private TWhereInfo fixQry;
        /// <summary>
        /// 固定条件描述
        /// </summary>
        public TWhereInfo FixQry
        {
            get { return fixQry; }
            set { fixQry = value; }
        }

        private TWhereInfo qry;

        /// <summary>
        /// 查询条件字符串描述
        /// </summary>
        public TWhereInfo Qry
        {
            get { return qry; }
            set { qry = value; }
        }

        public ComplexQryInfo(TWhereInfo fixQry, TWhereInfo qry)
        {
            this.fixQry = fixQry;
            this.qry = qry;
        }
    }
}
