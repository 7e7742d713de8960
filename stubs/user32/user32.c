/* Stand-in for Windows' user32 (Mono has none): only the three functions that the program calls,
 * with the signatures of its DllImports. Built into libuser32.so, which Mono loads for
 * DllImport("user32.dll"). Scroll positions are only kept here; no window is moved by them. */
#include <stdlib.h>

struct scroll_pos {
    void *hwnd;
    int bar;
    int pos;
    struct scroll_pos *next;
};

static struct scroll_pos *positions;

static struct scroll_pos *find(void *hwnd, int bar)
{
    struct scroll_pos *p;
    for (p = positions; p != NULL; p = p->next)
        if (p->hwnd == hwnd && p->bar == bar)
            return p;
    return NULL;
}

/* The kept position of that window's bar, 0 when none was set. */
int GetScrollPos(void *hWnd, int nBar)
{
    struct scroll_pos *p = find(hWnd, nBar);
    return p == NULL ? 0 : p->pos;
}

/* Keeps the position for that window and bar and returns the one it had. */
int SetScrollPos(void *hWnd, int nBar, int nPos, int bRedraw)
{
    struct scroll_pos *p = find(hWnd, nBar);
    int previous;
    (void)bRedraw;
    if (p == NULL) {
        p = calloc(1, sizeof *p);
        if (p == NULL)
            return 0;
        p->hwnd = hWnd;
        p->bar = nBar;
        p->next = positions;
        positions = p;
    }
    previous = p->pos;
    p->pos = nPos;
    return previous;
}

/* No window styles are known here. */
int GetWindowLong(void *hWnd, int nIndex)
{
    (void)hWnd;
    (void)nIndex;
    return 0;
}
