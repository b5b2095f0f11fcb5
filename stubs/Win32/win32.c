/* Stand-in for the Win32 calls (user32.dll, kernel32.dll) that MDA.Utils' WinProc declares, on a system
 * without Win32: there is no Win32 message queue, so no message is ever found or delivered to a window (sending or
 * posting one does nothing), and waiting for one sleeps a moment, which lets AsyncExecHandler.Wait poll its
 * asynchronous call until it completes. MDA.Utils.dll.config maps the two library names onto this one.
 * A window here is a Mono WinForms control: ShowWindow shows or hides it through System.Windows.Forms.Control
 * (FromHandle, then Visible), called in the Mono runtime that loaded this library; shown without activation (SW_SHOWNA,
 * SW_SHOWNOACTIVATE), it is not focused. */
#include <dlfcn.h>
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

void *mono_assembly_load_with_partial_name(const char *name, int *status);
void *mono_assembly_get_image(void *assembly);
void *mono_class_from_name(void *image, const char *name_space, const char *name);
void *mono_class_get_method_from_name(void *klass, const char *name, int param_count);
void *mono_runtime_invoke(void *method, void *obj, void **params, void **exc);

/* _NET_WM_USER_TIME 0 asks the window manager not to focus the window when it is mapped (a Mono form's handle is its
 * client window: the property goes on the window around it, which the window manager manages) */
static void NotFocusedOnMap(void *hWnd)
{
    static void *dpy;
    static unsigned long (*atom)(void *, const char *, int);
    static int (*change)(void *, unsigned long, unsigned long, unsigned long, int, int, const unsigned char *, int);
    static int (*sync)(void *, int), (*release)(void *), (*tree)(void *, unsigned long, unsigned long *, unsigned long *, void **, unsigned *);
    unsigned long root, parent;
    void *children;
    unsigned count;
    long zero = 0;
    if (!dpy) {
        void *x11 = dlopen("libX11.so.6", RTLD_LAZY), *(*open)(const char *);
        if (!x11 || !(open = dlsym(x11, "XOpenDisplay")) || !(dpy = open(0)))
            return;
        atom = dlsym(x11, "XInternAtom");
        change = dlsym(x11, "XChangeProperty");
        sync = dlsym(x11, "XSync");
        tree = dlsym(x11, "XQueryTree");
        release = dlsym(x11, "XFree");
    }
    if (!tree(dpy, (unsigned long)hWnd, &root, &parent, &children, &count))
        return;
    if (children)
        release(children);
    change(dpy, parent == root ? (unsigned long)hWnd : parent, atom(dpy, "_NET_WM_USER_TIME", 0), 6 /* XA_CARDINAL */, 32, 0 /* PropModeReplace */, (unsigned char *)&zero, 1);
    sync(dpy, 0);
}

int ShowWindow(void *hWnd, int nCmdShow)
{
    static void *fromHandle, *setVisible;
    void *exc = 0, *control, *args[1];
    unsigned char visible = nCmdShow != 0;
    if (!fromHandle) {
        int status;
        void *image = mono_assembly_get_image(mono_assembly_load_with_partial_name("System.Windows.Forms", &status));
        void *klass = mono_class_from_name(image, "System.Windows.Forms", "Control");
        setVisible = mono_class_get_method_from_name(klass, "set_Visible", 1);
        fromHandle = mono_class_get_method_from_name(klass, "FromHandle", 1);
    }
    args[0] = &hWnd;
    control = mono_runtime_invoke(fromHandle, 0, args, &exc);
    if (!control || exc)
        return 0;
    if (nCmdShow == 8 || nCmdShow == 4)
        NotFocusedOnMap(hWnd);
    args[0] = &visible;
    mono_runtime_invoke(setVisible, control, args, &exc);
    return exc == 0;
}
