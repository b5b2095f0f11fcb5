/*
 * Three small adapters let the shared edit checking in DataEditCheckerBase be plugged into a
 * field, a table or an entity client. Each keeps its host in the base's Hoster. Its Owner setter
 * copies the host's entity and table name into the base's Entity and CheckTableName, which tell
 * the checker what to check. The explicit IPlugin Active members just pass through to the base's
 * Active flag.
 */
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA;
using DevExpress.XtraEditors;
using Welroren.MDA.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 数据编辑检查器
    /// </summary>
    public class DataEditChecker_ForField : DataEditCheckerBase, IPlugin<MDField>
    {
        /// <summary>
        /// This constructor does not call the Owner setter, so Entity and CheckTableName are filled
        /// here only once Owner is assigned.
        /// </summary>
        public DataEditChecker_ForField(MDField owner)
            : base(owner)
            {
            
            }
        public new MDField Owner
        {
            // The as cast yields null when Hoster holds something that is not an MDField.
            get { return base.Hoster as MDField; }
            set
            {
                base.Hoster = value;
                // Both value and value.Table are dereferenced, so a null field or a field without
                // a table throws here.
                this.Entity = value.Table.Entity;
                this.CheckTableName = value.Table.TableName;
            }
        }
        bool IPlugin<MDField>.Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                base.Active = value;
            }
        }
    }

    /// <summary>
    /// 数据编辑检查器
    /// </summary>
    public class DataEditChecker_ForTable : DataEditCheckerBase, IPlugin<MDTable>
    {
        public DataEditChecker_ForTable(MDTable owner)
            : base(owner)
        {
            // Going through the setter fills Table, Entity and CheckTableName at construction
            // time.
            this.Owner = owner;
        }
        public new MDTable Owner
        {
            get { return base.Hoster as MDTable; }
            set
            {
                base.Hoster = value;
                this.Table = value;
                // This reads back through the Owner getter, so it relies on Hoster having been set
                // above; reordering would read the previous or null host.
                this.Entity = this.Owner.Entity;
                this.CheckTableName = this.Owner.TableName;
            }
        }
        bool IPlugin<MDTable>.Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                base.Active = value;
            }
        }
    }

    /// <summary>
    /// 数据编辑检查器
    /// </summary>
    public class DataEditChecker_ForEntity : DataEditCheckerBase, IPlugin<MDEntityClient>
    {
        /// <summary>
        /// The entity host gives no table name, so callers set the table to check through this
        /// property.
        /// </summary>
        public string CheckTable
        {
            get { return this.CheckTableName; }
            set { this.CheckTableName = value; }
        }
        public DataEditChecker_ForEntity(MDEntityClient owner)
            :base(owner)
            {
                // Sets Entity directly instead of through the Owner setter.
                this.Entity = owner;                  
            }
        public new MDEntityClient Owner
        {
            get { return base.Hoster as MDEntityClient; }
            set 
            { 
                base.Hoster = value;
                this.Entity = value;
            }
        }
        bool IPlugin<MDEntityClient>.Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                base.Active = value;
            }
        }
    }
}
