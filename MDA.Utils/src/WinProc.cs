/*
 * Declares Win32 window-message constants and User32/kernel32 P/Invoke signatures so managed code
 * can pump, post and inspect native messages, register hotkeys and change window styles and
 * positions. WinConst holds the raw numbers, and WinProc re-exports a few of them next to the
 * imports. PeekMessage fills a TMsg in place, which TranslateMessage and DispatchMessage then read
 * by ref.
 */
using System;
using System.Runtime.InteropServices;

namespace Welroren.MDA.Utils
{
#region WIN32 API
    /// <summary>
    /// 消息结构
    /// </summary>
    public struct TMsg
    {
        /// <summary>
        /// Fields follow the field order of the native MSG structure; the struct's default
        /// sequential layout is what lets it marshal by ref, so reordering or inserting fields
        /// breaks PeekMessage. Point is two ints, matching the native POINT.
        /// </summary>
        public IntPtr HWnd;
        public int Msg;
        public IntPtr WParam;
        public IntPtr LParam;
        public int Time;
        public System.Drawing.Point Pt;
    }

    /// <summary>
    /// Windows消息
    /// </summary>
    public static class WinConst
    {
        public const int WM_WINDOWPOSCHANGED = 0x0047;

        /// <summary>
        /// SC_ codes arrive in the WParam of WM_SYSCOMMAND.
        /// </summary>
        public const int SC_RESTORE = 0xF120;
        public const int SC_CLOSE = 0xF060;
        public const int WM_SYSCOMMAND = 0x0112;

        public const int WM_MDIACTIVATE = 0x0222;
        /// <summary>
        /// Each FIRST/LAST pair is an inclusive range, usable as wMsgFilterMin and wMsgFilterMax
        /// for PeekMessage; 0x0200 to 0x020D spans the client-area mouse messages.
        /// </summary>
        public const int WM_MOUSEFIRST = 0x0200;
        public const int WM_MOUSELAST = 0x020D;
        public const int WM_NCMOUSEFIRST = 0X00A0;
        public const int WM_NCMOUSELAST = 0X00AD;
        public const int WM_NCRBUTTONDOWN = 0x00A4;
        public const int WM_NCLBUTTONDOWN = 0x00A1;

        /// <summary>
        /// 0x0201 to 0x0209 spans the down, up and double-click messages of the left, right and
        /// middle buttons.
        /// </summary>
        public const int WM_MOUSEDOWNFIRST = 0x0201;
        public const int WM_MOUSEDOWNLAST = 0x0209;

        public const int WM_MOUSEMOVE = 0x0200;
        public const int WM_MOUSELEAVE = 0x02A3;

        public const int WM_KEYFIRST = 0x0100;
        public const int WM_KEYLAST = 0x0109;

        public const int WM_KEYDOWN = 0x0100;
        public const int WM_HOTKEY = 0x0312;
        public const int WM_CONTEXTMENU = 0x007B;
        public const int WM_TIMER = 0x0113;
        public const int WM_PAINT = 0x000F;
        public const int WM_CLOSE = 0x0010;
        public const int WM_USER = 0x0400;

        public const int HT_CAPTION = 0x0002;

        /// <summary>
        /// 0x0400 + 100 = 0x0464, inside the range kept for private window messages, so it cannot
        /// clash with system messages.
        /// </summary>
        public const int WM_ReLogin = WM_USER + 100;

        /// <summary>
        /// 定义PeedMessage不从队列里移除消息
        /// </summary>
        public const int PM_NOREMOVE = 0x0000;
        /// <summary>
        /// 定义PeedMessage从队列里移除消息
        /// </summary>
        public const int PM_REMOVE = 0x0001;
        /// <summary>
        /// 定义PeedMessage不释放内存
        /// </summary>
        public const int PM_NOYIELD = 0x0002;


        public const int SW_SHOWNA = 8;

        /// <summary>
        /// SWP_ flags are OR-ed into uFlags of SetWindowPos; for example
        /// NOSIZE|NOMOVE|NOZORDER|FRAMECHANGED = 0x27 redraws the frame without moving the window.
        /// </summary>
        public const int SWP_NOSIZE = 0x0001;
        public const int SWP_NOMOVE = 0x0002;
        public const int SWP_NOZORDER = 0x0004;

        public const int SWP_NOACTIVATE = 0x0010;
        public const int SWP_FRAMECHANGED = 0x0020; /* The frame changed: send WM_NCCALCSIZE */

        /// <summary>
        /// Passed as nIndex to GetWindowLong and SetWindowLong; an extended-style change such as
        /// WS_EX_CLIENTEDGE shows only after the frame is recalculated.
        /// </summary>
        public const int GWL_EXSTYLE = -20;
        public const int WS_EX_CLIENTEDGE = 0x200;

        /// <summary>
        /// Combined by OR into fsModifiers of RegisterHotKey, so Ctrl+Shift is 6; a registered
        /// hotkey is delivered as WM_HOTKEY.
        /// </summary>
        public const int MOD_ALT = 1;
        public const int MOD_CONTROL = 2;
        public const int MOD_SHIFT = 4;

        public const int EM_SELALL = 3033;

    }

    /// <summary>
    /// 调用Win32
    /// </summary>
    public static class WinProc
    {
        /// <summary>
        /// Copies of WinConst values so callers of WinProc need no second class.
        /// </summary>
        public const int WM_KEYDOWN = WinConst.WM_KEYDOWN;
        public const int WM_HOTKEY = WinConst.WM_HOTKEY;
        public const int WM_TIMER = WinConst.WM_TIMER;
        public const int WM_PAINT = WinConst.WM_PAINT;
        public const int WM_NCRBUTTONDOWN = WinConst.WM_NCRBUTTONDOWN;
        public const int PM_NOREMOVE = WinConst.PM_NOREMOVE;
        public const int PM_REMOVE = WinConst.PM_REMOVE;
        public const int VK_TAB = 0x09;

        [DllImport("User32.dll")]
        public static extern bool PeekMessage(ref TMsg msg, IntPtr hWnd, int wMsgFilterMin, int wMsgFilterMax, int wRemoveMsg);

        [DllImport("User32.dll")]
        public static extern bool TranslateMessage(ref TMsg msg);

        [DllImport("User32.dll")]
        public static extern bool DispatchMessage(ref TMsg msg);

        [DllImport("User32.dll")]
        public static extern bool WaitMessage();

        [DllImport("User32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("User32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("User32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("User32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

        /// <summary>
        /// PostMessage queues and returns at once, while SendMessage waits for the window procedure
        /// and returns its result.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll")]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);


        /// <summary>
        /// Returns the id of the thread that owns the window and writes its process id; HandleRef
        /// keeps the wrapping object alive during the call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetWindowThreadProcessId(HandleRef hWnd, out int lpdwProcessId);

        [DllImport("kernel32.dll")]
        public static extern int GetCurrentThreadId();

        /// <summary>
        /// A thread message has no window, so it arrives with HWnd zero and only a PeekMessage loop
        /// on that thread sees it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool PostThreadMessage(int idThread, int Msg, int wParam, int lParam);

    }
#endregion
}
