/*
 * Keeps the UI thread responsive while it waits on an IAsyncResult. Wait runs a nested message
 * loop that dispatches only hot keys, paint and timer messages, and messages for the controls the
 * show form excludes; other input stays queued, and the loop blocks in WaitMessage between
 * messages. Resume posts WM_PAINT to the owning thread so the loop wakes and rechecks completion,
 * and End has the AsyncCallback signature so it can trigger Resume when the work finishes.
 * AsynExecService holds one shared handler, created on the first use of Instance.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Welroren.MDA.Utils
{
    public class AsynExecService
    {
        /// <summary>
        /// This is read only when Instance first creates the handler; after that, change the form
        /// through AsyncShow.
        /// </summary>
        static IAsynExecPresent FShowForm;
        static AsyncExecHandler FAsyncExec;
        static int FDisableCount;

        public static void RegisterShowForm(IAsynExecPresent ShowForm)
        {
            FShowForm = ShowForm;
        }

        public static AsyncExecHandler Instance
        {
            get
            {
                if (FAsyncExec == null)
                    FAsyncExec = new AsyncExecHandler(FShowForm);
                return FAsyncExec;
            }
        }

        public static IAsynExecPresent AsyncShow
        {
            get { return Instance.ShowForm; }
            set { Instance.ShowForm = value; }
        }

        /// <summary>
        /// Disable and Enable nest as a counter, so two Disable calls need two Enable calls before
        /// IsDisable turns false.
        /// </summary>
        public static void Disable()
        {
            FDisableCount++;
        }

        public static void Enable()
        {
            FDisableCount--;
        }

        public static bool IsDisable
        {
            get { return FDisableCount > 0; }
        }

        /// <summary>
        /// This does nothing until Instance has created the handler.
        /// </summary>
        public static void Resume()
        {
            if (null != FAsyncExec)
                FAsyncExec.Resume();
        }
    }


    public class AsyncExecHandler
    {
        IAsynExecPresent FShowForm;
        bool FCanCancel;
        bool FCanceled;
        bool FRuning;
        System.Windows.Forms.Timer FTimer;
        int FCancelID;
        /// <summary>
        /// The thread that constructed the handler; Resume posts to it, so the handler must be
        /// created on the UI thread that calls Wait.
        /// </summary>
        int FThreadID;
        Control[] FExcludeCtrls;

        public AsyncExecHandler()
        {
            Init();
        }

        public AsyncExecHandler(IAsynExecPresent showForm)
        {
            Init();
            ShowForm = showForm;
        }

        //热键值： MOD_ALT、MOD_CONTROL、MOD_SHIFT、MOD_WIN，或这些值的组合。 
        public void RegCancelKey(int id, int fsModifiers, Keys vKey)
        {
            FCancelID = id;
            // With a null window, WM_HOTKEY goes to the calling thread's queue, where
            // ProcessMessage matches its WParam against this id.
            WinProc.RegisterHotKey(IntPtr.Zero, id, fsModifiers, (int)vKey);
        }

        private void Init()
        {
            FThreadID = WinProc.GetCurrentThreadId();
            FTimer = new System.Windows.Forms.Timer();
            FTimer.Enabled = false;
            // The one-second delay means that operations finishing sooner never show the wait
            // cursor or the form's timer feedback; OnTimer stops the timer after its single tick.
            FTimer.Interval = 1000;
            FTimer.Tick += OnTimer;
        }

        public IAsynExecPresent ShowForm
        {
            get { return FShowForm; }
            set
            {
                FShowForm = value;
                // AsyncInit hands the form the cancel callback and returns the controls whose
                // messages keep flowing during Wait; clearing the list first leaves none when the
                // form is null.
                FExcludeCtrls = null;
                if (FShowForm != null)
                    FShowForm.AsyncInit(OnCancel, out FExcludeCtrls);
            }
        }

        void OnCancel(object sender, EventArgs e)
        {
            FCanceled = true;
        }

        public object State
        {
            get { return null; }
        }

        /// <summary>
        /// 异步结束
        /// </summary>
        /// <param name="ar"></param>
        public void End(IAsyncResult ar)
        {
            Resume();
        }

        /// <summary>
        /// 异步消息
        /// </summary>
        public void Resume()
        {
            WinProc.PostThreadMessage(FThreadID, WinProc.WM_PAINT, 0, 0);
        }

        /// <summary>
        /// 异步执行
        /// </summary>
        public void Wait(IAsyncResult ar)
        {
            Wait(ar, "正在处理...", true);
        }

        /// <summary>
        /// 异步执行
        /// </summary>
        public void Wait(IAsyncResult ar, string hintInfo)
        {
            Wait(ar, hintInfo, true);
        }

        /// <summary>
        /// 异步执行
        /// </summary>
        /// <param name="ar"></param>
        /// <param name="hintInfo"></param>
        /// <param name="canCancel"></param>
        public void Wait(IAsyncResult ar, string hintInfo, bool canCancel)
        {
            // A Wait nested inside a running one does not pump messages; it polls every 50 ms
            // until completion or until the outer wait is cancelled.
            if (FRuning)
                while (!ar.IsCompleted && !FCanceled)
                    Thread.Sleep(50);
            else
            {
                FRuning = true;
                FCanceled = false;
                FCanCancel = canCancel;
                try
                {
                    if (FShowForm != null)
                        FShowForm.AsyncStart(hintInfo, canCancel);

                    if (FShowForm == null)
                        FTimer.Stop();
                    else
                        FTimer.Start();
                    try
                    {
                        TMsg msg = new TMsg();
                        // 数据可能会操作界面
                        TMonitor.Disable();
                        try
                        {
                            while (!ar.IsCompleted && !FCanceled)
                                ProcessMessage(ref msg);
                        }
                        finally { TMonitor.Enable(); }
                    }
                    finally
                    {
                        // This runs even if the loop throws, so the timer and the form's busy
                        // display are always ended and FRuning is reset.
                        FTimer.Stop();
                        if (FShowForm != null)
                            FShowForm.AsyncEnd();
                    }
                }
                finally
                {
                    FRuning = false;
                }
                Cursor.Current = Cursors.Default;
            }

            // Only a cancel that came before completion is reported; work that finished while a
            // cancel was requested counts as done.
            if (!(ar.IsCompleted) && FCanceled)
                TUtility.TrigFalse("执行被终止.");
        }

        void OnTimer(object Sender, EventArgs e)
        {
            if (FTimer.Enabled)
            {
                FTimer.Stop();
                if (FShowForm != null)
                {
                    if (Cursor.Current != Cursors.WaitCursor)
                        Cursor.Current = Cursors.WaitCursor;
                    FShowForm.AsyncTimer(FCanCancel);
                }
            }
        }

        private bool TransMessage(ref TMsg msg, IntPtr hWnd, int minMsg, int maxMsg)
        {
            if (WinProc.PeekMessage(ref msg, hWnd, minMsg, maxMsg, WinProc.PM_REMOVE))
            {
                WinProc.TranslateMessage(ref msg);
                WinProc.DispatchMessage(ref msg);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 依次把Message发送到控件，执行后重新开始查找信息
        /// </summary>
        /// <param name="msg"></param>
        private void ProcessMessage(ref TMsg msg)
        {
            // Hot keys are checked first on every pass, so the cancel key works even while other
            // messages are waiting.
            if (WinProc.PeekMessage(ref msg, IntPtr.Zero, WinProc.WM_HOTKEY, WinProc.WM_HOTKEY, WinProc.PM_REMOVE))
            {
                if ((int)msg.WParam == FCancelID)
                {
                    if (FCanCancel)
                        FCanceled = true;
                }
            }
            else
            {
                if (FExcludeCtrls != null)
                {
                    foreach (Control ctrl in FExcludeCtrls)
                    {
                        // A filter range of 0 to 0 matches every message for that control's
                        // window.
                        if (TransMessage(ref msg, ctrl.Handle, 0, 0))
                            return;
                    }
                }

                if (TransMessage(ref msg, IntPtr.Zero, WinProc.WM_PAINT, WinProc.WM_PAINT))
                    return;

                if (TransMessage(ref msg, IntPtr.Zero, WinProc.WM_TIMER, WinProc.WM_TIMER))
                    return;

                // Nothing dispatchable remains, so the wait cursor is shown and the loop blocks
                // until a new message arrives.
                if (Cursor.Current != Cursors.WaitCursor)
                    Cursor.Current = Cursors.WaitCursor;
                
                // Peeking without removing leaves queued input untouched; WaitMessage then blocks
                // until a message newer than this check arrives, such as the WM_PAINT posted by
                // Resume.
                WinProc.PeekMessage(ref msg, IntPtr.Zero, 0, 0, WinProc.PM_NOREMOVE);

                WinProc.WaitMessage();
            }
        }
    }
}
