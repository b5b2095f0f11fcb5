/* Stand-in for the Win32 calls (user32.dll, kernel32.dll) that MDA.Utils' WinProc declares, on a system
 * without Win32: there is no Win32 message queue, so no message is ever found or delivered to a window (sending or
 * posting one does nothing), and waiting for one sleeps a moment, which lets AsyncExecHandler.Wait poll its
 * asynchronous call until it completes. MDA.Utils.dll.config maps the two library names onto this one. */
#include <unistd.h>
#include <sys/syscall.h>

int GetCurrentThreadId(void) { return (int)syscall(SYS_gettid); }
int PeekMessage(void *msg, void *hWnd, int filterMin, int filterMax, int remove) { return 0; }
int TranslateMessage(void *msg) { return 0; }
int DispatchMessage(void *msg) { return 0; }
int WaitMessage(void) { usleep(10000); return 1; }
int PostThreadMessage(int threadId, int msg, int wParam, int lParam) { return 1; }
int SendMessage(void *hWnd, int msg, void *wParam, void *lParam) { return 0; }
int PostMessage(void *hWnd, int msg, void *wParam, void *lParam) { return 0; }
int RegisterHotKey(void *hWnd, int id, int modifiers, int vk) { return 0; }
