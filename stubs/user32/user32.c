/* Stand-in for the four user32.dll functions that UITest's Form1 calls, under Mono on X11.
   Mono loads it as libuser32.so from beside the exe. */
#include <X11/Xlib.h>

typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;

static Display *display(void)
{
    static Display *d;
    if (!d) d = XOpenDisplay(NULL);
    return d;
}

#define GWL_STYLE (-16)
#define WS_CAPTION 0x00C00000
#define WS_BORDER 0x00800000
#define WS_DLGFRAME 0x00400000
#define WS_THICKFRAME 0x00040000

/* Mono's embedding API, exported by the runtime that loads this library. */
typedef struct MonoObject MonoObject;
extern MonoObject *mono_image_loaded(const char *name);
extern MonoObject *mono_class_from_name(MonoObject *image, const char *space, const char *name);
extern MonoObject *mono_class_get_method_from_name(MonoObject *klass, const char *name, int count);
extern MonoObject *mono_runtime_invoke(MonoObject *method, void *obj, void **args, MonoObject **exc);
extern MonoObject *mono_class_get_property_from_name(MonoObject *klass, const char *name);
extern MonoObject *mono_property_get_value(MonoObject *property, void *obj, void **args, MonoObject **exc);
extern MonoObject *mono_object_get_class(MonoObject *obj);
extern void *mono_object_unbox(MonoObject *obj);

static MonoObject *property(MonoObject *obj, const char *name)
{
    return mono_property_get_value(mono_class_get_property_from_name(mono_object_get_class(obj), name), obj, NULL, NULL);
}

/* GWL_STYLE gives the style that the window's control asks for in its CreateParams, the style
   that Mono's X11 driver gives the window. */
int GetWindowLong(void *hwnd, int index)
{
    void *args[] = { &hwnd };
    MonoObject *klass, *control;
    if (index != GWL_STYLE) return 0;
    klass = mono_class_from_name(mono_image_loaded("System.Windows.Forms"), "System.Windows.Forms", "Control");
    control = mono_runtime_invoke(mono_class_get_method_from_name(klass, "FromHandle", 1), NULL, args, NULL);
    if (!control) return 0;
    return *(int *)mono_object_unbox(property(property(control, "CreateParams"), "Style"));
}

/* Mono keeps a form's caption and borders inside its Width and Height, so the rectangle grows by
   them, in Windows' classic sizes: a 19-pixel caption over a 4-pixel sizing frame, a 3-pixel
   fixed frame or a 1-pixel border on every side. */
int AdjustWindowRect(RECT *rc, int style, int menu)
{
    int frame = (style & WS_THICKFRAME) ? 4 : (style & WS_DLGFRAME) ? 3 : (style & WS_BORDER) ? 1 : 0;
    rc->left -= frame;
    rc->top -= frame + ((style & WS_CAPTION) == WS_CAPTION ? 19 : 0);
    rc->right += frame;
    rc->bottom += frame;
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
