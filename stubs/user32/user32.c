/* Stand-in for the four user32.dll functions that UITest's Form1 calls, on X11. Mono loads it
   as libuser32.so from beside the exe. */
#include <X11/Xlib.h>

typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;

static Display *display(void)
{
    static Display *d;
    if (!d) d = XOpenDisplay(NULL);
    return d;
}

int GetWindowLong(void *hwnd, int index)
{
    return 0;
}

/* Under X11 the window manager's frame lies outside the client area, so the rectangle stays. */
int AdjustWindowRect(RECT *rc, int style, int menu)
{
    return 1;
}

int GetCursorPos(POINT *pt)
{
    Window root, child;
    int x, y;
    unsigned int mask;
    Display *d = display();
    return XQueryPointer(d, DefaultRootWindow(d), &root, &child, &pt->x, &pt->y, &x, &y, &mask);
}

int SetCursorPos(int x, int y)
{
    Display *d = display();
    XWarpPointer(d, None, DefaultRootWindow(d), 0, 0, 0, 0, x, y);
    XFlush(d);
    return 1;
}
