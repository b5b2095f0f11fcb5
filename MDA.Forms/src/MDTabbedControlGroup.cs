/*
 * A DevExpress tabbed layout group that keeps a reference to the edit wrapper it was built for, so
 * code holding the group can reach its wrapper.
 */
namespace Welroren.MDA.Forms
{
    using DevExpress.XtraLayout;
    using System.ComponentModel;
    using Welroren.MDA.Base;

    /// <summary>
    /// 分页容器类[管理层,表现层,公开类,服务器,参与反射,DevExpress自动化布局,关联设计器编辑器,不参与序列化] 
    /// </summary>
    public class MDTabbedControlGroup : TabbedControlGroup, Base.IUnit
    {
        /// <summary>
        /// Backing field for EditWrapper; the property is hidden from the property grid and from
        /// designer serialization.
        /// </summary>
        private Base.IEditWrapper Fm_EditWrapper;

        #region 构造&析构
        /// <summary>
        /// 分页容器构造
        /// </summary>
        /// <param name="editWrapper"></param>
        public MDTabbedControlGroup(Base.IEditWrapper editWrapper)
        {
            this.EditWrapper = editWrapper;
        }
        #endregion


        /// <summary>
        /// 编辑包装器
        /// </summary>
        [
        
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Base.IEditWrapper EditWrapper
        {
            get { return this.Fm_EditWrapper; }
            set { this.Fm_EditWrapper = value; }
        }


    }
}
