/*
 * user32.c - stand-in for user32.dll, for the one entry point the scan console imports
 * (its MainForm.cs, used by MainForm.PageEventsAndHelp ApplicationButtonIsHovered when F1
 * asks for help):
 *
 *     BOOL GetCursorPos(POINT *pt)
 *
 * It answers the pointer's position on the screen, read with XQueryPointer from the X display
 * the console runs on ($DISPLAY). libX11 is loaded when first needed, so the build needs no X
 * headers. Without libX11 or a display it fails (0) and leaves the point as it was.
 */
#include <dlfcn.h>
#include <stddef.h>

typedef void *(*OpenDisplay)(const char *name);
typedef unsigned long (*DefaultRootWindow)(void *display);
typedef int (*QueryPointer)(void *display, unsigned long window, unsigned long *root, unsigned long *child,
                            int *rootX, int *rootY, int *windowX, int *windowY, unsigned int *mask);

int GetCursorPos(int *pt)
{
    static void *display;
    static DefaultRootWindow rootWindow;
    static QueryPointer queryPointer;
    unsigned long root, child;
    int rootX, rootY, windowX, windowY;
    unsigned int mask;

    if (display == NULL)
    {
        void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
        OpenDisplay openDisplay;
        if (x11 == NULL)
            return 0;
        openDisplay = (OpenDisplay)dlsym(x11, "XOpenDisplay");
        rootWindow = (DefaultRootWindow)dlsym(x11, "XDefaultRootWindow");
        queryPointer = (QueryPointer)dlsym(x11, "XQueryPointer");
        if (openDisplay == NULL || rootWindow == NULL || queryPointer == NULL || (display = openDisplay(NULL)) == NULL)
            return 0;
    }
    if (!queryPointer(display, rootWindow(display), &root, &child, &rootX, &rootY, &windowX, &windowY, &mask))
        return 0;
    pt[0] = rootX;
    pt[1] = rootY;
    return 1;
}
