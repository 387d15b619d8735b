/* Stand-in for coredll, Windows CE's system library: the window-style calls that
   Configuration.StopAnimation makes. This host's windows have no such styles, so the values are
   only kept, per window and index, for GetWindowLong to give back. */
#include <stdint.h>

static struct { intptr_t hwnd; int index; int value; } styles[256];

static int find(intptr_t hwnd, int index)
{
    int i;
    for (i = 0; i < 256 && styles[i].hwnd != 0; i++)
        if (styles[i].hwnd == hwnd && styles[i].index == index)
            return i;
    return i < 256 ? i : 255;
}

int GetWindowLong(intptr_t hwnd, int index)
{
    int i = find(hwnd, index);
    return styles[i].hwnd == hwnd ? styles[i].value : 0;
}

int SetWindowLong(intptr_t hwnd, int index, int value)
{
    int i = find(hwnd, index);
    int old = styles[i].hwnd == hwnd ? styles[i].value : 0;
    styles[i].hwnd = hwnd;
    styles[i].index = index;
    styles[i].value = value;
    return old;
}
