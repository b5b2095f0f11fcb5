namespace Welroren.MDA.Forms
{
    using System.Collections;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 集合扩展事件 [业务层,表现层,公开类,服务器,订阅发射,无设计器,不序列化]
    /// </summary>
    public class CollectionExtendEvents : CollectionBase
    {

        #region 构造&析构
        /// <summary>
        /// 集合扩展事件构造
        /// </summary>
        public CollectionExtendEvents()
        {
            suspendCount = 0;
        }
        #endregion

        private int suspendCount=0;

        /// <summary>
        /// event true is suspended
        /// </summary>
        public bool IsSuspended
        {
            get { return suspendCount > 0; }
        }

        /// <summary>
        /// Suspend Event
        /// </summary>
        public void SuspendEvent()
        {
            suspendCount++;
        }

        /// <summary>
        /// Resume Event
        /// </summary>
        public void ResumeEvent()
        {
            suspendCount--;
        }

   
		

        /// <summary>
        /// 插入
        /// </summary>
        public event CollectionChanged Inserting;

        /// <summary>
        /// 插入后
        /// </summary>
        public event CollectionChanged Inserted;

        /// <summary>
        /// 删除时
        /// </summary>
        public event CollectionChanged Removing;

        /// <summary>
        /// 删除后
        /// </summary>
        public event CollectionChanged Removed;

        /// <summary>
        /// 清理时
        /// </summary>
        public event CollectionClear Clearing;

        /// <summary>
        /// 清理后
        /// </summary>
        public event CollectionClear Cleared;
		


		/// <summary>
		/// 当插入
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsert(int index, object value)
		{
			if (!IsSuspended)
				if (Inserting != null)
                    Inserting(index, value);
		}


		/// <summary>
		/// 当插入完成
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsertComplete(int index, object value)
		{
			if (!IsSuspended)
                if (Inserted != null)
                    Inserted(index, value);
		}


        /// <summary>
        /// 当删除
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
		protected override void OnRemove(int index, object value)
		{
			if(!IsSuspended)
                if (Removing != null)
                    Removing(index, value);
		}


		/// <summary>
		/// 当删除完成
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnRemoveComplete(int index, object value)
		{
			if(!IsSuspended)
                if (Removed != null)
                    Removed(index, value);
		}


		/// <summary>
		/// 当清理
		/// </summary>
		protected override void OnClear()
		{
			if(!IsSuspended)
                if (Clearing != null)
                    Clearing();				
		}


		/// <summary>
		/// 当清理完成
		/// </summary>
		protected override void OnClearComplete()
		{
			if(!IsSuspended)
                if (Cleared != null)
                    Cleared();
		}		
    }
}
