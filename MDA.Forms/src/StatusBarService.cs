/*
 * Drives the status bar's info text and its progress display. Several progress monitors can run at
 * once. They share a set guarded by a lock on that set, and only the current monitor writes to the
 * status bar. When the current monitor finishes, another active one takes over the display, or the
 * progress bar is hidden if none is left. ProgressMonitor hands out one shared monitor, and
 * CreateProgressMonitor makes independent ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welroren.MDA.Forms
{
    public static class StatusBarService
    {
        /// <summary>
        /// Created on first access to ProgressMonitor and then reused.
        /// </summary>
        public static Core.IProgressMonitor progressMonitor;

        /// <summary>
        /// The monitor whose task and progress the status bar shows. It is read and written only
        /// under the activeProgressMonitors lock.
        /// </summary>
        static StatusBarProgressMonitor currentProgressMonitor;
        static HashSet<StatusBarProgressMonitor> activeProgressMonitors = new HashSet<StatusBarProgressMonitor>();

        sealed class StatusBarProgressMonitor : Core.IProgressMonitor
        {
            int workDone;
            int totalWork;
            string taskName;

            public int WorkDone
            {
                get
                {
                    return workDone;
                }
                set
                {
                    // Setting an unchanged value does nothing. A new value is redrawn only if this
                    // monitor owns the display.
                    if (workDone == value)
                        return;
                    workDone = value;
                    lock (activeProgressMonitors)
                    {
                        if (currentProgressMonitor == this)
                        {
                            UpdateDisplay();
                        }
                    }
                }
            }

            /// <summary>
            /// Updates the status bar progress with the specified values.
            /// This method must be called from inside lock (activeProgressMonitors)!
            /// </summary>
            void UpdateDisplay()
            {
                MDStatusBar.DisplayProgress(taskName, workDone, totalWork);
            }

            public string TaskName
            {
                get
                {
                    return taskName;
                }
                set
                {
                    if (taskName == value)
                        return;
                    taskName = value;
                    lock (activeProgressMonitors)
                    {
                        if (currentProgressMonitor == this)
                        {
                            UpdateDisplay();
                        }
                    }
                }
            }

            /// <summary>
            /// Only stored here; it does not affect the display.
            /// </summary>
            bool showingDialog;

            public bool ShowingDialog
            {
                get => showingDialog;
                set => showingDialog = value;
            }

            /// <summary>
            /// Cancellation is not supported: this always returns false, and Cancelled keeps no
            /// handlers.
            /// </summary>
            public bool IsCancelled
            {
                get { return false; }
            }

            /// <summary>
            /// Starting a task always takes over the display, even while other monitors are still
            /// active, and resets the work done to 0.
            /// </summary>
            public void BeginTask(string name, int totalWork, bool allowCancel)
            {
                lock (activeProgressMonitors)
                {
                    activeProgressMonitors.Add(this);
                    currentProgressMonitor = this;
                    taskName = name;
                    workDone = 0;
                    this.totalWork = totalWork;
                    UpdateDisplay();
                }
            }

            public void Done()
            {
                lock (activeProgressMonitors)
                {
                    activeProgressMonitors.Remove(this);
                    if (currentProgressMonitor == this)
                    {
                        if (activeProgressMonitors.Count > 0)
                        {
                            // The next monitor comes from HashSet order, which is not the order in
                            // which the tasks started.
                            currentProgressMonitor = activeProgressMonitors.First();
                            currentProgressMonitor.UpdateDisplay();
                        }
                        else
                        {
                            currentProgressMonitor = null;
                            MDStatusBar.HideProgress();
                        }
                    }
                }
            }

            public event EventHandler Cancelled
            {
                add { }
                remove { }
            }
        }


        #region "更新事件说明文本"
        /// <summary>
        /// Without an active entity, the caption is left unchanged.
        /// </summary>
        public static void UpdateState()
        {
            Base.MDEntityClient entity = WorkbenchService.ActiveEntity;
            if (entity != null)
                RefershAllState(WorkbenchService.ActiveBindSource);
        }

        public static void RefershAllState(Base.TBindSource BindingSource)
        {
            // The record info is shown only at runtime, when the workbench allows it and a binding
            // source is given. Otherwise the caption falls back to the ready text.
            if (Utils.TUtility.IsRuntime && WorkbenchService.CanRefreshStatusBarRecordInfo && BindingSource != null)
                MDStatusBar.InfoHint.Caption = BindingSource.RecordInfo;
            else
                MDStatusBar.InfoHint.Caption = "准备";
        }
        #endregion

        public static Core.IProgressMonitor ProgressMonitor
        {
            get
            {
                if (progressMonitor == null)
                    progressMonitor = CreateProgressMonitor();
                return progressMonitor;
            }
        }

        public static void StopProgressBar()
        {

            MDStatusBar.StopProgressBar();
            MDStatusBar.StopMarqueeProgressBar();
        }

        /// <summary>
        /// Percent shows a determinate bar, and Marquee starts an animated one after the given
        /// delay. Other types do nothing.
        /// </summary>
        public static void StartProgressBar(ProgressBarType progressType, int delayMilliseconds)
        {
            switch (progressType)
            {
                case ProgressBarType.Percent:
                    MDStatusBar.StartProgressBar();
                    break;
                case ProgressBarType.Marquee:
                    MDStatusBar.StartMarqueeProgressBar(delayMilliseconds);
                    break;
            }
        }

        /// <summary>
        /// Each call returns a new monitor, separate from the shared one returned by
        /// ProgressMonitor.
        /// </summary>
        public static Core.IProgressMonitor CreateProgressMonitor()
        {
            return new StatusBarProgressMonitor();
        }
    }
}
