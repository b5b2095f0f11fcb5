using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Welroren.MDA.Core;
using DevExpress.XtraBars;

namespace Welroren.MDA.Forms {
    /// <summary>
    /// Status bar item that hosts a progress bar.
    /// </summary>
    public class StatusProgressBars : BarEditItem, IStatusBarSection {
        private RepositoryItemProgressBar FPB = null;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the StatusProgressBars class for the given section.
        /// </summary>
        /// <param name="sectionNo">Specifies the status bar section.</param>
        public StatusProgressBars(StatusBarSection sectionNo) {
            this.SectionNo = sectionNo;
            this.CreateRepositoryProgressBar();
        }

        /// <summary>
        /// Initializes a new instance of the StatusProgressBars class. 
        /// </summary>
        /// <param name="manager">Specifies BarManager, which uses this item.</param>
        public StatusProgressBars(BarManager manager)
            : base(manager) {
            this.CreateRepositoryProgressBar();
        }

        /// <summary>
        /// Initializes a new instance of the StatusProgressBars class. 
        /// </summary>
        /// <param name="manager">Specifies BarManager, which uses this item.</param>
        /// <param name="edit">Specifies the repository item of the editor.</param>
        public StatusProgressBars(BarManager manager, RepositoryItem edit)
            : base(manager, edit) {
            this.CreateRepositoryProgressBar();
        }

        /// <summary>
        /// Initializes a new instance of the StatusProgressBars class.
        /// </summary>
        /// <param name="manager">Specifies BarManager, which uses this item.</param>
        /// <param name="editorName">Specifies the name of the editor.</param>
        protected StatusProgressBars(BarManager manager, String editorName)
            : base(manager, editorName) {
            this.CreateRepositoryProgressBar();
        }

        public RepositoryItemProgressBar ProgressBarItem {
            get { return this.FPB; }
            set { this.FPB = value; }
        }

        private void CreateRepositoryProgressBar() {
            if (FPB != null) return;
            this.FPB = new RepositoryItemProgressBar();
            this.Edit = FPB ;
        }

        #endregion

        #region Implementation of IStatusBarSection
        private StatusBarSection FSectionNo;
        public StatusBarSection SectionNo {
            get {
                return FSectionNo;
            }
            set {
                FSectionNo = value;
            }
        }
        #endregion
    }
}
