/*
 * Holds one saved query condition, made up of a name, a rank, its owning user and the TWhereInfo
 * value. The class is serializable, so it can be stored or passed between processes.
 */
using System;

using Welroren.MDA.Utils;

/*
 * 设定的查询条件
 */
namespace Welroren.MDA.Base{
    [Serializable]
    public class WhereSetItem{
        private Int32 FID;
        private String FName;
        private UserRank FRank = UserRank.User;
        private Int32 FUserID;
        private String FUserName;
        private TWhereInfo FValue;
        /// <summary>
        /// Owner fields come from AppEnv.Current, so a current environment must exist before an
        /// item is created.
        /// </summary>
        public WhereSetItem() {
            FUserID = AppEnv.Current.UserID;
            FUserName = AppEnv.Current.UserName;
        }
        public Int32 ID{
            get { return FID; }
            set { FID = value; }
        }
        public String Name{
            get { return FName; }
            set { FName = value; }
        }
        public UserRank Rank{
            get { return FRank; }
            set { FRank = value; }
        }
        public Int32 UserID{
            get { return FUserID; }
            set { FUserID = value; }
        }
        public String UserName{
            get { return FUserName; }
            set { FUserName = value; }
        }
        public TWhereInfo Value{
            get { return FValue; }
            set { FValue = value; }
        }
        /// <summary>
        /// Copies name, rank and owner but not ID or Value, so the target keeps its own identity
        /// and condition.
        /// </summary>
        public void MergeFrom(WhereSetItem item) {
            FName = item.Name;
            FRank = item.Rank;
            FUserID = item.UserID;
            FUserName = item.UserName;
        }
    }
}
